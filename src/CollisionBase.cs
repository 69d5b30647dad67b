/*
 * Forwards Unity physics callbacks to another object by SendMessage, filtered by three inspector
 * settings: 2D or 3D, collision or trigger, and which of enter, stay and exit to pass on. Each
 * Unity callback asks its matching private predicate, and only if all three settings match does it
 * send a receiver message with the original collision or collider argument. The messages use
 * DontRequireReceiver, so a target without the named method silently ignores them. Setting the
 * type to None stops all forwarding, because no predicate accepts it.
 */
using System;
using UnityEngine;

public class CollisionBase : MonoBehaviour
{
    public enum Dimension
    {
        Unity3D,
        Unity2D
    }

    /// <summary>
    /// The values are powers of two so they combine. For example, Enter|Exit is 5, which forwards
    /// enter and exit events but not stay.
    /// </summary>
    [Flags]
    public enum CollideType
    {
        Enter = 1,
        Stay = 2,
        Exit = 4
    }

    public enum Type
    {
        None,
        コリジョン,
        トリガー
    }


    public Dimension 衝突検出次元;

    /// <summary>
    /// Must be assigned whenever a callback passes its filter, since it is dereferenced without a
    /// check. SendMessage reaches the components on that object only, not its children.
    /// </summary>
    public Transform 衝突送信先オブジェクト;

    public Type 衝突種類 = Type.コリジョン;

    [EnumFlags]
    public CollideType 衝突検出 = CollideType.Enter;


    #region 3Dコリジョン検出判定
    /// <summary>
    /// Each predicate returns true only when dimension, type and flag all match. For example, with
    /// Unity3D, トリガー and Enter|Stay, IsTriggerStay is true while IsCollisionEnter and IsTriggerExit
    /// are false.
    /// </summary>
    private bool IsCollisionEnter()
    {
        if (this.衝突検出次元 != Dimension.Unity3D || this.衝突種類 != Type.コリジョン || !this.衝突検出.HasFlag(CollideType.Enter))
        {
            return false;
        }
        return true;
    }

    //3Dコリジョン
    private bool IsCollisionStay()
    {
        if (this.衝突検出次元 != Dimension.Unity3D || this.衝突種類 != Type.コリジョン || !this.衝突検出.HasFlag(CollideType.Stay))
        {
            return false;
        }
        return true;
    }

    private bool IsCollisionExit()
    {
        if (this.衝突検出次元 != Dimension.Unity3D || this.衝突種類 != Type.コリジョン || !this.衝突検出.HasFlag(CollideType.Exit))
        {
            return false;
        }
        return true;
    }

    //3Dトリガー
    private bool IsTriggerEnter()
    {
        if (this.衝突検出次元 != Dimension.Unity3D || this.衝突種類 != Type.トリガー || !this.衝突検出.HasFlag(CollideType.Enter))
        {
            return false;
        }
        return true;
    }

