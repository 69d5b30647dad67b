/*
 * Tracks the toolbar's item boxes: each box's sprite, selection frame and the item id it holds in
 * box_state, which is -1 when empty. item_state is a string such as Item5_use or Item5_up that
 * names the selected item id and whether it is only selected or opened; EventManager parses its
 * digits and checks its suffix. ChangeItemState moves a box through these states, while
 * SelectItemChange cycles the same string for the dummy slot that mirrors the selected item.
 * InitItem must run before the other methods, since it builds the lists from item_box.
 */
using UnityEngine;
using System.Collections.Generic;

public class ItemManager : MonoBehaviour
{
	public ItemSetting item_setting;
	public List<GameObject> item_box = new List<GameObject>();
	public string item_state;

	public UISprite dummy;
	public GameObject dummyselect;

	//プロパティ
	//
	public List<UISprite> item_sprite	{ get; set; }
	private List<GameObject> item_select	{ get; set; }
	public List<int> box_state			{ get; set; }
	private int pre_box_num = -1;

	//初期化
	public void InitItem()
	{
		//各リストの初期化
		item_sprite = new List<UISprite>();
		item_select = new List<GameObject>();
		box_state = new List<int>();

		// The dummy slot starts on the anchor sprite, which ItemDisable also sets it back to.
		dummy.spriteName = "anchor";
		
		for(int i = 0; i < item_box.Count; i++)
		{
			//Spriteとcolliderのセット
			UISprite item = item_box[i].transform.Find("Item").GetComponent<UISprite>();
			GameObject select = item_box[i].transform.Find("ItemSelect").gameObject;
			//リストに格納
			item_sprite.Add(item);
			item_select.Add(select);
			box_state.Add(-1);

			//クリエイト前はスプライト、コライダーを無効に
			item_sprite[i].enabled = false;
			item_box[i].GetComponent<Collider2D>().enabled = false;
		}
	}

	//使用可能なアイテムを有効化
	public void ItemEnable(int item_num, string use = "on")
	{
		//スプライト判定リストをfor
		for(int i = 0; i < item_sprite.Count; i++)
		{
			//スプライトが無効(未使用）であれば
			if(item_sprite[i].enabled == false)
			{
				//ターゲットのスプライトを更新
				string tar_spr = item_setting.data[item_num].sprite_name;
				//ターゲットのボックス状態を更新
				box_state[i] = item_num;

				//各データを参照し、effect_boxを更新
				item_sprite[i].spriteName = tar_spr;
				//判定を有効に
				item_sprite[i].enabled = true;
				item_box[i].GetComponent<Collider2D>().enabled = true;

				//更新が終わったら、この関数を抜ける
				dummy.SetActive(true);

				// use "on" selects the new box right away as _use, which also copies its sprite to
				// the dummy slot.
				if(use == "on")
				{
					ChangeItemState(i, "use");
				}
				return;
			}
		}
		//有効なアイテムがなかったらログを出力
		Debug.Log("その番号のアイテムはデータに存在しません");
	}

	//データに設定されていないアイテムを無効化
	public void ItemDisable(int item_num)
	{
		//ステートリストをfor
		for(int i = 0; i < box_state.Count; i++)
		{
			//ターゲットが使用されているリストを参照していれば
			if(box_state[i] == item_num)
			{
				//アップステートを解除
				ChangeItemState(i, "none");
				//リストの状態を未使用に
				box_state[i] = -1;
				
				//判定を無効にして
				item_sprite[i].enabled = false;
				item_box[i].GetComponent<Collider2D>().enabled = false;
				
				dummy.spriteName = "anchor";
				dummyselect.SetActive(false);
				//処理を終了
				return;
			}
		}
		Debug.Log("その番号のアイテムはボックスに存在しません");
	}

