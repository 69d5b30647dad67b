/*
 * Moves this object from its position at enable time to target_obj over `time` seconds, either
 * linearly or shaped by an AnimationCurve. It then fires the AddEventDelegate event and disables
 * itself. Each re-enable restarts the move from the current position. The target is read every
 * frame, so a moving target is followed.
 */
using UnityEngine;

[RequireComponent(typeof(AddEventDelegate))]
public class ObjectLiner : MonoBehaviour
{

    /// <summary>
    /// Constant lerps directly on elapsed progress. Curve first passes that progress through curve.
    /// </summary>
    public enum AnimationTyoe
    {
        Constant,
        Curve,
    }
    public AnimationTyoe type = AnimationTyoe.Constant;

    [SerializeField] Transform target_obj = null;
    [SerializeField] float time = 0.0f;
    [SerializeField] AnimationCurve curve = null;
    [SerializeField] AddEventDelegate completed_event = null;

    float starttime = -1.0f;

    Vector3 start;
    Transform this_obj;

    void OnEnable()
    {
        this_obj = transform;
        if (completed_event == null)
        {
            completed_event = GetComponent<AddEventDelegate>();
        }

        // A time of zero or less snaps to the target, fires completed_event and disables.
        // It also keeps Update from dividing by zero.
        if (time <= 0.0f)
        {
            this_obj.position = target_obj.position;
            if (completed_event != null)
            {
                completed_event.StartEvent();
            }
            enabled = false;
            return;
        }

        starttime = Time.timeSinceLevelLoad;
        start = this_obj.position;
    }

    void Update()
    {
        float diff = (Time.timeSinceLevelLoad - starttime);

        // Progress as a fraction of time: with time 2 and 0.5 s elapsed, the object is a quarter
        // of the way.
        float raito = diff / time;
        // The interpolation below still runs this frame. Vector3.Lerp clamps its factor to 0–1, so
        // Constant mode stays on the target.
        if (raito >= 1.0f)
        {
            this_obj.position = target_obj.position;
            if (completed_event != null)
            {
                completed_event.StartEvent();
            }
            enabled = false;
        }

        if (type == AnimationTyoe.Constant)
        {
            this_obj.position = Vector3.Lerp(start, target_obj.position, raito);
        }
        else if (type == AnimationTyoe.Curve)
        {
            // The curve value is clamped by Vector3.Lerp, so values above 1 or below 0 cannot
            // overshoot the path.
            var rate = curve.Evaluate(raito);

            this_obj.position = Vector3.Lerp(start, target_obj.position, rate);
        }
    }

    void OnDrawGizmosSelected()
    {
        // this_obj is set only in OnEnable, so gizmos appear only after the component has been
        // enabled once.
        if (this_obj == null)
        {
            return;
        }
        Gizmos.DrawSphere(target_obj.position, 0.1f);
        Gizmos.DrawSphere(start, 0.1f);
        Gizmos.DrawLine(start, target_obj.position);
    }

}
