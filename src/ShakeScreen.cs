using UnityEngine;
using System.Collections;

//ImageFadeと同様の挙動になっている
//スクリプトの処理は理解しなくていいです

//TweenPositionを持っていないと機能しないことを明示
[RequireComponent(typeof(TweenPosition))]

public class ShakeScreen : MonoBehaviour {
	
	private TweenPosition tween;
	private Vector3 init_position;
	public Vector3 shake_position;

	public void Init()
	{
		if (GetComponent<TweenPosition>() == null)
		{
			gameObject.AddComponent<TweenPosition>();
		}
		
		tween = GetComponent<TweenPosition>();
		// This is read once at Init. Every shake starts from this position and is offset from it.
		init_position = transform.localPosition;
	}

	void Start () 
	{
		Init ();
	}

	public IEnumerator ShakeStart(float time, float speed)
	{
		SetShakeTween(speed);

		tween.ResetToBeginning();
		tween.PlayForward();

		float counter = 0;

		// The 0.001 margin keeps float buildup from adding one extra frame when counter ends just
		// below time.
		while (counter < time - 0.001f)
		{
			counter += Time.deltaTime;
			yield return null;
		}

		// With Once, the running cycle finishes and then the tween disables itself, which ends the
		// wait below; the object is then put back where it started.
		tween.style = UITweener.Style.Once;
		while(tween.enabled)
		{
			yield return null;
		}
		transform.localPosition = init_position;
	}

	private void SetShakeTween(float set_speed)
	{
		tween.from = init_position;
		tween.to = init_position + shake_position;
		tween.duration = set_speed;
		tween.style = UITweener.Style.Loop;
	}
}
