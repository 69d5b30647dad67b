/*
 * Switches between a stage's location screens by swapping positions. The target screen moves to
 * the centre position captured from screen 0 in InitScreen, and the screen being left takes the
 * target's old position. EventManager reads now_staget to choose neighbours and move buttons.
 */
using UnityEngine;
using System.Collections.Generic;

public class ScreenManager : MonoBehaviour
{
	public List<GameObject> screen_set;
	public List<string> screen_name;
	
	public GameObject blocker;

	//プロパティ
	Vector3 center_pos	{ get; set; }
	public int now_staget		{ get; set; }
	public int prev_staget		{ get; set; }

	//初期化
	public void InitScreen()
	{
		//初期情報をセット
		center_pos = screen_set[0].transform.localPosition;
		now_staget = 0;
	}

	//ロケーション変更メソッド
	public void ScreenMove(string stagename)
	{
		//移動先のステージ名を照合
		switch(stagename)
		{
		// Only Screen_00 to Screen_14 are recognised; other names leave both indices unchanged.
		case "Screen_00":	prev_staget = now_staget;	now_staget = 0;	break;
		case "Screen_01":	prev_staget = now_staget;	now_staget = 1;	break;
		case "Screen_02":	prev_staget = now_staget;	now_staget = 2;	break;
		case "Screen_03":	prev_staget = now_staget;	now_staget = 3;	break;
		case "Screen_04":	prev_staget = now_staget;	now_staget = 4;	break;
		case "Screen_05":	prev_staget = now_staget;	now_staget = 5;	break;
		case "Screen_06":	prev_staget = now_staget;	now_staget = 6;	break;
		case "Screen_07":	prev_staget = now_staget;	now_staget = 7;	break;
		case "Screen_08":	prev_staget = now_staget;	now_staget = 8;	break;
		case "Screen_09":	prev_staget = now_staget;	now_staget = 9;	break;
		case "Screen_10":	prev_staget = now_staget;	now_staget = 10;	break;
		case "Screen_11":	prev_staget = now_staget;	now_staget = 11;	break;
		case "Screen_12":	prev_staget = now_staget;	now_staget = 12;	break;
		case "Screen_13":	prev_staget = now_staget;	now_staget = 13;	break;
		case "Screen_14":	prev_staget = now_staget;	now_staget = 14;	break;
		default:												break;
		}
		
		//処理を実行
		Vector3 now_pos = screen_set[now_staget].transform.localPosition;
		screen_set[prev_staget].transform.localPosition = now_pos;
		screen_set[now_staget].transform.localPosition = center_pos;
	}
}
