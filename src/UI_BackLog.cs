/*
 * Holds the log panel and its label. BackLogActive only toggles the panel and leaves the logged
 * text in place.
 */
using UnityEngine;

/// <summary>
/// バックログ。label_logにEventManager.TextLogがセリフを足していく。
/// </summary>
public class UI_BackLog : MonoBehaviour
{
	public GameObject obj;
	public UILabel label_log;

	//バックログの表示/非表示
	public void BackLogActive(bool enable)
	{
		obj.SetActive(enable);
	}
}
