/*
 * Handles one stage's taps: each On method opens a close-up view or takes an item, and the stage
 * ends through a door. Picking up the fork and then using it on the pedestal close-up puts the
 * fork in place. After 0.5 s the tools hide and the door's "move" animation plays, and its end
 * calls DoorAnimaEnd to start the stage clear. InputAfter separately sets open and removes
 * leftdoor, so the left move button stays visible. Two dish colliders take turns between the dish
 * close-up views.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Manager03 : GameManager
{
	public GameObject fork;
	public GameObject leftdoor;
	public GameObject usefork;
	public GameObject fake;
	public GameObject up_fork;
	public GameObject up_fake;
	public GameObject up_usefork;
	public GameObject up_fakecol;
	public GameObject up_fakecol_;
	public List<TextEvent> serifs = new List<TextEvent>();
	public Animator door;
	private int leftcnt;
	private int rightcnt;
	private bool open;
	private bool rightflg;

	protected override void Awake()
	{
		base.Awake();
	}

	/// <summary>
	/// After the base setup, the left move button stays hidden until InputAfter; the UI blocker
	/// comes off 0.01 s later.
	/// </summary>
	protected override IEnumerator Start()
	{
		yield return StartCoroutine(base.Start());
		ui.tool.action.obj.SetActive(true);
		ui.tool.move.obj.SetActive(true);
		ui.tool.move.btn_left.SetActive(false);
		yield return new WaitForSeconds(0.01f);
		ui.ui_blocker.SetActive(false);
	}

	/// <summary>
	/// Whenever no close-up is up, the first dish collider is switched back on so the dish can be
	/// tapped again.
	/// </summary>
	protected override void StageUpdate()
	{
		if (!up_screen.isUp)
		{
			up_fakecol.GetComponent<Collider>().enabled = true;
		}
	}

	protected override void Gimmic(Transform obj3d = null, Transform obj2d = null)
	{
		base.Gimmic(obj3d, obj2d);
		string obj3d_name = string.Empty;
		string obj2d_name = string.Empty;
		if (obj3d != null)
		{
			obj3d_name = obj3d.name;
		}
		if (obj2d != null)
		{
			obj2d_name = obj2d.name;
		}
	}

	public override void LocationEvent(int screen_num)
	{
		// Only screen 0 has a rule: until open is set, entering it hides the left move button
		// again.
		if (screen_num != 0)
		{
		}
		else if (!open)
		{
			ui.tool.move.btn_left.SetActive(false);
		}
	}

	public override void TapBtnAction(string text_gimmic = "")
	{
		base.TapBtnAction(text_gimmic);
	}

	public override void BackBtnAction()
	{
		base.BackBtnAction();
	}

	public void OnShelf()
	{
		events.UpscreenShow("Text_Up", serifs[1], 6);
	}

	public void OnDish()
	{
		events.ItemGet(7, "on");
		fake.SetActive(false);
		up_fake.SetActive(false);
		events.UpscreenShow("item_3_fake_01", serifs[0], 2);
	}

	public void OnUpDish()
	{
		events.UpscreenClose();
		up_fakecol.GetComponent<Collider>().enabled = false;
		events.UpscreenShow("Up_Dish", serifs[0], 4);
		// The other view's collider comes on only 0.1 s after this one goes off, so the two views
		// switch one tap at a time.
		StartCoroutine(DishCol());
	}

	private IEnumerator DishCol()
	{
		yield return new WaitForSeconds(0.1f);
		up_fakecol_.GetComponent<Collider>().enabled = true;
	}

	public void OnUpDish01()
	{
		events.UpscreenClose();
		up_fakecol_.GetComponent<Collider>().enabled = false;
		events.UpscreenShow("item_3_fake_01", serifs[0], 2);
		StartCoroutine(Dish01Col());
	}

	private IEnumerator Dish01Col()
	{
		yield return new WaitForSeconds(0.1f);
		up_fakecol.GetComponent<Collider>().enabled = true;
	}

	public void OnPedestal()
	{
		events.UpscreenShow("Up_Pedestal", serifs[1], 4);
	}

	public void OnUpPedestal()
	{
		// Acts only when item_state contains both "Item8" and "_u"; otherwise the tap does
		// nothing.
		if (item.item_state.Contains("Item8") && item.item_state.Contains("_u"))
		{
			events.ItemUse(8);
			usefork.SetActive(true);
			up_usefork.SetActive(true);
			AudioController.Play("key");
			StartCoroutine(DoorOpen());
		}
	}

	private IEnumerator DoorOpen()
	{
		yield return new WaitForSeconds(0.5f);
		events.UpscreenClose();
		ui.tool.top.obj.SetActive(false);
		ui.tool.move.obj.SetActive(false);
		door.Play("move");
		AudioController.Play("door");
	}

	public void OnInput()
	{
		events.UpscreenShow("Up_Input", serifs[1], 8);
	}

	public void InputAfter()
	{
		open = true;
		ui.tool.move.btn_left.SetActive(true);
		events.UpscreenClose();
		leftdoor.SetActive(false);
	}

	public void OnTable()
	{
		events.UpscreenShow("Up_Table", serifs[1], 0);
	}

	public void OnFork()
	{
		events.ItemGet(8, "on");
		up_fork.SetActive(false);
		fork.SetActive(false);
		events.UpscreenShow("item_3_fork_01", serifs[0], 0);
	}

	public void OnDining()
	{
		events.UpscreenShow("Up_Dining", serifs[1], 2);
	}

	public void DoorAnimaEnd()
	{
		StartCoroutine(events.PreStageClear());
	}
}
