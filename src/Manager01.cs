/*
 * Finishes GameManager's start, then shows the bars and opens input after one short wait.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Stage01のマネージャー。ステージ共通の開始(アクション・移動バーを出し、UIブロッカーを外す)のみ。
/// </summary>
public class Manager01 : GameManager
{
	protected override IEnumerator Start()
	{
		yield return StartCoroutine(base.Start());
		ui.tool.action.obj.SetActive(true);
		ui.tool.move.obj.SetActive(true);
		// The wait spans at least one frame before the blocker is removed.
		yield return new WaitForSeconds(0.01f);
		ui.ui_blocker.SetActive(false);
	}
}
