/*
 * Fades a pooled sprite from full to zero opacity over a given time, then returns its game object
 * to the object pool. StartUp places it under a parent at unit scale or at a world position, then
 * starts the fade coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AfterImageUni2D : BaseObject
{
	public SpriteRenderer AfterImage{ get{ return sprite; } }

	[SerializeField]
	private SpriteRenderer sprite;

	public void StartUp(Vector3 pos,float interval = 1.0f,Transform parent = null)
	{
		if(sprite != null)
		{
			if(parent != null)
			{
				if(Parent != parent)
				{
					Parent = parent;
				}
				LocalPosition = pos;
				LocalScale = Vector3.one;
			}
			else
			{
				Position = pos;
			}

			sprite.enabled = true;
			sprite.SetColor(1.0f);
			StartCoroutine(SubAlpha(interval));
		}
	}

	private IEnumerator SubAlpha(float interval)
	{
		float starttime = Time.timeSinceLevelLoad;
		float diff = Time.timeSinceLevelLoad - starttime;

		while(diff <= interval)
		{
			diff = Time.timeSinceLevelLoad - starttime;

			// With interval 1, alpha is 0.75 at 0.25 s after the start.
			float alpha = Mathf.Lerp(1.0f,0.0f,diff / interval);
			sprite.SetColor(alpha);
			yield return null;
		}

		sprite.SetColor(0.0f);
		ObjectPool.ReleaseGameObject(CacheGameObject);
		yield return null;
	}
}
