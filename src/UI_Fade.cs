/*
 * Wraps one ImageFade so callers can yield on a fade. FadeIn and FadeOut each run the image's
 * coroutine on this object and finish when it does.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 画面全体のフェード。幕のImageFadeを動かす(UI_Toolbar.ToolbarFadeと同じ向き)。
/// FadeInはImageFade.FadeStart、FadeOutはFadeReverse。幕の色はImageFadeのstart_color/end_colorで決める。
/// </summary>
public class UI_Fade : MonoBehaviour
{
	public ImageFade image;

	//初期化
	public void Init()
	{
		// 色はシーンの設定のまま、幕だけ有効に
		image.gameObject.SetActive(true);
	}

	public IEnumerator FadeIn(float time)
	{
		yield return StartCoroutine(image.FadeStart(time));
	}

	public IEnumerator FadeOut(float time)
	{
		yield return StartCoroutine(image.FadeReverse(time));
	}

	public void FadeReset()
	{
		image.FadeReset();
	}
}