	//アイテムの現在の状態を変更する
	// ChangeItemStateで行う処理は
	// (儚|一覧表参照)
	// (一部のみ省略可)
	//1 ステートの更新
	//2 効果範囲の更新(ステート変更後に実行)
	//3 ウィンドウの更新
	public void ChangeItemState(int box_num, string state = "")
	{
		// box_num must hold an item, since an empty box's -1 would be used as a data index.
		string tar_spr = item_setting.data[box_state[box_num]].sprite_name;
		//予め全ての効果範囲オブジェクトを無効にしておく
		for(int i = 0; i < item_select.Count; i++)
		{
			// Every frame is hidden first, so at most one box shows a frame after any call.
			item_select[i].SetActive(false);
		}

		//非選択
		if(state == "none")
		{
			item_state = string.Empty;
			pre_box_num = -1;
		}

		//すでに使用されている
		else if(state == "use")
		{
			item_state = "Item" + box_state[box_num] + "_use";
			item_select[box_num].SetActive(true);
			pre_box_num = box_num;
			dummy.spriteName = tar_spr;
			dummyselect.SetActive(true);
		}
		
		// 開いた状態
		else if(state == "up")
		{
			item_state = "Item" + box_state[box_num] + "_up";
			item_select[box_num].SetActive(true);
			pre_box_num = box_num;
			dummyselect.SetActive(false);
		}
		
		//以下は入力時の挙動
		//前の選択と違うアイテムを選んでいれば
		else if(pre_box_num != box_num)
		{
			// With no state the call is a tap. Example for box 2 holding id 5: a first tap gives
			// Item5_use, a second gives Item5_up, and a third clears the selection.
			item_state = "Item" + box_state[box_num] + "_use";
			item_select[box_num].SetActive(true);
			pre_box_num = box_num;
			dummy.spriteName = tar_spr;
			dummyselect.SetActive(true);
		}
		//選択中かつイベントが開かれている or 全てのイベントが閉じられていれば
		else if(pre_box_num == box_num
		     && item_state == "Item" + box_state[box_num] + "_up")
		{
			item_state = string.Empty;
			pre_box_num = -1;
			dummyselect.SetActive(false);
		}

		//選択中かつアイテム効果範囲が開かれていれば
		else if(pre_box_num == box_num)
		{
			item_state = "Item" + box_state[box_num] + "_up";
			item_select[box_num].SetActive(true);
			pre_box_num = box_num;
		}
	}

	//各ステージに存在する全てのアイテムを更改
	public void ItemAllReset()
	{
		// Empties every box but leaves the dummy slot's sprite and frame as they are.
		item_state = string.Empty;
		pre_box_num = -1;

		//予め全ての効果範囲オブジェクトを無効にしておく
		for(int i = 0; i < item_select.Count; i++)
		{
			item_select[i].SetActive(false);
		}
		
		for(int i = 0; i < box_state.Count; i++)
		{
			box_state[i] = -1;
			
			item_sprite[i].enabled = false;
			item_box[i].GetComponent<Collider2D>().enabled = false;
		}

	}

	// 選択アイテムの切り替え
	public void SelectItemChange()
	{
		//非選択状態によって処理を変更
		if(!dummyselect.activeSelf)
		{
			//_useを付加
			item_state = item_state + "_use";
			// This branch and the two below form a cycle on item_state, e.g. Item5_use with the
			// frame on, then Item5_up, then Item5 with the frame off, then Item5_use again.
			dummyselect.SetActive(true);
			//使用効果範囲オブジェクトを有効に
			System.Text.RegularExpressions.Regex rep = new System.Text.RegularExpressions.Regex(@"[^0-9]");
			int item_num = -100;
			// For example "Item5_use" -> 5. Only the first box holding that id is highlighted; with no
			// item selected there is no digit and none is.
			if(!int.TryParse(rep.Replace(item_state, ""), out item_num)) item_num = -100;
			for(int i = 0; i < box_state.Count; i++)
			{
				if(box_state[i] == item_num)
				{
					item_select[i].SetActive(true);
					break;
				}
			}
		}
		else if(item_state.Contains("_up"))
		{
			//_upを削除
			item_state = item_state.Replace("_up", string.Empty);
			dummyselect.SetActive(false);
			//使用効果範囲オブジェクトを無効に
			for(int i = 0; i < item_select.Count; i++)
			{
				item_select[i].SetActive(false);
			}
		}
		else if(item_state.Contains("_use"))
		{
			//_useを_upに変更
			item_state = item_state.Replace("_use", "_up");
		}
	}
}
