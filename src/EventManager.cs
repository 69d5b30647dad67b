/*
 * Turns player actions into changes across the stage's managers: screen moves, close-up views,
 * dialogue, items, menus, ads, fades, clear screens and scene loads. InitEvent must run first,
 * since it caches the UI, screen, close-up and item managers from the GameManager on the same
 * object. Close-ups form a history stack in game.up_text: UpscreenShow pushes an entry through
 * SetLookData, TextChange records the line reached in the top entry, the back methods pop it and
 * re-show the new top, and closing clears it. Dialogue advances through game.text_pointer, with
 * TextRun drawing each line with its character art and TextLog appending it to the back log.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;

public class EventManager : MonoBehaviour
{
	private GameManager game;
	private UIManager ui;
	private ScreenManager screen;
	private UpscreenManager up_screen;
	private ItemManager item;
	private bool log_limiter;
	/// <summary>
	/// Tap guard for LookShow: it is set when a close-up is shown and cleared by ITapAfter 0.1 s
	/// later, and calls in between do nothing.
	/// </summary>
	private bool istap;

	/// <summary>
	/// Not set by InitEvent, unlike the references above, so it must be assigned on the component
	/// before ClearSave runs.
	/// </summary>
	public ClearManager clear;

	public List<LookData> look_data	{ get; set; }
	public int text_pointer			{ get; set; }

	//各クラスの参照更新
	public void InitEvent()
	{
		// A GameManager on this same GameObject is required, because the lines below read game's
		// fields without checking game itself.
		if(GetComponent<GameManager>() != null)
		{
			game = GetComponent<GameManager>();
		}
		if(game.ui != null)
		{
			ui = game.ui;
		}
		if(game.screen != null)
		{
			screen = game.screen;
		}
		// Uses Unity's object-to-bool test, which is false for a missing or destroyed manager; the
		// other checks compare with null.
		if(game.up_screen)
		{
			up_screen = game.up_screen;
		}
		if(game.item != null)
		{
			item = game.item;
		}

		look_data = new List<LookData>();
	}

	//ロケーションイベント
	public void LocationWarp(string location_name)
	{
		screen.ScreenMove(location_name);
		// Runs after ScreenMove so the move buttons are set for the new now_staget.
		ui.tool.BtnMoveChange(screen.now_staget);
	}
	public void LocationMoveLeft()
	{
		LocationMove("left");
		// LocationEvent gets the index after the move; when LocationMove changes nothing, the
		// current index is raised again.
		game.LocationEvent(screen.now_staget);
	}
	public void LocationMoveRight()
	{
		LocationMove("right");
		game.LocationEvent(screen.now_staget);
	}

	//アップスクリーンイベント
	public void LookShow(string upscreen_name, bool setdata = true)
	{
		// A second call within the 0.1 s tap window returns without effect, so a double tap opens
		// one close-up.
		if(!istap)
		{
			istap = true;

			//ブロッカーON
			screen.blocker.SetActive(true);
			up_screen.blocker.SetActive(true);
			//絵を見るセットアップ関連
			up_screen.Show(upscreen_name);
			ui.tool.move.obj.SetActive(false);
			ui.tool.action.btn_back.SetActive(true);
			Singleton<AdManager>.Instance.BannerHide("下段バナー");
			Singleton<AdManager>.Instance.BannerShow("下段バナーUP");
			// ITapAfter lowers only the close-up blocker; the screen blocker set above stays on
			// until LookClose.
			StartCoroutine(ITapAfter());
		}
	}
	public void LookChange(string upscreen_name, TextEvent text_event, int text_num = -1)
	{
		// UpscreenShow with no dialogue pushes an entry with text_num -1, and after TextShow,
		// SetLookData overwrites that top entry with text_event and the pointer. With the default
		// text_num -1 the pointer becomes -1 and no text box opens, so the entry keeps -1.
		UpscreenShow(upscreen_name, null, 0);
		TextShow(text_event, text_num);
		SetLookData(text_event, game.up_text[game.up_text.Count - 1]);
	}
	public void LookBack()
	{
		// Expects at least one entry. With one left, the whole close-up and its text close;
		// otherwise the top is popped and the previous close-up is shown again without re-running
		// its dialogue.
		if(game.up_text.Count == 1)
		{
			UpscreenClose();
		}
		else
		{
			game.up_text.RemoveAt(game.up_text.Count - 1);
			GameManager.UpscreenText up_text = game.up_text[game.up_text.Count - 1];

			LookShow(up_text.up_name, false);
		}

	}
	public void LookClose()
	{
		//ブロッカーOFF
		screen.blocker.SetActive(false);
		//アップスクリーン関連
		up_screen.Close();
		ui.tool.move.obj.SetActive(true);
		// Empties the close-up history but does not hide the text box; UpscreenClose does both.
		game.up_text.Clear();
		ui.tool.BtnActionChange("all");
		// Swaps the banner key ending in UP back to the one without it, undoing what LookShow set.
		Singleton<AdManager>.Instance.BannerHide("下段バナーUP");
		Singleton<AdManager>.Instance.BannerShow("下段バナー");
	}
	/// <summary>
	/// Always pushes a new up_text entry named after up_screen.now_up as it stands after LookShow,
	/// with text_num -1 when text_event is null.
	/// </summary>
	public void UpscreenShow(string upscreen_name, TextEvent text_event = null, int text_num = 0)
	{
		LookShow(upscreen_name);
		if(text_event != null)
		{
			TextShow(text_event, text_num);
		}
		SetLookData(text_event);
	}
	private IEnumerator ITapAfter()
	{
		// For 0.1 s after a show, taps on the close-up are absorbed by its blocker and further
		// LookShow calls are dropped.
		yield return new WaitForSeconds(0.1f);
		istap = false;
		up_screen.blocker.SetActive(false);
	}
	public void UpscreenBack()
	{
		// Unlike LookBack, this restores the previous entry's dialogue at its stored line, and
		// with one entry left it calls LookClose, which does not hide the text box. An entry
		// stored with text_num -1 comes back with no text box.
		if(game.up_text.Count == 1)
		{
			LookClose();
		}
		else
		{
			game.up_text.RemoveAt(game.up_text.Count - 1);
			GameManager.UpscreenText up_text = game.up_text[game.up_text.Count - 1];
			
			LookShow(up_text.up_name);
			TextShow(up_text.text_event, up_text.text_num);
		}
	}
	public void UpscreenClose()
	{
		// Unlike LookClose, this also stops these sounds and hides the text box and character art.
		AudioController.Stop("fire");
		AudioController.Stop("water");
		AudioController.Stop("chain");
		LookClose();
		TextClose();
		game.up_text.Clear();
	}

	//テキストイベント
	private TextEvent shown_text;
	public void TextShow(TextEvent text_event, int text_num = 0)
	{
		shown_text = text_event;
		// Both branches leave game.text_pointer equal to text_num, including -1.
		if(text_num == 0)
		{
			game.text_pointer = 0;
		}
		else
		{
			game.text_pointer = text_num;
		}
		ui.tool.BtnActionChange("tap");
		// text_numが-1でない場合のみテキスト表示
		if(text_num != -1)
		{
			ui.text.textbase.SetActive(true);
			StartCoroutine(TextRun(text_event, game.text_pointer, "scroll"));
		}
	}
	public void TextChange()
	{
		// 表示中のセリフを進める
		TextEvent text_event = shown_text;
		//スクロールが終了している場合は、次のセリフへ
		if(ui.text.text_completed)
		{
			game.text_pointer++;
			StartCoroutine(TextRun(text_event, game.text_pointer, "scroll"));
		}
		//スクロールが終了していない場合は、スクロールへ
		else if(!ui.text.text_completed)
		{
			StartCoroutine(TextRun(text_event, game.text_pointer, "skip"));
		}
		// Stores the dialogue and the line reached, so that UpscreenBack resumes the dialogue there.
		game.up_text[game.up_text.Count - 1].text_event = text_event;
		game.up_text[game.up_text.Count - 1].text_num = game.text_pointer;
	}
	public void TextClose()
	{
		ui.text.textbase.SetActive(false);
		game.text_pointer = 0;
		ui.tool.BtnActionChange("all");
		ui.chara.CharacterHide("all");
	}

	// アイテムイベント
	public void ItemGet(int item_num, string use = "on")
	{
		// item_num is an item id from item_setting; ItemEnable places it in the first empty box
		// and, with use "on", selects it straight away.
		AudioController.Play("itemget");
		item.ItemEnable(item_num, use);
	}
	public void ItemSelect(int item_num)
	{
		Debug.Log(item_num);
		// Here item_num is a box index: it goes to ChangeItemState and item_sprite, and box_state
		// turns it into the item id for the description.
		item.ChangeItemState(item_num);

		if(item.item_state.Contains("_up"))
		{
			string item_name = item.item_sprite[item_num].GetAtlasSprite().name;
			// An item close-up already showing is closed first, which empties the whole up_text
			// history, so the new close-up becomes its only entry.
			if(up_screen.now_up.Contains("item"))
			{
				UpscreenClose();
				UpscreenShow(item_name);
			}
			else 
			{
				UpscreenShow(item_name);
			}
			ui.text.textbase.SetActive(true);

			ui.text.text_labels.text = item.item_setting.data[item.box_state[item_num]].text;
			ui.tool.BtnActionChange("close");
		}
	}
	public void ItemUse(int item_num)
	{
		// Here item_num is an item id: ItemDisable empties the first box holding it and clears the
		// selection.
		item.ItemDisable(item_num);
	}
	public void SubItemShow()
	{
		ui.tool.SubItemChange(true);
	}
	public void SubItemClose()
	{
		ui.tool.SubItemChange(false);
	}
	public void SelectItemBox()
	{
		// SelectItemChange cycles the dummy slot's state, and a close-up opens only when that
		// lands on _up.
		item.SelectItemChange();
		// アイテムがアップ状態であれば、実体表示
		if(item.item_state.Contains("_up"))
		{
			string item_name = item.dummy.GetAtlasSprite().name;
			// An item close-up already on screen gives up its history entry to the new one.
			if(up_screen.now_up.Contains("item"))
			{
				game.up_text.RemoveAt(game.up_text.Count - 1);
				UpscreenShow(item_name);
			}
			else 
			{
				UpscreenShow(item_name);
			}
			ui.text.textbase.SetActive(true);

			// アイテムテキスト表示
			System.Text.RegularExpressions.Regex rep = new System.Text.RegularExpressions.Regex(@"[^0-9]");
			// Strips every non-digit to get the item id, e.g. "Item12_up" gives 12; with no digits
			// TryParse fails and item_num ends up 0.
			int item_num = -1;
			int.TryParse(rep.Replace(item.item_state, ""), out item_num);

			ui.text.text_labels.text = item.item_setting.data[item_num].text;
			ui.tool.BtnActionChange("close");
		}
	}
	
	// メニュー・広告協力依頼
	public void MenuShow()
	{
		// Hides all three banners, the UP one included, and shows the rectangle ad while the
		// blocker stops taps behind the menu.
		Singleton<AdManager>.Instance.BannerHide("上段バナー");
		Singleton<AdManager>.Instance.BannerHide("下段バナー");
		Singleton<AdManager>.Instance.BannerHide("下段バナーUP");
		Singleton<AdManager>.Instance.RectangleShow("レクタングル");
		screen.blocker.SetActive(true);
		ui.menu.MenuChange(true);
	}
	public void MenuClose()
	{
		Singleton<AdManager>.Instance.RectangleHide(string.Empty);
		Singleton<AdManager>.Instance.BannerShow("上段バナー");
		// Restores whichever lower banner matches up_screen.isUp, so closing the menu over a
		// close-up brings back the UP one.
		Singleton<AdManager>.Instance.BannerShow(up_screen.isUp ? "下段バナーUP" : "下段バナー");
		screen.blocker.SetActive(false);
		ui.menu.MenuChange(false);
	}
	public IEnumerator ShowJoint()
	{
		Singleton<AdManager>.Instance.BannerHide("上段バナー");
		Singleton<AdManager>.Instance.BannerHide("下段バナー");
		Singleton<AdManager>.Instance.RectangleShow("レクタングル");
		// 表示前にウェイト
		float wait_show = Random.Range(0.1f, 0.3f);
		yield return new WaitForSeconds(wait_show);
		ui.joint.obj.SetActive(true);
	}

	// ヒント選択
	public void HintSelectShow()
	{
		Singleton<AdManager>.Instance.BannerHide("上段バナー");
		Singleton<AdManager>.Instance.BannerHide("下段バナー");
		Singleton<AdManager>.Instance.BannerHide("下段バナーUP");
		screen.blocker.SetActive(true);
		ui.hint.obj.SetActive(true);
	}
	public void HintSelectClose()
	{
		Singleton<AdManager>.Instance.BannerShow("上段バナー");
		Singleton<AdManager>.Instance.BannerShow(up_screen.isUp ? "下段バナーUP" : "下段バナー");
		screen.blocker.SetActive(false);
		ui.hint.obj.SetActive(false);
	}

	// バックログ
	public void BackLogShow()
	{
		ui.log.BackLogActive(true);
	}
	public void BackLogClose()
	{
		ui.log.BackLogActive(false);
	}

	//フェードイベント
	public IEnumerator MainFadeIn(float time)
	{
		//メインカメラフェード
		yield return StartCoroutine(ui.fade.FadeIn(time));
	}
	public IEnumerator MainFadeOut(float time)
	{
		//メインカメラフェード
		screen.blocker.SetActive(true);
		// Yielding the started coroutine makes callers such as SceneMove wait for the whole fade;
		// the blocker set before it is left on.
		yield return StartCoroutine(ui.fade.FadeOut(time));
	}
	public void MainFadeReset()
	{
		//メインカメラリセット
		ui.fade.FadeReset();
	}
	public IEnumerator ToolFadeIn(float time)
	{
		//UIカメラフェード
		yield return StartCoroutine(ui.tool.ToolbarFade("fade_in", time));
	}
	public IEnumerator ToolFadeOut(float time)
	{
		//UIカメラフェード
		yield return StartCoroutine(ui.tool.ToolbarFade("fade_out", time));
	}
	public void ToolFadeReset()
	{
		//UIカメラリセット
		ui.tool.ToolbarFadeReset();
	}

	//クリアイベント
	public IEnumerator PreStageClear()
	{
		// The clear overlay and blocker come up at once, but btn_clear is enabled only after the
		// top toolbar's one-second reverse fade finishes. GameManager.TapBtnAction starts this
		// when clear_flg is 1.
		ImageFade top_fade = ui.tool.top.obj.GetComponent<ImageFade>();
		ui.clear.obj.SetActive(true);
		screen.blocker.SetActive(true);
		ui.clear.bases.GetComponent<TweenAlpha>().PlayForward();
		ui.tool.move.obj.SetActive(false);
		// ui_clearの表示
		yield return StartCoroutine(top_fade.FadeReverse(1f));
		// ボタンのアクティブ化
		ui.clear.btn_clear.SetActive(true);
	}
	public void StageClear()
	{
		Singleton<AdManager>.Instance.BannerHide("上段バナー");
		Singleton<AdManager>.Instance.BannerHide("下段バナー");
		Singleton<AdManager>.Instance.BannerHide("下段バナーUP");
		ImageFade bottom_fade = ui.tool.bottom.obj.GetComponent<ImageFade>();
		ui.clear.btn_clear.SetActive(false);
		// The three-second bottom fade and ShowJoint run as separate coroutines, and StageClear
		// returns without waiting for either.
		StartCoroutine(bottom_fade.FadeReverse(3f));
		// Jointの表示をコルーチン化
		StartCoroutine(ShowJoint());
	}
	public void ClearSave()
	{
		clear.StageSave();
		StartCoroutine(clear.ServerSend());
	}

	//シーンイベント
	public IEnumerator SceneMove(string scene_name)
	{
		//シーン移動時にフェードイン
		yield return StartCoroutine(MainFadeOut(2));
		//渡された名前に対応したシーンをロード
		if(scene_name.Contains("Stage"))
		{
			// Any name containing Stage is loaded as given. Other names go through the switch, and
			// a name matching no case loads nothing after the fade.
			SceneManager.LoadScene(scene_name);
		}
		else
		{
			switch(scene_name)
			{
			case "Title":
				SceneManager.LoadScene("Title");
				break;
			case "Select":
				SceneManager.LoadScene("Select");
				break;
			case "Next":
				// Next and Retry rebuild a two-digit name from stage_num. For example, at stage 9,
				// Next gives 10, so tens 1 and ones 0 make "Stage10", while Retry gives "Stage09".
				// Only the last two digits count, since each digit is taken mod 10.
				int next_stage = GameManager.stage_num + 1;
				int Num10 = (next_stage/10)%10;
				int Num01 = (next_stage/1)%10;
				SceneManager.LoadScene("Stage" + Num10 + "" + Num01);
				break;
			case "Retry":
				int retry_stage = GameManager.stage_num;
				int Num10retry = (retry_stage/10)%10;
				int Num01retry = (retry_stage/1)%10;
				SceneManager.LoadScene("Stage" + Num10retry + "" + Num01retry);
				break;
			case "Stage01":
				SceneManager.LoadScene("Stage01");
				break;
			case "Normal":
				SceneManager.LoadScene("NormalEnd");
				break;
			case "True":
				SceneManager.LoadScene("TrueEnd");
				break;
			case "HalfEnd":
				SceneManager.LoadScene("HalfEnd");
				break;
			default:
				break;
			}
		}
	}

	//ツールイベント(directでの使用が不可能だった為)
	public void TapBtnAction()
	{
		// Passes the text box's text_gimmic to the virtual GameManager.TapBtnAction; the base
		// version ignores it and steps clear_flg.
		game.TapBtnAction(ui.text.text_gimmic);
	}
	public void BackBtnAction()
	{
		game.BackBtnAction();
	}

	//スクリーンイベント
	public void ScreenActive(bool enable)
	{
		// Both blockers take the inverse of enable: true lets taps through, and false stops them.
		screen.blocker.SetActive(!enable);
		up_screen.blocker.SetActive(!enable);
	}

	// ステージ間の移動メソッド
	private void LocationMove(string move_direction)
	{
		// 現在のステージを取得
		int now_stage = screen.now_staget;

		// Screens sit in the order 2, 0, 1: left goes 1 to 0 to 2, and right goes 2 to 0 to 1.
		// Left on 2, right on 1, or any other index does nothing.
		if(move_direction == "left")
		{
			// ステージ00から左移動すると、ステージ02へ
			if(now_stage == 0)
			{
				LocationWarp("Screen_02");
			}
			// ステージ01から左移動すると、ステージ00へ
			else if(now_stage == 1)
			{
				LocationWarp("Screen_00");
			}
			else
			{
				// Do Nothing
			}
		}
		else if(move_direction == "right")
		{
			// ステージ00から右移動すると、ステージ01へ
			if(now_stage == 0)
			{
				LocationWarp("Screen_01");
			}
			// ステージ02から右移動すると、ステージ00へ
			else if(now_stage == 2)
			{
				LocationWarp("Screen_00");
			}
			else
			{
				// Do Nothing
			}
		}
	}
	private void SetLookData(TextEvent text_event = null, GameManager.UpscreenText up_text = null)
	{
		// Builds the entry from the close-up now showing and the current pointer. Passing up_text
		// only chooses overwriting the top entry over pushing a new one; its contents are not
		// read.
		GameManager.UpscreenText up_data = new GameManager.UpscreenText();
		up_data.up_name = up_screen.now_up;
		up_data.text_event = text_event;
		up_data.text_num = game.text_pointer;
		if(text_event == null)
		{
			// An entry with no dialogue stores -1, which TextShow later treats as drawing nothing.
			up_data.text_num = -1;
		}

		if(up_text == null)
		{
			game.up_text.Add(up_data);
		}
		else
		{
			game.up_text[game.up_text.Count - 1] = up_data;
		}
	}
	// テキスト関連の処理をコルーチン化
	private IEnumerator TextRun(TextEvent text_event, int text_num, string mode)
	{
		UILabel label = ui.text.text_labels;
		// parameters must hold entries at text_num and at text_num + 1, which is read below.
		SelectCharacter chara = text_event.parameters[text_num].character;
		SelectSituation situ = text_event.parameters[text_num].situation;
		
		// 立ち絵処理
		TextCharacter(chara, situ);
		
		// スキップ（スクロール）処理・ログ
		if(mode == "scroll")
		{
			// Only scroll mode writes to the log, so finishing a line mid-scroll does not log it
			// twice.
			StartCoroutine(ui.text.TextScrollShow(label, text_event, text_num));
			TextLog(text_event, text_num);
		}
		else if(mode == "skip")
		{
			ui.text.TextSkipShow(label, text_event, text_num);
		}
		// A System entry after this line switches the action button to close.
		if(text_event.parameters[text_num + 1].character == SelectCharacter.System)
		{
			ui.tool.BtnActionChange("close");
		}
		yield return null;
	}
	private void TextLog(TextEvent text_event, int text_num)
	{
		string text = text_event.parameters[text_num].text;
		SelectCharacter chara = text_event.parameters[text_num].character;
		string chara_name = string.Empty;
		// Only dialogues whose event_name is Log reach the back log. Each entry is the name with a
		// colon, a line break, the text and a blank line, with no name for System and Event lines.
		if(text_event.event_name == "Log")
		{
			if(chara != SelectCharacter.System
			&& chara != SelectCharacter.Event)
			{
				string name = ui.chara.CharacterName(chara);
				chara_name = name + ":";
			}
			ui.log.label_log.text = ui.log.label_log.text + chara_name + "\n" + text + "\n\n";
			log_limiter = false;
		}
	}
	private void TextCharacter(SelectCharacter select_chara, SelectSituation select_situ)
	{
		//キャラクターの名前を取得
		string chara_name = string.Empty;
		//キャラがsystemか裏文、もしくはキャラクターが誰かわかっていない場合
		if(select_chara == SelectCharacter.System)
		{
			// System hides all art and clears the name; Event clears the name but keeps the art
			// shown; Unknown hides the art and shows ??? instead of a name.
			ui.chara.CharacterHide("all");
			ui.tool.NameLabelChange(string.Empty);
		}
		else if(select_chara == SelectCharacter.Event)
		{
			ui.tool.NameLabelChange(string.Empty);
		}
		else if(select_chara == SelectCharacter.Unknown)
		{
			ui.chara.CharacterHide("all");
			ui.tool.NameLabelChange("???");
		}
		else
		{
			//キャラの名前を取得
			chara_name = ui.chara.CharacterName(select_chara);
			ui.tool.NameLabelChange(chara_name);
			//キャラを表示
			switch(select_situ)
			{
			// TextOnly and Single cases hide every character first, while Multi cases hide only
			// the target slot, so characters in other slots stay visible.
			case SelectSituation.TextOnly:
				ui.chara.CharacterHide("all");
				ui.chara.CharacterShow(select_chara, "TextOnly");
				break;
			case SelectSituation.Single_Left:
				ui.chara.CharacterHide("all");
				ui.chara.CharacterShow(select_chara, "Left");
				break;
			case SelectSituation.Single_Right:
				ui.chara.CharacterHide("all");
				ui.chara.CharacterShow(select_chara, "Right");
				break;
			case SelectSituation.Single_Center:
				ui.chara.CharacterHide("all");
				ui.chara.CharacterShow(select_chara, "Center");
				break;
			case SelectSituation.Multi_Left:
				ui.chara.CharacterHide("left");
				ui.chara.CharacterShow(select_chara, "Left");
				break;
			case SelectSituation.Multi_Right:
				ui.chara.CharacterHide("right");
				ui.chara.CharacterShow(select_chara, "Right");
				break;
			case SelectSituation.Multi_Center:
				ui.chara.CharacterHide("center");
				ui.chara.CharacterShow(select_chara, "Center");
				break;
			default:
				break;
			}
		}
	}

	//内部クラス
	public struct LookData
	{
		public string upscreen_name;
		public TextEvent text_event;
	}
}
