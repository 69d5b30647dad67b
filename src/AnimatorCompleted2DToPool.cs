/*
 * Plays a named Animator state on a pooled effect and stores an end callback and a secondary
 * callback, optionally placing the object under a parent or at a world position. SubEventStart
 * runs the secondary callback. AnimationCompleted runs the end callback and then returns the
 * object to the pool.
 */
using UnityEngine;

public class AnimatorCompleted2DToPool:BaseObject
{
	public Animator anima;
	protected System.Action subevent;
	protected Transform targetinfo;

	public System.Action AnimaEnd { get; set; }

	protected virtual void Awake()
	{
		base.Awake();
	}

	public virtual void StartUp(Transform parent,Vector3 localpos,System.Action animaend = null,System.Action subeffect = null)
	{
		this.StartUp(animaend,subeffect);
		this.Parent = parent;
		LocalPosition = localpos;
	}

	public virtual void StartUp(Vector3 worldpos,System.Action animaend = null,System.Action subeffect = null)
	{
		this.StartUp(animaend,subeffect);
		Position = worldpos;
	}

	public virtual void StartUp(System.Action animaend = null,System.Action subeffect = null)
	{
		// Each call overwrites both callbacks, so passing null clears the ones set earlier.
		AnimaEnd = animaend;
		subevent = subeffect;
		anima.Play("タップ爆発");
	}

	public virtual void StartUp(string name,System.Action animaend = null,System.Action subeffect = null)
	{
		AnimaEnd = animaend;
		subevent = subeffect;
		anima.Play(name);
	}

	public virtual void StartUp(string name,Transform target,System.Action animaend = null,System.Action subeffect = null)
	{
		this.targetinfo = target;
		AnimaEnd = animaend;
		subevent = subeffect;
		anima.Play(name);
	}

	protected void SubEventStart()
	{
		if(subevent != null)
		{
			subevent();
		}
	}

	protected void AnimationCompleted()
	{
		if(this.AnimaEnd != null)
		{
			this.AnimaEnd();
		}
		ObjectPool.ReleaseGameObject(this.gameObject);
	}
}
