/*
 * Repeats a button's press action while it is held. OnPress records the pressed state and
 * schedules the next repeat one interval ahead. Update then fires the first onPress delegate of
 * the UIEventTrigger once per interval, unless the lock button object is active.
 */
using UnityEngine;

public class RepeatButton : MonoBehaviour
{
	public GameObject lock_button;

	public bool IsLockButtonActive
	{
		get
		{
			var result = false;
			if(lock_button != null)
				result = lock_button.activeSelf;
			return result;
		}
	}

    public float interval = 0.25f;

    private UIEventTrigger event_action;

    private bool mIsPressed = false;
    private float mNextClick = 0f;

    // E V E N T--------

    private void Awake()
    {
        event_action = this.GetComponent<UIEventTrigger>();
    }

    private void Start()
    {
    }

    private void Update()
    {
        if (mIsPressed && Time.realtimeSinceStartup > mNextClick && !IsLockButtonActive)
        {
            // An interval of 0.25 gives about four repeats a second.
            mNextClick = Time.realtimeSinceStartup + interval;
            if ((event_action) != null)
            {
                event_action.onPress[0].Execute();
            }
        }
    }

    private void OnPress(bool isPressed)
    {
        mIsPressed = isPressed;
        mNextClick = Time.realtimeSinceStartup + interval;
    }
}
