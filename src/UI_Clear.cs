using UnityEngine;

/// <summary>
/// クリアパネル。obj: パネル全体、bases: TweenAlphaで浮かぶ下地、btn_clear: クリアボタン(EventManager.PreStageClear/StageClear)。
/// </summary>
public class UI_Clear : MonoBehaviour
{
	public GameObject obj;
	public GameObject bases;
	public GameObject btn_clear;
}
