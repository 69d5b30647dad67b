/*
 * Runs one stage's tap puzzles on top of GameManager; each public handler reads or flips a few
 * private flags and calls events to spend or grant items and to show close-up screens and text.
 * Start grants five starting items before awaiting base.Start, then turns on the action and move
 * tools and lifts the UI blocker after one short wait. Item-gated handlers act only when
 * item.item_state contains both a given "ItemNN" substring and "_u". ClearDoor spends the clock
 * item that ClockAfter grants and plays the door animation and sound, and DoorAnimaEnd starts
 * events.PreStageClear.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Manager15 : GameManager
{
	public GameObject flag;
	public GameObject glassflag;
	public GameObject itemshield;
	public GameObject armorshield;
	public GameObject armorheadbefore;
	public GameObject armorheadafter;
	public GameObject itemclock;
	public GameObject drawer;
	public Animator door;
	public TweenPosition glassdoor;
	/// <summary>
	/// Set when the flag is placed in the glass case and never cleared; from then on OnUpGlass
	/// shows the Up_Glass close-up instead of opening the door.
	/// </summary>
	bool flagon;
	bool glassopen;
	bool draweropen;
	/// <summary>
	/// BackBtnAction clears this, so the first OnUpBox after leaving a close-up takes the opening
	/// branch again.
	/// </summary>
	bool boxopen;
        

	// serif index
	// 0 Item_get
	// 1 Default_hitenai
	public List<TextEvent> serifs = new List<TextEvent>();

	protected override void Awake()
	{
		base.Awake();
	}

	protected override IEnumerator Start()
	{
		events.ItemGet((int)ItemIndex.ドライバー);

		events.ItemGet((int)ItemIndex.杖);

		events.ItemGet((int)ItemIndex.祈りのロザリオ_丸);

		events.ItemGet((int)ItemIndex.ジグソーＡ);

		events.ItemGet((int)ItemIndex.にせ彫金彫刻国家資格認定証);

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

		boxopen = false;

	}

	/// <summary>
	/// Trades 杖 for the two items 折れてない杖 and 剣 with no check; OnUpCane_Sword and OnUpCane_Sheath
	/// reverse the trade and return 杖.
	/// </summary>
	public void OnUpCane()
	{
		events.ItemUse((int)ItemIndex.杖);

		events.ItemGet((int)ItemIndex.折れてない杖);

		events.ItemGet((int)ItemIndex.剣);


		events.UpscreenClose();
		events.UpscreenShow("Up_Cane", serifs[0], 6);
	}

	public void OnUpCane_Sword()
	{
		if (item.item_state.Contains("Item28") && item.item_state.Contains("_u"))
		{
			events.ItemUse((int)ItemIndex.折れてない杖);
			events.ItemUse((int)ItemIndex.剣);

			events.ItemGet((int)ItemIndex.杖);

			events.UpscreenClose();
			events.UpscreenShow("item_cane_03", serifs[0], 8);
		}

	}

	/// <summary>
	/// Same reverse trade as OnUpCane_Sword, but gated on the "Item27" substring instead of
	/// "Item28".
	/// </summary>
	public void OnUpCane_Sheath()
	{
		if (item.item_state.Contains("Item27") && item.item_state.Contains("_u"))
		{
			events.ItemUse((int)ItemIndex.折れてない杖);
			events.ItemUse((int)ItemIndex.剣);

			events.ItemGet((int)ItemIndex.杖);

			events.UpscreenClose();
			events.UpscreenShow("item_cane_03", serifs[0], 8);
		}

	}

	public void OnUpBox()
	{
		if (!boxopen)
		{
			boxopen = true;

			events.UpscreenClose();
			events.UpscreenShow("Up_ItemBox_Open");
			AudioController.Play("open");
		}
		else
		{
			boxopen = false;

			events.UpscreenClose();
			events.UpscreenShow("item_8_box");
		}
	}
	public void OnPinball()
	{
		events.UpscreenShow("Up_Pinball", serifs[1], 14);
	}

	public void OnDrawer()
	{
		events.UpscreenShow("Up_Drawer", serifs[1], 12);
	}

	public void OnUpDrawer()
	{
		if (!draweropen)
		{
			draweropen = true;
			drawer.SetActive(true);
			AudioController.Play("open");
		}
		else
		{
			draweropen = false;
			drawer.SetActive(false);
		}
	}

	public void OnItemFlag()
	{
		events.ItemGet((int)ItemIndex.デカい旗);
		flag.SetActive(false);
		events.UpscreenShow("item_6_flag", serifs[0], 4);
	}

	public void OnGlassCase()
	{
		events.UpscreenShow("Up_GlassCase", serifs[1], 10);
	}

	public void OnUpGlassCase()
	{
		// Needs the "Item15" substring: spends デカい旗, shows it in the case and sets flagon, which
		// changes OnUpGlass from then on.
		if (item.item_state.Contains("Item15") && item.item_state.Contains("_u"))
		{
			events.ItemUse((int)ItemIndex.デカい旗);
			glassflag.SetActive(true);
			flagon = true;

			events.TextShow(serifs[1],0);
		}

	}

	public void OnUpGlass()
	{
		// Traced: closed with no flag, the tween opens the door; open, it closes whatever flagon
		// is; closed with the flag placed, only the Up_Glass close-up appears, so the door no
		// longer opens.
		if (!glassopen)
		{
			if (flagon)
			{
				events.UpscreenShow("Up_Glass");
			}
			else
			{
				glassopen = true;
				glassdoor.PlayForward();
			}
		}
		else
		{
			glassopen = false;
			glassdoor.PlayReverse();
		}
	}

	public void OnShield()
	{
		if (item.item_state.Contains("Item29") && item.item_state.Contains("_u"))
		{
			events.ItemGet((int)ItemIndex.祈りのロザリオ_三角);
			events.UpscreenShow("item_6_shield", serifs[0], 2);
			itemshield.SetActive(false);

		}
		else
		{
			events.UpscreenShow("Text_Up", serifs[1], 8);
		}
	}

	public void OnArmor()
	{
		if (item.item_state.Contains("Item17") && item.item_state.Contains("_u"))
		{
			events.ItemUse((int)ItemIndex.祈りのロザリオ_三角);
			armorshield.SetActive(true);

			ui.tool.move.obj.SetActive(false);
			ui.tool.action.obj.SetActive(false);

			StartCoroutine(IArmorChange());

		}
	}

	/// <summary>
	/// Runs about 3.5 s: after 1 s the head close-up opens, 0.5 s later the old head fades while
	/// the new one appears, 1 s on the old head is hidden, and 1 s after that the text shows. Only
	/// the action tool is turned back on; move stays off.
	/// </summary>
	IEnumerator IArmorChange()
	{
		yield return new WaitForSeconds(1.0f);
		events.UpscreenShow("Up_Head");
		yield return new WaitForSeconds(0.5f);
		armorheadbefore.GetComponent<TweenAlpha>().PlayForward();
		armorheadafter.SetActive(true);
		yield return new WaitForSeconds(1.0f);
		armorheadbefore.SetActive(false);
		yield return new WaitForSeconds(1.0f);

		events.UpscreenClose();
		events.UpscreenShow("Text_Up", serifs[1], 2);
		ui.tool.action.obj.SetActive(true);

	}

	public void OnArmorHead()
	{
		events.UpscreenShow("Up_Head", serifs[1], 16);
	}

	public void OnItemClock()
	{
		events.ItemGet((int)ItemIndex.懐中時計_針なし５時_分針不要_開発要２５);
		itemclock.SetActive(false);
		events.UpscreenClose();
		events.UpscreenShow("item_6_clock_01", serifs[0], 0);

	}

	public void OnUpItemClock()
	{
		events.UpscreenClose();
		events.UpscreenShow("Up_Clock", serifs[1], 4);
	}

	/// <summary>
	/// Swaps the clock item from OnItemClock for the second clock item, which ClearDoor later
	/// spends.
	/// </summary>
	public void ClockAfter()
	{
		events.ItemUse((int)ItemIndex.懐中時計_針なし５時_分針不要_開発要２５);
		events.ItemGet((int)ItemIndex.懐中時計_針なし５時３５分_開発要１);

		events.UpscreenClose();
		events.UpscreenShow("item_6_clock_02", serifs[1], 6);
	}

	public void ClearDoor()
	{
		// With the "Item14" substring, hides the top and move tools, then plays the key sound, the
		// door's "move" state and, through IDoorSound, the door sound 0.2 s later.
		if (item.item_state.Contains("Item14") && item.item_state.Contains("_u"))
		{
			events.ItemUse((int)ItemIndex.懐中時計_針なし５時３５分_開発要１);
			ui.tool.top.obj.SetActive(false);

			ui.tool.move.obj.SetActive(false);

			AudioController.Play("key");
			door.Play("move");
			StartCoroutine(IDoorSound());

		}
	}

	IEnumerator IDoorSound()
	{
		yield return new WaitForSeconds(0.2f);
		AudioController.Play("door");
	}

	public void DoorAnimaEnd()
	{
		StartCoroutine(events.PreStageClear());
	}

}
