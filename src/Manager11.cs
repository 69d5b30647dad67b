/*
 * Holds a ball-placing puzzle and the stage manager that owns it. InputSt11 lets the player put
 * ball item 33 or 34 into a left and a right hollow, one ball per side. Once both sides are
 * filled, the pair is judged after 0.5 s. Only item 34 on the left with item 33 on the right sends
 * BallAfter to the manager; any other pair empties both hollows and gives both balls back.
 * Manager11 grants starting items and removes two screws with item 18 so the box plate can be
 * taken off. It also gives ball item 33, and BallAfter shows the filled hollow and plays the door
 * animation.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class InputSt11 : MonoBehaviour {
	public Manager11 mana;
	private bool leftflg;
	private bool rightflg;
	private bool leftok;
	private bool rightok;

	public List<GameObject> leftballs = new List<GameObject>();
	public List<GameObject> rightballs = new List<GameObject>();

	// ボールが入力された時の処理。
	public void OnLeft(){
		// Each side takes one ball until a wrong pair clears leftflg. Item33 is checked first, so
		// a player holding both balls places 33 here.
		if (!leftflg) {
			if (mana.item.item_state.Contains ("Item33")) {
				mana.events.ItemUse (33);
				leftballs [0].SetActive (true);
				leftflg = true;
						
			} else if (mana.item.item_state.Contains ("Item34")) {
				mana.events.ItemUse (34);
				leftballs [1].SetActive (true);
				leftflg = true;
				leftok = true;
			}
			// BallCheck runs even if nothing was placed, but acts only once both sides are filled.
			BallCheck ();
		}
	}
	public void OnRight(){
		if (!rightflg) {
			if (mana.item.item_state.Contains ("Item33")) {
				mana.events.ItemUse (33);
				rightballs [0].SetActive (true);
				rightflg = true;
				// On this side only item 33 counts as correct.
				rightok = true;
			} else if (mana.item.item_state.Contains ("Item34")) {
				mana.events.ItemUse (34);
				rightballs [1].SetActive (true);
				rightflg = true;
			}
			BallCheck ();
		}
	}
	private void BallCheck(){
		if (leftflg && rightflg) {
			if (leftok && rightok) {
				
				StartCoroutine (IOkAfter ());
			} else {
				StartCoroutine (INgAfter ());
			}
		}
	}
	// 正解した時
	private IEnumerator IOkAfter(){
		yield return new WaitForSeconds (0.5f);
		mana.SendMessage ("BallAfter");
	}
	// 間違えた時
	private IEnumerator INgAfter(){
		yield return new WaitForSeconds (0.5f);
		leftflg = false;
		rightflg = false;
		// Both lists are walked with the same index, so rightballs needs at least as many entries
		// as leftballs.
		for (int i = 0; i < leftballs.Count; i++) {
			leftballs [i].SetActive (false);
			rightballs [i].SetActive (false);
		}
		// Both balls go back to the inventory so the pair can be tried again.
		mana.events.ItemGet (33,"on");
		mana.events.ItemGet (34,"on");
	}
}
	public class Manager11 : GameManager {
		public List<TextEvent> serifs = new List<TextEvent>();
		public GameObject leftscrew;
		public GameObject rightscrew;
		public GameObject box_plate;
		public GameObject item_whiteball;
		public GameObject hollowbefore;
		public GameObject hollowafter;
		public Animator door;
		private int screwcnt;
		private bool screwok;

		protected override void Awake() {
				base.Awake ();
		}

		/// <summary>
		/// 初期処理
		/// </summary>
		protected override IEnumerator Start() {
				// Item 34 and four further items are granted before the base startup runs.
				events.ItemGet (34, "on");
				events.ItemGet ((int)ItemIndex.ドライバー,"on");
				events.ItemGet ((int)ItemIndex.杖,"on");
				events.ItemGet ((int)ItemIndex.祈りのロザリオ_丸,"on");
				events.ItemGet ((int)ItemIndex.ジグソーＡ,"on");
				yield return StartCoroutine (base.Start ());
				ui.tool.action.obj.SetActive(true);
				ui.tool.move.obj.SetActive(true);
				// Once startup has finished, text 4 opens in the Text_Up close-up.
				events.UpscreenShow ("Text_Up", serifs[1], 4);
				yield return new WaitForSeconds(0.01f);
				ui.ui_blocker.SetActive(false);
		}

		/// <summary>
		/// ステージ側の更新処理
		/// </summary>
		protected override void StageUpdate () {
		}

		/// <summary>
		/// タップ範囲が"Default"に接した時に受け取る。
		/// </summary>
		protected override void Gimmic (Transform obj3d = null, Transform obj2d = null) {
				base.Gimmic(obj3d, obj2d);
				string t3d = string.Empty;
				string t2d = string.Empty;

				if (obj3d != null) {
						t3d = obj3d.name;
				}
				if (obj2d != null) {
						t2d = obj2d.name;
				}
		}

		public override void LocationEvent (int screen_num){
				switch ((Screen_num)screen_num) {
				case Screen_num.Screen:
						break;
				case Screen_num.Left:
						break;
				case Screen_num.Right:
						break;
				default:
						break;
				}
		}

		public override void TapBtnAction (string text_gimmic = ""){
				base.TapBtnAction(text_gimmic);
		}

		public override void BackBtnAction (){
				base.BackBtnAction();
		}

		public void OnArt(){
				events.UpscreenShow ("Up_ArtHint", serifs[1], 14);
		}
		public void OnBox(){
				events.UpscreenShow ("UpBox",serifs[1],0);
		}


		public void OnLeftScrew(){
				// Each screw needs Item18 and _u in the item list. The second screw removed, in
				// either order, sets screwok and shows text 10.
				if (item.item_state.Contains ("Item18") && item.item_state.Contains("_u")) {
				screwcnt++;
						leftscrew.SetActive (false);
						if (screwcnt >= 2) {
								screwok = true;
								events.TextShow (serifs [1], 10);
						}
				}
		}
		public void OnRightScrew(){
				if (item.item_state.Contains ("Item18") && item.item_state.Contains("_u")) {
				screwcnt++;
						rightscrew.SetActive (false);
						if (screwcnt >= 2) {
								screwok = true;
								events.TextShow (serifs [1], 10);
						}
				}
		}
		public void OnUpBox(){
				// The plate comes off only after both screws are out.
				if (screwok) {
						box_plate.SetActive (false);
				}
		}
		public void OnItemWhiteBall(){
				events.ItemGet (33,"on");
				item_whiteball.SetActive (false);
				events.UpscreenClose ();
				events.UpscreenShow ("item_11_ball_01", serifs[1], 12);
		}
		public void OnHollow(){
				events.UpscreenShow ("Up_Hollow",serifs[1],2);
		}
		public void BallAfter(){
				// Swaps the hollow to its filled art, closes the close-up, shows the door and
				// hides the tools while its move animation plays.
				hollowbefore.SetActive (false);
				hollowafter.SetActive(true);
				events.UpscreenClose ();
				door.gameObject.SetActive(true);
				ui.tool.top.obj.SetActive (false);
				ui.tool.move.obj.SetActive (false);
				door.Play("move");
				AudioController.Play ("door");
		}
		public void DoorAnimaEnd(){
				StartCoroutine (events.PreStageClear());
		}

}
