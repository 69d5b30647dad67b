/*
 * Grants item 1 first, then runs the Manager04 and Manager01 start, so the item is held before
 * input opens.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Stage02のマネージャー。Stage04と同じく入力が正解するとドアが開き、DoorAnimaEndでクリアへ。
/// </summary>
public class Manager02 : Manager04
{
	protected override IEnumerator Start()
	{
		// HandGlassMoveの虫眼鏡(Item1)を持って始まる
		events.ItemGet(1, "on");
		yield return StartCoroutine(base.Start());
	}
}
