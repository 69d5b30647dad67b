using UnityEngine;
using System.Collections;
using System.Text.RegularExpressions;

public class BtnManager : MonoBehaviour {

	public EventManager events;

	/// <summary>
	/// True while ButtonLimiter runs. Guarded handlers ignore presses until it clears.
	/// </summary>
	bool btn_limiter;

	#region Stage
	/// <summary>
	/// ボタンの連打を一定時間制限する
	/// </summary>
	/// <returns>The limiter.</returns>
	/// <param name="wait_time">Wait time.</param>
	IEnumerator ButtonLimiter(float wait_time = 0.01f)
	{
		// The 0.01 s default mainly stops one tap from firing a handler twice in nearly the same
		// frame.
		btn_limiter = true;
		yield return new WaitForSeconds(wait_time);
		btn_limiter = false;

	}

	/// <summary>
	/// ボタン　左にカメラ回頭
	/// </summary>
	public void BtnMoveLeft()
	{
		if (!btn_limiter)
		{
			AudioController.Play("move");
			events.LocationMoveLeft();
			StartCoroutine(ButtonLimiter());
		}
	}
	
	/// <summary>
	/// ボタン　右にカメラ回頭
	/// </summary>
	public void BtnMoveRight()
	{
		if (!btn_limiter)
		{
			AudioController.Play("move");
			events.LocationMoveRight();
			StartCoroutine(ButtonLimiter());
		}
	}
	
	/// <summary>
	/// ★◆テキストスキップのタップ
	/// </summary>
	public void BtnTap()
	{
		if (!btn_limiter)
		{
			events.TextChange();
			events.TapBtnAction ();
			StartCoroutine(ButtonLimiter());
		}
	}
	
	/// <summary>
	/// ★◆▲右上部の戻るボタン
	/// </summary>
	public void BtnBack()
	{
		if (!btn_limiter)
		{
			events.UpscreenBack ();
			events.BackBtnAction();
			StartCoroutine(ButtonLimiter());
		}
	}

	/// <summary>
	/// ★▲ダイアログなどの閉じるボタン
	/// </summary>
	public void BtnClose()
	{
		if (!btn_limiter)
		{
			events.UpscreenClose ();
			events.BackBtnAction ();
			StartCoroutine(ButtonLimiter());
		}
	}

	/// <summary>
	/// ★▲セーブデータ削除
	/// </summary>
	public void BtnClear()
	{
		if (!btn_limiter)
		{
			events.ClearSave ();
			
			events.StageClear();
			StartCoroutine(ButtonLimiter());
		}

	}

	/// <summary>
	/// ★アイテム選択
	/// </summary>
	/// <param name="item_box">Item_Box.</param>
	public void BtnItemSelect(GameObject item_box)
	{
		//要素数によって範囲が変わるので注意
		string source_name;
		source_name = item_box.transform.name;

		// Every non-digit is removed, so "ItemBox12" gives 12. If no digit is left, TryParse fails
		// and box_num becomes 0, not -1.
		Regex r = new Regex("[^0-9]");
		int box_num = -1;
		int.TryParse (r.Replace (source_name, ""), out box_num);

		// The item and sub-item handlers do not check btn_limiter.
		events.ItemSelect (box_num);
	}
	
	/// <summary>
	/// 　アイテム使用
	/// </summary>
	public void BtnUseItemSelece()
	{
		events.SelectItemBox();
	}

	/// <summary>
	/// アイテム欄　かさみ　表示
	/// </summary>
	public void BtnSubItemShow()
	{
		events.SubItemShow ();
	}

	/// <summary>
	/// アイテム欄　かさみ　閉じる
	/// </summary>
	public void BtnSubItemClose()
	{
		events.SubItemClose ();
	}

	/// <summary>
	/// メニューバーを出す
	/// </summary>
	public void BtnMenuShow()
	{
		if (!btn_limiter)
		{

			events.MenuShow ();

			StartCoroutine(ButtonLimiter());
		}
	}

	/// <summary>
	/// メニューバーを閉じる
	/// </summary>
	public void BtnMenuClose()
	{
		if (!btn_limiter)
		{	
			events.MenuClose ();
			StartCoroutine(ButtonLimiter());
		}
	}

	/// <summary>
	/// ★■メニューバー　メニュー内　タイトル
	/// </summary>
	public void BtnTitle()
	{
		if (!btn_limiter)
		{
			AudioController.Play ("decision");
			Singleton<AdManager>.Instance.RectangleHide("レクタングル");
			StartCoroutine(events.SceneMove("Title"));
			StartCoroutine(ButtonLimiter());
		}
	}
	
	/// <summary>
	/// ★■メニューバー　メニュー内　ステージセレクト
	/// </summary>
	public void BtnSelect()
	{
		if (!btn_limiter)
		{
			AudioController.Play ("decision");
			Singleton<AdManager>.Instance.RectangleHide("レクタングル");
			StartCoroutine(events.SceneMove("Select"));
			StartCoroutine(ButtonLimiter());
		}
	}

	/// <summary>
	/// メニューバー次ステージボタン
	/// </summary>
	public void BtnNext()
	{
		if (!btn_limiter)
		{
			AudioController.Play ("decision");
			// Stage 10 goes to HalfEnd instead of the next stage.
			if (GameManager.stage_num != 10) 
			{
				Singleton<AdManager>.Instance.RectangleHide("レクタングル");
				StartCoroutine (events.SceneMove ("Next"));
				StartCoroutine (ButtonLimiter ());		
			} 
			else 
			{
				Singleton<AdManager>.Instance.RectangleHide("レクタングル");
				StartCoroutine (events.SceneMove ("HalfEnd"));
				StartCoroutine (ButtonLimiter ());
			}
		}
	}

	/// <summary>
	/// メニューバーリトライボタン
	/// </summary>	
	public void BtnRetry()
	{
		if (!btn_limiter)
		{
			AudioController.Play ("decision");
			Singleton<AdManager>.Instance.RectangleHide("レクタングル");
			StartCoroutine(events.SceneMove("Retry"));
			StartCoroutine(ButtonLimiter());
		}

	}

	/// <summary>
	/// ★▼ステージセレクト押下時
	/// </summary>
	/// <param name="obj">Object.</param>
	public void BtnStageSelect(GameObject obj)
	{
		//要素数によって範囲が変わるので注意
		string source_name;
		source_name = obj.transform.name;

		// int.Parse throws if anything other than digits is left after removing Btn_Select.
		int select_num = int.Parse(source_name.Replace ("Btn_Select", ""));

		// These are the tens and ones digits. Btn_Select23 gives 2 and 3, so the scene is Stage23.
		// Only the last two digits count, so 123 also gives Stage23.
		int num10 = (select_num / 10) % 10;
		int num01 = (select_num / 1) % 10;

		// This handler does not check btn_limiter.
		StartCoroutine(events.SceneMove("Stage" + num10 + "" + num01));
	}

	/// <summary>
	/// スチル一覧ボタン
	/// </summary>
	public void BtnHintSelectShow()
	{
		events.HintSelectShow();
	}
	
	/// <summary>
	/// スチル一覧閉鎖ボタン
	/// </summary>
	public void BtnHintSelectClose()
	{
		events.HintSelectClose();
	}

	public void BtnHintSelect()
	{
	}

	public void BtnBackLogShow()
	{
		events.BackLogShow ();
	}
	
	public void BtnBackLogClose()
	{
		events.BackLogClose ();
	}
	#endregion
}