    private bool IsTriggerStay()
    {
        if (this.衝突検出次元 != Dimension.Unity3D || this.衝突種類 != Type.トリガー || !this.衝突検出.HasFlag(CollideType.Stay))
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Unlike the other predicates this one is protected, so subclasses can call it directly.
    /// </summary>
    protected bool IsTriggerExit()
    {
        if (this.衝突検出次元 != Dimension.Unity3D || this.衝突種類 != Type.トリガー || !this.衝突検出.HasFlag(CollideType.Exit))
        {
            return false;
        }
        return true;
    }
    #endregion

    #region 2Dコリジョン検出判定
    private bool IsCollisionEnter2D()
    {
        if (this.衝突検出次元 != Dimension.Unity2D || this.衝突種類 != Type.コリジョン || !this.衝突検出.HasFlag(CollideType.Enter))
        {
            return false;
        }
        return true;
    }

    private bool IsCollisionStay2D()
    {
        if (this.衝突検出次元 != Dimension.Unity2D || this.衝突種類 != Type.コリジョン || !this.衝突検出.HasFlag(CollideType.Stay))
        {
            return false;
        }
        return true;
    }

    private bool IsCollisionExit2D()
    {
        if (this.衝突検出次元 != Dimension.Unity2D || this.衝突種類 != Type.コリジョン || !this.衝突検出.HasFlag(CollideType.Exit))
        {
            return false;
        }
        return true;
    }

    private bool IsTriggerEnter2D()
    {
        if (this.衝突検出次元 != Dimension.Unity2D || this.衝突種類 != Type.トリガー || !this.衝突検出.HasFlag(CollideType.Enter))
        {
            return false;
        }
        return true;
    }

    private bool IsTriggerStay2D()
    {
        if (this.衝突検出次元 != Dimension.Unity2D || this.衝突種類 != Type.トリガー || !this.衝突検出.HasFlag(CollideType.Stay))
        {
            return false;
        }
        return true;
    }

    private bool IsTriggerExit2D()
    {
        if (this.衝突検出次元 != Dimension.Unity2D || this.衝突種類 != Type.トリガー || !this.衝突検出.HasFlag(CollideType.Exit))
        {
            return false;
        }
        return true;
    }


    #endregion

    /// <summary>
    /// Logs the three filter settings. The flags value is printed through its enum string, so
    /// combined flags appear as their names.
    /// </summary>
    protected void DebugLog()
    {
        Debug.Log("衝突検出次元 = " + this.衝突検出次元.ToString());
        Debug.Log("衝突種類 = " + this.衝突種類.ToString());
        Debug.Log("衝突検出 = " + this.衝突検出);
    }


    //3Dコリジョン送信
    protected virtual void OnCollisionEnter(Collision collision)
    {
        if (!this.IsCollisionEnter())
        {
            return;
        }
        // The receiver names are matched by string, so the target's methods must be spelled
        // exactly as sent, "Collison" included.
        this.衝突送信先オブジェクト.SendMessage("CollisonEnterReceiver", collision, SendMessageOptions.DontRequireReceiver);
    }

    protected virtual void OnCollisionStay(Collision collision)
    {
        if (!this.IsCollisionStay())
        {
            return;
        }
        this.衝突送信先オブジェクト.SendMessage("CollisonStayReceiver", collision, SendMessageOptions.DontRequireReceiver);
    }

    protected virtual void OnCollisionExit(Collision collision)
    {
        if (!this.IsCollisionExit())
        {
            return;
        }
        this.衝突送信先オブジェクト.SendMessage("CollisonExitReceiver", collision, SendMessageOptions.DontRequireReceiver);
    }


    //3Dトリガー送信
    protected virtual void OnTriggerEnter(Collider other)
    {
        if (!this.IsTriggerEnter())
        {
            return;
        }
        this.衝突送信先オブジェクト.SendMessage("TriggerEnterReceiver", other, SendMessageOptions.DontRequireReceiver);
    }

    protected virtual void OnTriggerStay(Collider other)
    {
        if (!this.IsTriggerStay())
        {
            return;
        }
        this.衝突送信先オブジェクト.SendMessage("TriggerStayReceiver", other, SendMessageOptions.DontRequireReceiver);
    }

    protected virtual void OnTriggerExit(Collider other)
    {
        if (!this.IsTriggerExit())
        {
            return;
        }
        this.衝突送信先オブジェクト.SendMessage("TriggerExitReceiver", other, SendMessageOptions.DontRequireReceiver);
    }



    //2Dコリジョン送信
    protected virtual void OnCollisionEnter2D(Collision2D collision2D)
    {
        if (!this.IsCollisionEnter2D())
        {
            return;
        }
        this.衝突送信先オブジェクト.SendMessage("CollisonEnterReceiver2D", collision2D, SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// This handler is private and not virtual, so unlike its neighbours a subclass cannot override
    /// it.
    /// </summary>
    private void OnCollisionStay2D(Collision2D collision2D)
    {
        if (!this.IsCollisionStay2D())
        {
            return;
        }
        this.衝突送信先オブジェクト.SendMessage("CollisonStayReceiver2D", collision2D, SendMessageOptions.DontRequireReceiver);
    }

    protected virtual void OnCollisionExit2D(Collision2D collision2D)
    {
        if (!this.IsCollisionExit2D())
        {
            return;
        }
        this.衝突送信先オブジェクト.SendMessage("CollisonExitReceiver2D", collision2D, SendMessageOptions.DontRequireReceiver);
    }


    //2Dトリガー送信
    protected virtual void OnTriggerEnter2D(Collider2D other)
    {
        if (!this.IsTriggerEnter2D())
        {
            return;
        }
        this.衝突送信先オブジェクト.SendMessage("TriggerEnterReceiver2D", other, SendMessageOptions.DontRequireReceiver);
    }

    protected virtual void OnTriggerStay2D(Collider2D other)
    {
        if (!this.IsTriggerStay2D())
        {
            return;
        }
        this.衝突送信先オブジェクト.SendMessage("TriggerStayReceiver2D", other, SendMessageOptions.DontRequireReceiver);
    }

    protected virtual void OnTriggerExit2D(Collider2D other)
    {
        if (!this.IsTriggerExit2D())
        {
            return;
        }
        this.衝突送信先オブジェクト.SendMessage("TriggerExitReceiver2D", other, SendMessageOptions.DontRequireReceiver);
    }
}
