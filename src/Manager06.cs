/*
 * Runs a stage with a pinball launcher, a drawer that holds a flag item, and an armor input that
 * opens the exit door. While the pinball button is held, StageUpdate adds up time in pushtime.
 * Releasing after at least one second plays the launch animation, whose event grants item 16. A
 * shorter hold plays the miss animation and re-enables the button later. Using item 16 on the
 * drawer close-up places the ball and opens the drawer; after that the drawer toggles, and the
 * flag's collider follows its state. ArmorInputAfter plays the door animation, whose end starts
 * the stage clear.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Manager06 : GameManager {

	public GameObject pinballbtn;
	public GameObject setpinball;
	public GameObject up_drawerball;
	public GameObject up_drawer;
	public GameObject up_itemflag;
	public Animator door;
	public Animator pinball;
	public Animator lever;
	public ArmorInput armor;

	/// <summary>
	/// True between OnPinballBtn and ReleasePinballBtn; while it is set, StageUpdate adds each
	/// frame's delta time to pushtime.
	/// </summary>
	bool pinballpush;
	bool balldrawerflg;
	bool drawerflg;
	/// <summary>
	/// Seconds the button has been held. It is reset to zero only in the miss branch.
	/// </summary>
	float pushtime;

	[Header("Serifs")]
	public List<TextEvent> serifs = new List<TextEvent>();

	protected override void Awake() {
		base.Awake ();
	}

	protected override IEnumerator Start () {
		yield return StartCoroutine (base.Start ());

		ui.tool.action.obj.SetActive(true);
		ui.tool.move.obj.SetActive(true);
		yield return new WaitForSeconds (0.01f);
		ui.ui_blocker.SetActive (false);
	}

	protected override void StageUpdate() {
		if (pinballpush == true) {
			// Example: at 60 frames per second, 60 held frames add about 1.0, enough for the
			// launch branch.
			pushtime += Time.deltaTime;
		}
	}

	protected override void Gimmic(Transform obj3d = null, Transform obj2d = null) {
		base.Gimmic (obj3d, obj2d);

		string Gimmic3d = string.Empty;
		string Gimmic2d = string.Empty;
		if (obj3d != null) {
			Gimmic3d = obj3d.name;
		}
		if (obj2d != null) {
			Gimmic2d = obj2d.name;
		}
	}

	public override void LocationEvent(int screen_num) {

		switch (screen_num) {
		case 0: // 鎧の入力状態初期化
			armor.InputInit ();
			break;
		}

	}

	public override void TapBtnAction(string text_gimmic = "") {
		base.TapBtnAction (text_gimmic);
	}

	public override void BackBtnAction() {
		base.BackBtnAction ();

	}

	public void OnPinball() {
		events.UpscreenShow ("Up_Pinball", serifs [1], 2);
	}

	public void OnPinballBtn() {
		pinballpush = true;
	}

	public void ReleasePinballBtn() {
		pinballpush = false;
		ui.tool.action.obj.SetActive (false);
		// A 1.2 s hold launches; a 0.7 s hold misses and clears pushtime, so the next try starts
		// from zero.
		if (pushtime >= 1.0f) {
			pinball.Play ("move");
			lever.Play ("move");
			// The collider is disabled in both branches, so the button can't be pressed again
			// while an animation plays.
			pinballbtn.GetComponent<Collider> ().enabled = false;
		} else {
			pinball.Play ("miss");
			lever.Play ("miss");
			pushtime = 0.0f;
			pinballbtn.GetComponent<Collider> ().enabled = false;
			StartCoroutine (IMissAfter());
		}
	}

	IEnumerator IMissAfter() {
		yield return new WaitForSeconds (1.0f);
		pinballbtn.GetComponent<Collider> ().enabled = true;
		ui.tool.action.obj.SetActive (true);
	}

	// PushBtnAnimationのAnimationEventで呼ばれる
	public void PinballMoveFinished() {
		// Hides the launcher before the ball item is granted and shown in its own close-up.
		pinball.gameObject.SetActive(false);
		events.ItemGet (16, "on");
		events.UpscreenClose ();
		events.UpscreenShow ("item_6_pinball_ball", serifs[0], 4);
		ui.tool.action.obj.SetActive(true);
	}

	public void PinballMissFinished() {
		pinballbtn.GetComponent<Collider> ().enabled = true;
		ui.tool.action.obj.SetActive(true);
	}

	public void OnDrawer() {
		events.UpscreenShow ("Up_Drawer", serifs [1], 5);
	}

	public void OnUpDrawerBall() {
		// Both substrings must appear in item_state; otherwise the tap does nothing.
		if (item.item_state.Contains   ("Item16") && item.item_state.Contains("_u")) {
			ui.tool.action.obj.SetActive(false);
			events.ItemUse (16);
			up_drawerball.SetActive (true);
			// balldrawerflg gates OnUpDrawer, so the drawer can't be toggled until the ball has
			// been placed.
			balldrawerflg = true;
			StartCoroutine (IBallAfter());
		}
	}

	IEnumerator IBallAfter() {
		yield return new WaitForSeconds (0.2f);
		up_drawerball.GetComponent<TweenPosition>().PlayForward();
		yield return new WaitForSeconds (0.8f);
		// The drawer ends up open, and IFlagCol reads this flag to enable the flag's collider.
		drawerflg = true;
		up_drawer.SetActive (true);
		ui.tool.action.obj.SetActive(true);
		StartCoroutine (IFlagCol());
	}

	public void OnUpDrawer() {
		// Each tap flips drawerflg and the drawer object together, then IFlagCol syncs the flag
		// collider to the new state.
		if (balldrawerflg == true) {
			if (drawerflg == true) {
				drawerflg = false;
				up_drawer.SetActive (false);
				StartCoroutine (IFlagCol());
			} else {
				drawerflg = true;
				up_drawer.SetActive (true);
				StartCoroutine (IFlagCol());
			}
		}
	}

	IEnumerator IFlagCol() {
		// drawerflg is read after the wait, so after rapid taps the collider matches the last
		// state.
		yield return new WaitForSeconds (0.1f);
		if (drawerflg == true) {
			up_itemflag.GetComponent<Collider> ().enabled = true;
		} else {
			up_itemflag.GetComponent<Collider> ().enabled = false;
		}
	}

	public void OnItemFlag() {
		events.ItemGet ((int)ItemIndex.デカい旗, "on");
		// Hiding the flag object stops it from being picked up a second time.
		up_itemflag.SetActive (false);
		events.UpscreenClose ();
		events.UpscreenShow ("item_6_flag", serifs [0], 2);
	}

	public void ArmorInputAfter() {
		// Hides the top and move tools so the player can't leave while the door animation plays.
		ui.tool.top.obj.SetActive (false);
		ui.tool.move.obj.SetActive (false);
		door.Play ("move");
		AudioController.Play ("door");
	}

	public void OnShield() {
		events.UpscreenShow ("Text_Up", serifs [1], 9);
	}

	public void OnShelf() {
		events.UpscreenShow ("Text_Up", serifs [1], 7);
	}

	// Door02AnimationのAnimationEventで呼ばれる
	public void DoorAnimaEnd() {
		StartCoroutine(events.PreStageClear());
	}
}
