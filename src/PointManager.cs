/*
 * Keeps a point balance in PlayerPrefs under Point: Change adds a signed amount to the stored
 * total, and InitPoint adds the Init_Point amount, which is 10 when unset.
 */
using UnityEngine;
using System;

public class PointManager : MonoBehaviour
{
	// 初期ポイント所持数
	public void InitPoint()
	{
		int point_init = PlayerPrefs.GetInt("Init_Point", 10);
		// 初期ポイント付与
		Change(point_init);
	}
	
	// ゲームへの復帰ポイント
	public void AddEventReturnGame()
	{
		DateTime now_date = DateTime.Now;
		string now_date_str = string.Format("{0}{1}{2}", string.Empty, now_date.Month, now_date.Day);
	}

	// ポイント変更
	public void Change(int point)
	{
		int add_point_result = PlayerPrefs.GetInt("Point", 0);
		PlayerPrefs.SetInt("Point", add_point_result + point);
	}
}
