/*
 * Handles one stage built around a vessel, a faucet, a safe and a balance. The vessel (item 12)
 * fills in two steps. Each step needs the tap on and the vessel placed, in either order, and then
 * IGlassGet hands the vessel back after 2 s, so it must be placed twice to become full. Placing
 * the vessel on the balance tilts it according to watercnt. Only a full vessel levels it, swaps
 * the balance objects and plays the door's "move" animation, and the animation's end calls
 * DoorAnimaEnd to start the stage clear. InputAfter unlocks the safe lid.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Manager05 : GameManager
{
	public GameObject safelid;
	public List<TextEvent> serifs = new List<TextEvent>();
	public GameObject itemvessel;
	public GameObject wateron;
	public GameObject wateroff;
	public GameObject water;
	public GameObject water_vessel;
	public GameObject vessel_half;
	public GameObject vessel_full;
	public GameObject balance_half;
	public GameObject balance_full;
	public GameObject balance_none;
	public GameObject balance01;
	public GameObject balance02;
	public Animator door;
	public TweenRotation balance;
	public TweenRotation balanceleft;
	public TweenRotation balanceright;
	/// <summary>
	/// Counts ClothDestroy calls; the torso close-up opens only once there have been four.
	/// </summary>
	private int clothcnt;
	/// <summary>
	/// Fill level of the vessel: 0 is empty, 1 is half and 2 is full; it is not reset when the
	/// vessel is taken back from the balance.
	/// </summary>
	private int watercnt;
	private bool keyflg;
	private bool waterflg;
	private bool lidflg;
	/// <summary>
	/// True only while the vessel stands under the faucet; IGlassGet clears it after each fill
	/// step.
	/// </summary>
	private bool glassset;
	private bool balanceset;
	private bool waterfull;

	protected override void Awake()
	{
		base.Awake();
	}

	protected override IEnumerator Start()
	{
		yield return StartCoroutine(base.Start());
		ui.tool.action.obj.SetActive(true);
		ui.tool.move.obj.SetActive(true);
		yield return new WaitForSeconds(0.01f);
		ui.ui_blocker.SetActive(false);
	}

	protected override void StageUpdate()
	{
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
	}

	public override void TapBtnAction(string text_gimmic = "")
	{
		base.TapBtnAction(text_gimmic);
	}

	public override void BackBtnAction()
	{
		base.BackBtnAction();
		// Leaving a close-up always stops the water sound while waterflg stays set; OnWater plays
		// it again when the faucet view reopens.
		AudioController.Stop("water");
	}

	public void ClothDestroy()
	{
		clothcnt++;
	}

	public void OnTorso()
	{
		if (clothcnt >= 4)
		{
			events.UpscreenShow("Up_Torso", serifs[1], 8);
		}
	}

	public void OnSafe()
	{
		events.UpscreenShow("Up_Safe", serifs[1], 6);
	}

	public void OnWater()
	{
		events.UpscreenShow("Up_Water_Supply", serifs[1], 10);
		if (waterflg)
		{
			AudioController.Play("water");
		}
	}

	public void OnRefrigerator()
	{
		events.UpscreenShow("Up_Refrigerator", serifs[1], 4);
	}

	public void OnMetal()
	{
		events.TextShow(serifs[1], 2);
	}

	public void OnUpWater()
	{
		if (!waterflg)
		{
			AudioController.PlayMusic("water");
			wateroff.SetActive(false);
			wateron.SetActive(true);
			water.SetActive(true);
			waterflg = true;
			// Turning the tap on with the vessel already placed fills one step; for example, from
			// watercnt 1 it becomes 2, shows vessel_full and sets waterfull.
			if (glassset)
			{
				watercnt++;
				ui.tool.action.obj.SetActive(false);
				switch (watercnt)
				{
				case 1:
					vessel_half.SetActive(true);
					StartCoroutine(IGlassGet());
					break;
				case 2:
					vessel_half.SetActive(false);
					vessel_full.SetActive(true);
					waterfull = true;
					StartCoroutine(IGlassGet());
					break;
				}
			}
		}
		else
		{
			AudioController.Stop("water");
			wateroff.SetActive(true);
			wateron.SetActive(false);
			water.SetActive(false);
			waterflg = false;
		}
	}

	public void OnUpFauset()
	{
		// waterfull blocks placing a full vessel again, which keeps watercnt at most 2.
		if (item.item_state.Contains("Item12") && item.item_state.Contains("_u") && !waterfull)
		{
			events.ItemUse(12);
			water_vessel.SetActive(true);
			glassset = true;
			// Placing the vessel under a running tap fills one step at once; with the tap off, the
			// fill waits for OnUpWater.
			if (waterflg && watercnt < 2)
			{
				watercnt++;
				ui.tool.action.obj.SetActive(false);
				switch (watercnt)
				{
				case 1:
					vessel_half.SetActive(true);
					StartCoroutine(IGlassGet());
					break;
				case 2:
					vessel_half.SetActive(false);
					vessel_full.SetActive(true);
					waterfull = true;
					StartCoroutine(IGlassGet());
					break;
				}
			}
		}
	}

	private IEnumerator IGlassGet()
	{
		// The close-up is blocked for the 2 s fill, then the vessel goes back to the inventory and
		// its item view opens.
		up_screen.blocker.SetActive(true);
		yield return new WaitForSeconds(2f);
		up_screen.blocker.SetActive(false);
		AudioController.Stop("water");
		events.ItemGet(12, "on");
		glassset = false;
		water_vessel.SetActive(false);
		events.UpscreenClose();
		events.UpscreenShow("item_5_vessel", serifs[0], 0);
		ui.tool.action.obj.SetActive(true);
	}

	public void OnSafeLid()
	{
		// Before the code is entered, a tap opens the keypad view; afterwards each tap toggles the
		// lid.
		if (!keyflg)
		{
			events.UpscreenShow("Up_SafeInput", serifs[1], 14);
		}
		else if (!lidflg)
		{
			lidflg = true;
			safelid.SetActive(true);
		}
		else
		{
			lidflg = false;
			safelid.SetActive(false);
		}
	}

	/// <summary>
	/// Called by name through SendMessage, as InputSt05 does; it unlocks the safe and reopens its
	/// close-up with the lid shown open.
	/// </summary>
	public void InputAfter()
	{
		keyflg = true;
		events.UpscreenClose();
		events.UpscreenShow("Up_Safe", null, 0);
		lidflg = true;
		safelid.SetActive(true);
	}

	public void OnItemVessel()
	{
		events.ItemGet(12, "on");
		itemvessel.SetActive(false);
		events.UpscreenClose();
		events.UpscreenShow("item_5_vessel", serifs[0], 0);
	}

	public void OnBalance()
	{
		events.UpscreenShow("Up_Balance", serifs[1], 12);
	}

	public void OnUpBalance()
	{
		// With the vessel in use, it is placed and watercnt picks the pose; otherwise a tap takes
		// back a vessel that is already placed.
		if (item.item_state.Contains("Item12") && item.item_state.Contains("_u"))
		{
			events.ItemUse(12);
			switch (watercnt)
			{
			case 0:
				balance_none.SetActive(true);
				break;
			case 1:
				balance_half.SetActive(true);
				ui.tool.action.obj.SetActive(false);
				StartCoroutine(IHalfBalance());
				break;
			case 2:
				balance_full.SetActive(true);
				ui.tool.action.obj.SetActive(false);
				StartCoroutine(IFullBalance());
				break;
			}
			balanceset = true;
		}
		else if (balanceset)
		{
			events.ItemGet(12, "on");
			balance_none.SetActive(false);
			balance_half.SetActive(false);
			balance_full.SetActive(false);
			// Taking the vessel back restores the beam to 20 and both pans to -20 degrees about z.
			balance.transform.localEulerAngles = new Vector3(0f, 0f, 20f);
			balanceleft.transform.localEulerAngles = new Vector3(0f, 0f, -20f);
			balanceright.transform.localEulerAngles = new Vector3(0f, 0f, -20f);
			balanceset = false;
			events.UpscreenClose();
			events.UpscreenShow("item_5_vessel", serifs[0], 0);
		}
	}

	private IEnumerator IHalfBalance()
	{
		yield return new WaitForSeconds(0.5f);
		// Half a vessel tilts the beam only to 15 degrees (pans -15), and the action tool returns
		// with a hint text after 1 s.
		balance.to = new Vector3(0f, 0f, 15f);
		balance.ResetToBeginning();
		balance.PlayForward();
		balanceleft.to = new Vector3(0f, 0f, -15f);
		balanceleft.ResetToBeginning();
		balanceleft.PlayForward();
		balanceright.to = new Vector3(0f, 0f, -15f);
		balanceright.ResetToBeginning();
		balanceright.PlayForward();
		yield return new WaitForSeconds(1f);
		ui.tool.action.obj.SetActive(true);
		events.TextShow(serifs[1], 16);
	}

	private IEnumerator IFullBalance()
	{
		yield return new WaitForSeconds(0.5f);
		// A full vessel levels the beam and pans at 0; 1.2 s later the balance objects swap and
		// the door animation plays.
		balance.to = new Vector3(0f, 0f, 0f);
		balance.ResetToBeginning();
		balance.PlayForward();
		balanceleft.to = new Vector3(0f, 0f, 0f);
		balanceleft.ResetToBeginning();
		balanceleft.PlayForward();
		balanceright.to = new Vector3(0f, 0f, 0f);
		balanceright.ResetToBeginning();
		balanceright.PlayForward();
		yield return new WaitForSeconds(1.2f);
		balance01.SetActive(false);
		balance02.SetActive(true);
		events.UpscreenClose();
		ui.tool.top.obj.SetActive(false);
		ui.tool.move.obj.SetActive(false);
		door.Play("move");
		AudioController.Play("door");
	}

	public void DoorAnimaEnd()
	{
		StartCoroutine(events.PreStageClear());
	}
}
