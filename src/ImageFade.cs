/*
 * Fades a sprite's color between start_color and end_color by driving a TweenColor on the same
 * object. Awake picks one renderer in the order SpriteRenderer, UISprite, UI2DSprite, and
 * FadeReset writes white to that one. The fade coroutines set up the tween, restart it and wait
 * out its duration.
 */
using UnityEngine;
using System.Collections;

using UnityEngine.UI;

//TweenColorを持っていないと機能しないことを明示
[RequireComponent(typeof(TweenColor))]

public class ImageFade : MonoBehaviour {

	private SpriteRenderer uni_sprite;
	private UISprite ngui_sprite;
	private UI2DSprite ngui_2dsprite;
	private TweenColor tween;
	public Color start_color;
	public Color end_color;

	void Awake()
	{

		if (GetComponent<TweenColor>() == null)
			//開始時点で無ければ
		{
			gameObject.AddComponent<TweenColor>();
			//TweenColorを追加する
		}

		tween = GetComponent<TweenColor>();
		//コンポーネントを定義する

		if (GetComponent<SpriteRenderer>() != null){

			uni_sprite = GetComponent<SpriteRenderer>();
		}
		else if (GetComponent<UISprite>() != null) {
			ngui_sprite = GetComponent<UISprite>();
		}
		else if (GetComponent<UI2DSprite>() != null) {
			ngui_2dsprite = GetComponent<UI2DSprite>();
		}

	}

	/// <summary>
	/// フェードを開始する
	/// </summary>
	public IEnumerator FadeStart(float time)
	{
		SetFadeTween(start_color, end_color, time);

		// Resetting first makes a second fade begin at the from color instead of wherever the
		// previous tween stopped.
		tween.ResetToBeginning();
		tween.PlayForward();
		yield return new WaitForSeconds(time);
	}

	/// <summary>
	/// Swaps the colors and runs the same forward tween, so the object goes from end_color back to
	/// start_color over time seconds.
	/// </summary>
	public IEnumerator FadeReverse(float time)
	{
		SetFadeTween(end_color, start_color, time);

		tween.ResetToBeginning();
		tween.PlayForward();
		yield return new WaitForSeconds(time);
	}

	/// <summary>
	/// フェード初期化
	/// </summary>
	public void FadeReset()
	{
		if (GetComponent<SpriteRenderer>() != null)
		{
			uni_sprite.color = Color.white;
		}
		else if (GetComponent<UISprite>() != null) 
		{
			ngui_sprite.color = Color.white;
		}
		else if (GetComponent<UI2DSprite>() != null)
		{
			ngui_2dsprite.color = Color.white;
		}
	}

	/// <summary>
	/// フェード用のTweenを設定する
	/// </summary>
	/// <param name="f">開始色</param>
	/// <param name="t">終了色</param>
	/// <param name="set_time">Set time.</param>

	private void SetFadeTween(Color f, Color t, float set_time)
	{
		tween.from = f;
		tween.to = t;
		tween.duration = set_time;
	}
}
