/*
 * Runs a stage where two balls roll between a left and a right view and a door opens after a code
 * entry. LocationEvent chooses which side's AccelerationSt09 scripts are active. Collision00/01
 * move a ball from the left view to the right view. ColCenter00/01 pin a right-side ball, and the
 * second pin crossfades the wall art and swaps the close-up art. InputAfter closes the close-up
 * and slides the door open. One second later the door becomes tappable and dooropen is set, which
 * OnArtDoorBack checks. OnDoorBack starts the stage clear.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Manager09 : GameManager {
		public GameObject artbefore;
		public GameObject artafter;
		public List<AccelerationSt09> accsleft = new List<AccelerationSt09>();
		public List<AccelerationSt09> accsright = new List<AccelerationSt09>();
		public GameObject leftball00;
		public GameObject leftshadow00;
		public GameObject leftball01;
		public GameObject leftshadow01;
		public GameObject doorbackafter;
		public GameObject rightball00;
		public GameObject rightshadow00;
		public GameObject rightball01;
		public GameObject rightshadow01;
		public GameObject up_artbefore;
		public GameObject up_artafter;
		public InputSt09 input09;
		public TweenPosition door;
		public List<TextEvent> serifs = new List<TextEvent>();

		/// <summary>
		/// Set by the second ColCenter call and never cleared; OnArt reads it to pick its text.
		/// </summary>
		private bool artchange;
		private bool dooropen;
		/// <summary>
		/// Counts pinned balls; the art swap runs only when it equals exactly 2.
		/// </summary>
		private int switchcnt;

		/// <summary>
		/// Awake this instance.
		/// </summary>
		protected override void Awake() {
				base.Awake ();
		}

		/// <summary>
		/// 初期処理
		/// </summary>
		protected override IEnumerator Start() {
				// The base startup coroutine must finish before ui is touched. The right move
				// button is hidden, as LocationEvent also does for Screen.
				yield return StartCoroutine (base.Start ());
				ui.tool.action.obj.SetActive(true);
				ui.tool.move.obj.SetActive(true);
				ui.tool.move.btn_right.SetActive(false);
				yield return new WaitForSeconds(0.01f);
				// The blocker is lifted only after the 0.01 s wait, so taps stay blocked until
				// setup is done.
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
				base.Gimmic (obj3d, obj2d);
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
						ui.tool.move.btn_right.SetActive (false);
						// Only the viewed side tilts: on Screen the right balls roll, on Right the
						// left ones. accsright is indexed by accsleft.Count, so it must be at
						// least as long. A ball pinned in ColCenter00/01 has no Rigidbody left and stays
						// still.
						for (int j = 0; j < accsleft.Count; j++) {
								accsleft [j].enabled = false;
								accsright [j].enabled = accsright [j].ball.GetComponent<Rigidbody> () != null;
						}
						break;
				case Screen_num.Right:
						for (int j = 0; j < accsleft.Count; j++) {
								accsleft [j].enabled = true;
								accsright [j].enabled = false;
						}
						break;
				default:
						break;
				}
		}

		public override void TapBtnAction (string text_gimmic = ""){
				base.TapBtnAction (text_gimmic);
		}

		public override void BackBtnAction (){
				base.BackBtnAction ();
		}

		public void OnChainArt(){
				// Shows text 4 of serifs[1] over the Text_Up close-up.
				events.UpscreenShow ("Text_Up",serifs[1],4);
		}

		public void OnArt(){
				events.UpscreenShow ("Up_Art",null,0);
				// Text 0 before the art swap with the second pinned ball, text 2 after.
				if (!artchange) {
						events.TextShow (serifs [1], 0);
				} else {
						events.TextShow (serifs [1], 2);
				}
		}

		public void OnInput(){
				events.UpscreenShow ("Up_Input",serifs[1],6);
		}

		/// <summary>
		/// Hides left ball 0 and its shadow and shows the right-hand copy, so the ball seems to
		/// pass from one view to the other.
		/// </summary>
		public void Collision00(){
				leftball00.SetActive (false);
				leftshadow00.SetActive (false);
				rightball00.SetActive (true);
				rightshadow00.SetActive (true);
		}
		public void Collision01(){
				leftball01.SetActive (false);
				leftshadow01.SetActive (false);
				rightball01.SetActive (true);
				rightshadow01.SetActive (true);
		}
		public void ColCenter00(){
				// Without its Rigidbody the ball no longer moves under physics, and LocationEvent
				// keeps this ball's script off from then on.
				Destroy (rightball00.GetComponent<Rigidbody> ());
				// The script is also turned off at once, since it may be enabled while the Screen
				// view is showing.
				accsright[0].enabled = false;
				switchcnt++;
				if (switchcnt == 2) {
						artbefore.GetComponent<TweenAlpha> ().PlayForward ();
						artafter.SetActive (true);
						artafter.GetComponent<TweenAlpha> ().PlayForward ();
						up_artbefore.SetActive (false);
						up_artafter.SetActive (true);
						artchange = true;
				}
		}
		public void ColCenter01(){
				Destroy (rightball01.GetComponent<Rigidbody> ());
				accsright[1].enabled = false;
				switchcnt++;
				// With two balls pinned, in either order, the art crossfades and the close-up art is
				// swapped, so OnArt then shows text 2.
				if (switchcnt == 2) {
						artbefore.GetComponent<TweenAlpha> ().PlayForward ();
						artafter.SetActive (true);
						artafter.GetComponent<TweenAlpha> ().PlayForward ();
						up_artbefore.SetActive (false);
						up_artafter.SetActive (true);
						artchange = true;
				}
		}
		private void ArtChange(){

		}

		public void InputAfter(){
				StartCoroutine (IInputFinished ());
		}
		private IEnumerator IInputFinished(){
				// After 0.5 s the close-up closes and the top and move tools are hidden while the
				// door tween plays.
				yield return new WaitForSeconds (0.5f);
				events.UpscreenClose ();
				ui.tool.top.obj.SetActive (false);
				ui.tool.move.obj.SetActive (false);
				door.PlayForward ();
				StartCoroutine (IDoorEnd ());
		}
		private IEnumerator IDoorEnd(){
				// The door's collider is enabled only after this 1 s wait. dooropen, doorbackafter
				// and the tools come back at the same point.
				yield return new WaitForSeconds (1.0f);
				door.GetComponent<Collider> ().enabled = true;
				dooropen = true;
				doorbackafter.SetActive (true);
				ui.tool.top.obj.SetActive (true);
				ui.tool.move.obj.SetActive (true);
		}
		public void OnDoorBack(){
				// Starts the stage-clear coroutine from events.
				StartCoroutine (events.PreStageClear ());
		}
		public void OnArtDoorBack(){
				// Tapping does nothing until IDoorEnd has set dooropen.
				if (dooropen) {
						events.UpscreenShow ("Text_Up", serifs [1], 8);
				}
		}
}
