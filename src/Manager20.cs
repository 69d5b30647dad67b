/*
 * Routes BoxInputSt20's success into the same door-opening sequence as Manager04's InputAfter.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Stage20のマネージャー。Stage04と同じく入力が正解するとドアが開き、DoorAnimaEndでクリアへ。
/// </summary>
public class Manager20 : Manager04
{
	// BoxInputSt20が正解の後に呼ぶ
	public void BoxInputAfter()
	{
		InputAfter();
	}
}
