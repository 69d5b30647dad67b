/*
 * Caches a GameObject and its Transform in Awake and exposes common position, scale, rotation,
 * parent, name and active-state operations as properties over those caches. Awake also records the
 * starting world and local positions. All SetTransForm overloads lead to the four-argument
 * version, which uses default scale one and identity rotation for whatever is not given.
 * Subclasses that override Awake must call base.Awake, because every property reads the cached
 * references and would otherwise dereference null.
 */
using UnityEngine;

public class BaseObject : MonoBehaviour
{
    public GameObject CacheGameObject { get; private set; }
    public Transform CacheTransform { get; private set; }

    /// <summary>
    /// Active and IsActive both read activeSelf, which is this object's own flag whatever its
    /// parents' state; only IsActive can change it.
    /// </summary>
    public bool Active { get { return CacheGameObject.activeSelf; } }

    /// <summary>親</summary>
    public Transform Parent { get { return CacheTransform.parent; } set { CacheTransform.parent = value; } }

    public bool IsActive { get { return CacheGameObject.activeSelf; } set { CacheGameObject.SetActive(value); } }

    /// <summary>座標</summary>
    public Vector3 Position { get { return CacheTransform.position; } set { CacheTransform.position = value; } }

    /// <summary>ローカル座標</summary>
    public Vector3 LocalPosition { get { return CacheTransform.localPosition; } set { CacheTransform.localPosition = value; } }

    /// <summary>ワールド座標をスクリーン座標に変換する</summary>
    /// <param name="camera">レンダリングカメラ</param>
    public Vector3 ScreenPosition(Camera camera)
    {
        // Returns pixel coordinates on the given camera's screen, with z holding the distance in
        // front of the camera in world units.
        Vector3 result = camera.WorldToScreenPoint(Position);
        return result;
    }

    /// <summary>ローカルスケール</summary>
    public Vector3 LocalScale { get { return CacheTransform.localScale; } set { CacheTransform.localScale = value; } }

    /// <summary>ローカルの回転量</summary>
    public Quaternion LocalRotation { get { return CacheTransform.localRotation; } set { CacheTransform.localRotation = value; } }

    /// <summary>ゲームオブジェクトの名前</summary>
    public string Name { get { return CacheGameObject.name; } set { CacheGameObject.name = value; } }

    /// <summary>初期位置</summary>
    public Vector3 InitPosition { get; protected set; }

    /// <summary>初期ローカル位置</summary>
    public Vector3 InitLocalPosition { get; protected set; }

    /// <summary>
    /// Runs before any other use of the properties, so the caches and the initial positions are
    /// captured once, as the object stood when it woke.
    /// </summary>
    protected virtual void Awake()
    {
        CacheGameObject = gameObject;
        CacheTransform = transform;

        //初期位置
        InitPosition = CacheTransform.position;
        //初期ローカル位置
        InitLocalPosition = CacheTransform.localPosition;
    }

    /// <summary>右座標系でセット</summary>
    /// <param name="parent">親</param>
    /// <param name="localpos">ローカル座標</param>
    public virtual void SetTransForm(Transform parent, Vector3 localpos)
    {
        SetTransForm(parent, localpos, Vector3.one, Quaternion.identity);
    }

    /// <summary>右座標系でセット</summary>
    /// <param name="parent">親</param>
    /// <param name="localpos">ローカル座標</param>
    /// <param name="scale">スケールの大きさ</param>
    public virtual void SetTransForm(Transform parent, Vector3 localpos, Vector3 scale)
    {
        SetTransForm(parent, localpos, scale, Quaternion.identity);
    }

    /// <summary>
    /// This overload keeps scale at one and only applies the given rotation.
    /// </summary>
    public virtual void SetTransForm(Transform parent, Vector3 localpos, Quaternion rotation)
    {
        SetTransForm(parent, localpos, Vector3.one, rotation);
    }

    /// <summary>右座標系でセット</summary>
    /// <param name="parent">親</param>
    /// <param name="localpos">ローカル座標</param>
    /// <param name="scale">スケールの大きさ</param>
    /// <param name="rotation">回転量</param>
    public virtual void SetTransForm(Transform parent, Vector3 localpos, Vector3 scale, Quaternion rotation)
    {
        // The parent is set first, so the local position, scale and rotation that follow are
        // relative to the new parent and replace whatever pose reparenting kept.
        this.Parent = parent;
        LocalPosition = localpos;
        LocalScale = scale;
        LocalRotation = rotation;
    }
}
