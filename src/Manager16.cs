/*
 * Runs a stage on top of GameManager around a water tap, a plate, a screwed refrigerator and a
 * hollow. Setting 祈りのロザリオ_丸 on the plate and running the water, in either order, returns the item
 * with platewaterflg set. Once both screws are out, the refrigerator opens and takes the water
 * plate, and closing it sets iceflg so OnIcePlate can grant both rosary items. Placing 祈りのロザリオ in
 * the hollow starts the door animation, and DoorAnimaEnd starts events.PreStageClear. Private
 * flags carry progress between handlers, and item-gated steps need item.item_state to contain an
 * "ItemNN" substring and "_u".
 */
using UnityEngine;
using System.Collections;

public class Manager16 : GameManager
{
		public GameObject up_waterplate;
		public GameObject wateron;
		public GameObject wateroff;
		public GameObject water;
		public GameObject topscrew;
		public GameObject bottomscrew;
		public GameObject refrigeratorlid;
		public GameObject refrigeratorinside;
		public GameObject coldplate;
		public GameObject hollowcold;
		public GameObject hollowcoldback;
		public GameObject safelid;
		public GameObject platewater;
		public GameObject itemplatewater;
		public GameObject itemboxopen;
		public GameObject itembox;
	public Animator door;

		/// <summary>
		/// Progress flags start false and screwcnt at 0; screwcnt counts removed screws toward
		/// screwok, and iceget is never cleared once set, which shuts OnUpWaterPlate for good.
		/// </summary>
		int screwcnt;
		bool waterflg;
		bool screwok;
		bool refrigeratorflg;
		bool lidflg;
		bool plateset;
		bool platewaterflg;
		bool iceflg;
		bool refrigeratorplate;
		bool boxopen;
		bool refrigeratorfirst;
		bool iceget;


