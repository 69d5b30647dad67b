/*
 * Runs a stage whose exit key is obtained with a chain, a wall handle and a magnet. Picking up
 * item 30 and fitting it to the wall shows the handle. Each handle tap then moves chaincnt through
 * a cycle that lowers or raises the chain with tweens. While the chain moves, the handle collider,
 * chaincol and the move tool are off until ChainUp restores them. Moving the carpet unlocks the
 * second turn. The magnet, item 32, can be hung only on a lowered chain. ChainUp then shows or
 * grants the key. Using the key item on the door plays its animation, and DoorAnimaEnd starts the
 * stage clear.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class Manager10 : GameManager {
		public List<TextEvent> serifs = new List<TextEvent>();
		/// <summary>
		/// True while the chain is lowered or being lowered; OnChain and ChainUp read it.
		/// </summary>
		private	bool chaindown;
		/// <summary>
		/// Set once the carpet is moved; the handle's second turn waits for it.
		/// </summary>
		private	bool carpetdouge;
		private bool magnetset;
		private bool keyget;
		/// <summary>
		/// Handle cycle step: 0 before the first turn, 1 after it, then alternating between 2
		/// (raised) and 3 (lowered).
		/// </summary>
		private int chaincnt;

		public GameObject itemhandle;
		public GameObject carpet_before;
		public GameObject wall_handle;
		public GameObject chain;
		public GameObject chainmagnet;
		public GameObject up_itemmagnet;
		public GameObject itemkey;
		public GameObject chaincol;
		public Animator door;

		protected override void Awake() {
				base.Awake ();
		}

		/// <summary>
		/// 初期処理
		/// </summary>
		protected override IEnumerator Start() {
				yield return StartCoroutine (base.Start ());
				ui.tool.action.obj.SetActive(true);
				ui.tool.move.obj.SetActive(true);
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
				events.UpscreenShow ("Up_ArtHint",serifs[1],6);
		}

		public void OnItemHandle(){
				// Item 30 is added, the pickup hidden, and the close-up replaced by the item's own
				// view with text 2 of serifs[0].
				events.ItemGet (30, "on");
				itemhandle.SetActive (false);
				events.UpscreenClose ();
				events.UpscreenShow ("item_10_handle", serifs[0], 2);
		}
		public void OnBox(){
				events.UpscreenShow("UpBox",serifs[1],0);
		}

		public void OnItemMagnet(){
				events.ItemGet (32,"on");
				up_itemmagnet.SetActive (false);
				events.UpscreenClose ();
				events.UpscreenShow ("item_10_magnet", serifs[0], 4);
		}
		public void OnCarpet(){
				carpet_before.SetActive (false);
				carpetdouge = true;
		}
		public void OnWall(){
				// Fitting needs the item list to contain both Item30 and _u. The handle's collider
				// is only switched on 0.2 s later by IWallHandleCol.
				if (item.item_state.Contains ("Item30") && item.item_state.Contains("_u")) {
						events.ItemUse (30);
						wall_handle.SetActive (true);
						StartCoroutine (IWallHandleCol ());
				}
		}
		private IEnumerator IWallHandleCol(){
				yield return new WaitForSeconds (0.2f);
				wall_handle.GetComponent<Collider> ().enabled = true;
		}

		public void OnWallHandle(){
			var wallhandletween = wall_handle.GetComponent<TweenRotation> ();
			var chaintween = chain.GetComponent<TweenPosition> ();
			var chainpos = chain.transform.localPosition;
			// chaincol is hidden for a turn that runs, and ChainUp shows it again. The second turn
			// runs only once the carpet is moved.
			if (chaincnt != 1 || carpetdouge) {
				chaincol.SetActive (false);
			}

				
			switch (chaincnt) {
			case 0:
				ui.tool.move.obj.SetActive (false);
				AudioController.Play ("chain");
				wall_handle.GetComponent<TweenRotation> ().PlayForward ();
				chain.GetComponent<TweenPosition> ().PlayForward ();
				chaincnt++;
				chaindown = true;
				wall_handle.GetComponent<Collider> ().enabled = false;
				StartCoroutine (ChainUp ());
				break;
			case 1:
				if (carpetdouge) {
					ui.tool.move.obj.SetActive (false);
					AudioController.Play ("chain");
					// The second turn rebuilds both tweens. The handle spins to 360 degrees, and
					// the chain moves over 1 s from its current local position to y = 1, keeping x
					// and z.
					wallhandletween.duration = 1.0f;
					wallhandletween.to = new Vector3 (0, 0, 360);
					wallhandletween.ResetToBeginning ();
					wallhandletween.PlayForward ();
					chaintween.duration = 1.0f;
					chaintween.from = chainpos;
					chaintween.to = new Vector3 (chainpos.x, 1.0f, chainpos.z);
					chaintween.ResetToBeginning ();
					chaintween.PlayForward ();
					chaincnt++;
					chaindown = false;
					wall_handle.GetComponent<Collider> ().enabled = false;
					StartCoroutine (ChainUp ());
				}
				break;
			case 2:
				ui.tool.move.obj.SetActive (false);
				AudioController.Play ("chain");
				// Cases 2 and 3 play those rebuilt tweens backwards and forwards, lowering and
				// raising the chain between the same two points.
				wallhandletween.PlayReverse ();
				chaintween.PlayReverse ();
				chaincnt++;
				chaindown = true;
				wall_handle.GetComponent<Collider> ().enabled = false;
				StartCoroutine (ChainUp ());
				break;
			case 3:
				ui.tool.move.obj.SetActive (false);
				AudioController.Play ("chain");
				wallhandletween.PlayForward ();
				chaintween.PlayForward ();
				// Going back to 2 instead of counting up keeps every later tap alternating between
				// cases 2 and 3.
				chaincnt = 2;
				chaindown = false;
				wall_handle.GetComponent<Collider> ().enabled = false;
				StartCoroutine (ChainUp ());
				break;
			}
		}


		public void OnChain(){
				// The magnet can be hung only while the chain is lowered and the item list
				// contains both Item32 and _u.
				if (chaindown && item.item_state.Contains ("Item32") && item.item_state.Contains("_u")) {
						events.ItemUse (32);
						chainmagnet.SetActive (true);
						magnetset = true;
				}
		}

		private IEnumerator ChainUp(){
				// After the first turn (chaincnt 1) the controls come back after 2 s and no key
				// logic runs. Later turns wait 1 s and then resolve the key.
				if (chaincnt > 1) {
						yield return new WaitForSeconds (1.0f);
						wall_handle.GetComponent<Collider> ().enabled = true;
						chaincol.SetActive (true);
						ui.tool.move.obj.SetActive (true);
						AudioController.Stop ("chain");
						// With the magnet set, raising the chain shows the key on it, and lowering
						// it again grants the key. Once keyget is true, neither happens again.
						if (magnetset && chaindown && !keyget) {
								events.ItemGet ((int)ITEM_NAME.KEY,"on");
								keyget = true;
								itemkey.SetActive (false);		
								events.UpscreenClose ();
								events.UpscreenShow ("item_10_key", serifs[0], 0);
						} else if (magnetset && !chaindown && !keyget) {
								itemkey.SetActive (true);
						}
				} else {
						yield return new WaitForSeconds (2.0f);
						wall_handle.GetComponent<Collider> ().enabled = true;
						chaincol.SetActive (true);
						ui.tool.move.obj.SetActive (true);
						AudioController.Stop ("chain");
				}
				
		}
		public void OnClearDoor(){
				// Needs Item31 and _u in the item list. The tools are hidden during the move
				// animation, and the door sound follows the key sound by 0.2 s.
				if (item.item_state.Contains ("Item31") && item.item_state.Contains("_u")) {
						events.ItemUse ((int)ITEM_NAME.KEY);
						ui.tool.top.obj.SetActive (false);
						ui.tool.move.obj.SetActive (false);
						AudioController.Play ("key");
						door.Play ("move");
						StartCoroutine (IDoorSound ());
				}
		}
		private IEnumerator IDoorSound(){
				yield return new WaitForSeconds (0.2f);
				AudioController.Play ("door");
		}
		public void DoorAnimaEnd(){
				// Starts the stage-clear coroutine from events.
				StartCoroutine (events.PreStageClear());
		}

}
