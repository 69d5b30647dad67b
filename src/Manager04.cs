/*
 * InputAfter closes the close-up view, hides the top and move bars, and plays the door's move
 * animation and sound. The end of the animation then starts the stage clear.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Stage04のマネージャー(Stage02、Stage20も同じ)。入力が正解するとドアが開き、DoorAnimaEndでクリアへ。
/// </summary>
public class Manager04 : Manager01
{
	public Animator door;

	// InputSt02、InputSt04が正解の後にSendMessageで呼ぶ
	public void InputAfter()
	{
		events.UpscreenClose();
		ui.tool.top.obj.SetActive(false);
		ui.tool.move.obj.SetActive(false);
		door.Play("move");
		AudioController.Play("door");
	}

	// ドアのAnimationEventで呼ばれる
	public void DoorAnimaEnd()
	{
		StartCoroutine(events.PreStageClear());
	}
}
