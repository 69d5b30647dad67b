/*
 * Plays every assigned tk2d animator from its first frame on a pooled object, then reparents the
 * object and sets its local position. When the first animator finishes, the stored end callback
 * runs and the object goes back to the pool.
 */
using UnityEngine;

public class AnimationCompleted2D:BaseObject
{
	public tk2dSpriteAnimator[] anima;

	public System.Action AnimaEnd { get; set; }



	protected virtual void Awake()
	{
		base.Awake();
		anima[0].AnimationCompleted = AnimationCompleted;
	}

	public virtual void StartUp(Transform parent,Vector3 pos,System.Action animaend = null)
	{
		if(animaend != null)
		{
			this.AnimaEnd = animaend;
		}

		for(int i = 0; i < this.anima.Length;i++)
		{
			this.anima[i].StopAndResetFrame();
			this.anima[i].Play();
		}

		if(this.Parent != parent)
		{
			this.Parent = parent;
			this.CacheTransform.localScale = Vector3.one;
		}
		LocalPosition = pos;
	}

	private void AnimationCompleted(tk2dSpriteAnimator animator,tk2dSpriteAnimationClip clip)
	{
		if(this.AnimaEnd != null)
		{
			this.AnimaEnd();
		}
		ObjectPool.ReleaseGameObject(this.gameObject);
	}
}
