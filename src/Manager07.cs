/*
 * Runs a stage with a rod pickup, a light switch, a tenkey input that lights the fireplace, and
 * two fire spots that open the door. Using item 19 in the lit fireplace swaps it for item 20.
 * Placing item 20 on both the left and right spots uses it and starts the door animation, whose
 * event starts the stage clear. StageUpdate starts the fire music once per visit to the
 * item_7_rod_02 close-up, and BackBtnAction clears that flag and stops the fire sound.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Manager07 : GameManager {
	public GameObject rod;
	public GameObject up_switch;
	public GameObject up_snowlight;

	public GameObject up_fireplacefire;
	public GameObject leftfire;
	public GameObject rightfire;
	public Animator door;

	/// <summary>
	/// switchon holds the switch position; lefton and righton stop a fire spot from being counted
	/// twice.
	/// </summary>
	bool switchon;
	bool lefton;
	bool righton;
	bool fireon;
	/// <summary>
	/// Keeps StageUpdate from restarting the music every frame while item_7_rod_02 is shown.
	/// </summary>
	bool issound;
	/// <summary>
	/// Number of fire spots lit; reaching 2 uses item 20 and opens the door.
	/// </summary>
	int woodcnt;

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
		if (up_screen.now_up == "item_7_rod_02" && issound == false) {
			issound = true;
			AudioController.PlayMusic ("fire");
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
		case 0:
			break;
		}

	}

	public override void TapBtnAction(string text_gimmic = "") {
		base.TapBtnAction (text_gimmic);
	}

	public override void BackBtnAction() {
		base.BackBtnAction ();
		issound = false;
		AudioController.Stop ("fire");
	}

	public void OnItemRod() {
		events.ItemGet (19, "on");
		rod.SetActive (false);
		events.UpscreenShow ("item_7_rod_01", serifs [0], 0);
	}

	public void OnDesk() {
		events.UpscreenShow ("UpDesk", serifs [1], 4);
	}

	public void OnSwitch() {
		// The state is flipped first, so the tween direction comes from the new value.
		switchon = !switchon;
		ui.tool.action.obj.SetActive (false);
		if (switchon == true) {
			// The collider stays off while the tween runs, so taps can't restart it midway;
			// IBtnCol re-enables it after 0.6 s.
			up_switch.GetComponent<Collider> ().enabled = false;
			up_switch.GetComponent<TweenPosition> ().PlayForward ();
		} else {
			up_switch.GetComponent<Collider> ().enabled = false;
			up_switch.GetComponent<TweenPosition> ().PlayReverse ();
		}
		StartCoroutine (IBtnCol ());
	}

	IEnumerator IBtnCol() {
		yield return new WaitForSeconds (0.6f);
		up_switch.GetComponent<Collider> ().enabled = true;
		ui.tool.action.obj.SetActive (true);
		// The light follows switchon only after the 0.6 s wait.
		if (switchon == true) {
			up_snowlight.SetActive (true);
		} else {
			up_snowlight.SetActive (false);
		}
	}

	public void OnInput() {
		events.UpscreenShow ("UpInput", serifs [1], 0);
	}

	public void TenkeyAfter() {
		ui.tool.action.obj.SetActive(false);
		StartCoroutine (IInputAfter ());
	}

	IEnumerator IInputAfter() {
		// Closes the input close-up, then opens the fireplace close-up with no text, then after
		// 0.3 s shows the fire, sets fireon and shows the line.
		yield return new WaitForSeconds (0.5f);
		events.UpscreenClose ();
		yield return new WaitForSeconds (0.5f);
		events.UpscreenShow ("UpFirePlace", null, 0);
		yield return new WaitForSeconds (0.3f);
		up_fireplacefire.SetActive (true);
		fireon = true;
		AudioController.Play("fire");
		events.TextShow (serifs [1], 6);
		ui.tool.action.obj.SetActive(true);
	}

	public void OnFirePlace() {
		events.UpscreenShow ("UpFirePlace", serifs [1], 2);
		// fireon replays the fire sound when the fireplace is revisited after it has been lit.
		if (fireon == true) {
			AudioController.Play("fire");
		}
	}

	public void OnUpFirePlace() {
		// The swap shows item_7_rod_02, the close-up StageUpdate also watches for its music.
		if (item.item_state.Contains ("Item19") && item.item_state.Contains ("_u")) {
			events.ItemUse (19);
			events.ItemGet (20, "on");
			events.UpscreenShow ("item_7_rod_02", serifs [0], 2);
			AudioController.PlayMusic ("fire");
		}
	}

	public void OnFire_Left() {
		// Example: left tapped with item 20 selected sets woodcnt to 1; right then sets it to 2,
		// uses item 20 and starts IFireOk. Further taps on a lit side are ignored.
		if (lefton == false) {
			if (item.item_state.Contains ("Item20") && item.item_state.Contains ("_u")) {
				lefton = true;
				woodcnt++;
				if (woodcnt >= 2) {
					events.ItemUse (20);
					StartCoroutine (IFireOk ());
				}
				leftfire.SetActive (true);
			}
		}
	}

	public void OnFire_Right() {
		if (righton == false) {
			if (item.item_state.Contains ("Item20") && item.item_state.Contains ("_u")) {
				righton = true;
				woodcnt++;
				if (woodcnt >= 2) {
					events.ItemUse (20);
					StartCoroutine (IFireOk ());
				}
				rightfire.SetActive (true);
			}
		}
	}

	IEnumerator IFireOk() {
		yield return new WaitForSeconds (0.5f);
		// Hides the top and move tools so the player can't leave while the door plays.
		ui.tool.top.obj.SetActive (false);
		ui.tool.move.obj.SetActive (false);
		door.Play ("move");
		AudioController.Play ("door");
	}

	// Door02AnimationのAnimationEventで呼ばれる
	public void DoorAnimaEnd() {
		StartCoroutine(events.PreStageClear());
	}

}