	// serif index
	// 0 Item_get
	// 1 Default_hitenai
	public System.Collections.Generic.List<TextEvent> serifs = new System.Collections.Generic.List<TextEvent>();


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
			// Leaving a close-up stops the water sound but leaves waterflg and the tap visuals as
			// they are; OnWater plays the sound again while the tap is still on.
			AudioController.Stop("water");
		}

		public void OnUpCane()
		{
			events.ItemUse((int)ItemIndex.杖);
		
			events.ItemGet((int)ItemIndex.折れてない杖);

			events.ItemGet((int)ItemIndex.剣);


			events.UpscreenClose();
			events.UpscreenShow("Up_Cane", serifs[0], 2);
		}

		public void OnUpCane_Sword()
		{
			if (item.item_state.Contains("Item28") && item.item_state.Contains("_u"))
			{
				events.ItemUse((int)ItemIndex.折れてない杖);
				events.ItemUse((int)ItemIndex.剣);

				events.ItemGet((int)ItemIndex.杖);

				events.UpscreenClose();
				events.UpscreenShow("item_cane_03",serifs[0],4);
			}

		}

		public void OnUpCane_Sheath()
		{
			if (item.item_state.Contains("Item27") && item.item_state.Contains("_u"))
			{
				events.ItemUse((int)ItemIndex.折れてない杖);
				events.ItemUse((int)ItemIndex.剣);

				events.ItemGet((int)ItemIndex.杖);

				events.UpscreenClose();
				events.UpscreenShow("item_cane_03",serifs[0],4);
			}

		}

		public void OnUpBoxSt08()
		{
			if (!boxopen)
			{
				boxopen = true;
				itembox.SetActive(false);
				itemboxopen.SetActive(true);
				AudioController.Play("open");
			}
			else
			{
				boxopen = false;
				itembox.SetActive(true);
				itemboxopen.SetActive(false);
			}

		}

		public void OnTorso()
		{
			events.UpscreenShow("Up_Torso", serifs[1], 8);
		
		}
			


		public void OnSafe()
		{
			events.UpscreenShow("Up_Safe",serifs[1],6);
		}


		public void OnSafeLid()
		{
			if (!lidflg)
			{
				lidflg = true;
				safelid.GetComponent<SpriteRenderer>().enabled = true;
				AudioController.Play("open");
			}
			else
			{
				lidflg = false;
				safelid.GetComponent<SpriteRenderer>().enabled = false;
			}
		}

		public void OnWater()
		{
			events.UpscreenShow("Up_Water_Supply",serifs[1],10);
			if(waterflg)
			{
				AudioController.Play("water");
			}
		}

		public void OnUpWater()
		{
			// Turning the water on while the plate is already set finishes the plate step here;
			// otherwise OnUpWaterPlate finishes it when the plate is set later.
			if (!waterflg)
			{
				AudioController.PlayMusic("water");
				wateroff.SetActive(false);
				wateron.SetActive(true);
				water.SetActive(true);
				waterflg = true;
				if (plateset)
				{
					platewater.SetActive(true);
					itemplatewater.SetActive(true);
					platewaterflg = true;
					ui.tool.action.obj.SetActive(false);
					StartCoroutine(IPlateGet());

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

		public void OnUpWaterPlate()
		{
			// Refused while a plate is set, while it already holds water, or after the ice has
			// been taken.
			if (!plateset && !platewaterflg && !iceget)
			{
				if(item.item_state.Contains("Item10") && item.item_state.Contains("_u"))
				{
					events.ItemUse((int)ItemIndex.祈りのロザリオ_丸);
					up_waterplate.SetActive(true);
					plateset = true;
					// Example: the tap was turned on first (waterflg true), then the plate is set
					// with the "Item10" substring, so both conditions hold and IPlateGet starts
					// right away.
					if (waterflg && !platewaterflg)
					{
						platewater.SetActive(true);
						itemplatewater.SetActive(true);
						platewaterflg = true;
						ui.tool.action.obj.SetActive(false);
						StartCoroutine(IPlateGet());
					}
				}
			
			}
		}

		/// <summary>
		/// Blocks the close-up for 2 s, then stops the water sound with the tap still on, returns
		/// 祈りのロザリオ_丸 and clears plateset; platewaterflg stays true, which the refrigerator step
		/// checks.
		/// </summary>
		IEnumerator IPlateGet()
		{
			up_screen.blocker.SetActive(true);
			yield return new WaitForSeconds(2.0f);
			up_screen.blocker.SetActive(false);
			AudioController.Stop("water");
			events.ItemGet((int)ItemIndex.祈りのロザリオ_丸);
			up_waterplate.SetActive(false);
			events.UpscreenClose();
			events.UpscreenShow("item_4_board", serifs[1], 16);
			plateset = false;
			ui.tool.action.obj.SetActive(true);
		}


		public void OnBalance()
		{
			events.UpscreenShow("Up_Balance", serifs[1], 12);
		}
			

		public void OnRrefrigerator()
		{
			 if (!refrigeratorfirst)
			{
				events.UpscreenShow("Up_Refrigerator", serifs[1], 4);
			}
			else
			{
				events.UpscreenShow("Up_Refrigerator",serifs[1],20);
			}
		}

		public void OnTopScrew()
		{
			if (item.item_state.Contains("Item18") && item.item_state.Contains("_u"))
			{
				topscrew.SetActive(false);
				screwcnt += 1;
				// Example: top then bottom, each with the "Item18" substring, gives screwcnt 1
				// then 2, so the second sets screwok and shows text 14; without the substring only
				// text 2 shows.
				if (screwcnt >= 2)
				{
					screwok = true;
					events.TextShow(serifs[1], 14);
				}
			}
			else
			{
				events.TextShow(serifs[1], 2);
			}
				
		}

		public void OnBottomScrew()
		{
			if (item.item_state.Contains("Item18") && item.item_state.Contains("_u"))
			{
				bottomscrew.SetActive(false);
				screwcnt += 1;
				if (screwcnt >= 2)
				{
					screwok = true;
					events.TextShow(serifs[1], 14);
				}
			}
			else
			{
				events.TextShow(serifs[1], 2);
			}
		}

		public void OnUpRrefrigerator()
		{
			// Nothing happens until both screws are out. The first tap opens the door; the very
			// first opening also shows text 18 and sets refrigeratorfirst, which switches
			// OnRrefrigerator from text 4 to text 20.
			if (screwok)
			{
				if (!refrigeratorflg)
				{
					refrigeratorflg = true;
					refrigeratorlid.SetActive(false);
					refrigeratorinside.SetActive(true);
					AudioController.Play("open");
					if (!refrigeratorfirst)
					{
						refrigeratorfirst = true;
						events.TextShow(serifs[1], 18);
					}

				}
				else
				{
					// While open: with the "Item10" substring and a water plate, the plate goes in
					// and the door stays open; any other tap closes it and, if a plate is inside,
					// sets iceflg.
					if (item.item_state.Contains("Item10") && item.item_state.Contains("_u") && platewaterflg)
					{
						events.ItemUse((int)ItemIndex.祈りのロザリオ_丸);
						coldplate.SetActive(true);
						refrigeratorplate = true;
					}
					else
					{
						refrigeratorflg = false;
						refrigeratorlid.SetActive(true);
						refrigeratorinside.SetActive(false);
						if (refrigeratorplate)
						{

							iceflg = true;
						}
					}
					
				}
			}
		}

		public void OnIcePlate()
		{
			// Needs the refrigerator closed on the plate; grants both 祈りのロザリオ_丸 and 祈りのロザリオ,
			// clears platewaterflg and sets iceget, while refrigeratorplate stays set.
			if (iceflg )
			{
				iceget = true;
				iceflg = false;
				platewaterflg = false;
				itemplatewater.SetActive(false);
				events.ItemGet((int)ItemIndex.祈りのロザリオ_丸);
				events.ItemGet((int)ItemIndex.祈りのロザリオ);
				coldplate.SetActive(false);
				events.UpscreenClose();
				events.UpscreenShow("item_5_ice", serifs[0], 0);
			}
		}

		public void OnHollow()
		{
			events.UpscreenShow("Up_Hollow",serifs[1],0);
		}

		public void OnUpHollow()
		{
			// The "Item11" substring spends 祈りのロザリオ and shows the cold pieces; IRockSet waits 0.5
			// s, closes the close-up, hides the top and move tools and plays the door animation
			// with its sound.
			if (item.item_state.Contains("Item11") && item.item_state.Contains("_u"))
			{
				events.ItemUse((int)ItemIndex.祈りのロザリオ);
				hollowcold.SetActive(true);
				hollowcoldback.SetActive(true);
				StartCoroutine(IRockSet());

			}

		}

		IEnumerator IRockSet()
		{
			yield return new WaitForSeconds(0.5f);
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
