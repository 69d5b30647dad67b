using UnityEngine;
using System.Collections;

/// <summary>
/// Stage02のマネージャー。入力が正解するとドアが開き、DoorAnimaEndでクリアへ。
/// </summary>
public class Manager02 : GameManager
{
	public Animator door;

	protected override IEnumerator Start()
	{
		// HandGlassMoveの虫眼鏡(Item1)を持って始まる
		events.ItemGet(1, "on");
		yield return StartCoroutine(base.Start());
		ui.tool.action.obj.SetActive(true);
		ui.tool.move.obj.SetActive(true);
		yield return new WaitForSeconds(0.01f);
		ui.ui_blocker.SetActive(false);
	}

	// InputSt02が正解の後にSendMessageで呼ぶ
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
