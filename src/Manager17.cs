/*
 * Runs a stage on top of GameManager where lenga01 and lenga02 must both be pushed before
 * 祈りのロザリオ_丸 can be set in the wall plate. Setting it runs IPlateAfter, which fades out inputglass
 * and swaps inputback for inputafter. Code entry is handled by InputSt17, which sends InputAfter
 * here on a correct entry; that plays the door animation and sound, and DoorAnimaEnd starts
 * events.PreStageClear.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Manager17 : GameManager
{
	public GameObject inputglass;
	public GameObject wallplate;
	public GameObject wallplateback;
	public GameObject shelflid;
	public GameObject heartlenga;
	public GameObject lenga01;
	public GameObject lenga02;
	public GameObject inputback;
	public GameObject inputafter;
	public Animator door;
		/// <summary>
		/// leftpush and rightpush record each lenga press and lengaok follows once both are set;
		/// glassout is set 1 s into IPlateAfter and switches OnInput's text.
		/// </summary>
		bool leftpush;
		bool rightpush;
		bool lengaok;
		bool glassout;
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
			// Clears boxopen so the first OnUpBox after leaving a close-up opens the box again.
			boxopen = false;
		}

		public void OnUpCane()
		{
			events.ItemUse((int)ItemIndex.杖);

			events.ItemGet((int)ItemIndex.折れてない杖);

			events.ItemGet((int)ItemIndex.剣);


			events.UpscreenClose();
			events.UpscreenShow("Up_Cane", serifs[0],2);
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

		public void OnTelephone()
		{
			events.UpscreenShow("Up_Telephone", serifs[1], 0);
		}

		public void OnUpTelephone()
		{
			events.UpscreenShow("Up_PhoneInput", serifs[1], 0);
		}

		public void OnShelf()
		{
			events.UpscreenShow("Up_Shelf", serifs[1], 2);
		}
			
		public void OnWall()
		{
			events.UpscreenShow("Up_Wall", serifs[1], 14);
		}
			
		public void OnTableWall()
		{
			events.UpscreenShow("Up_Wall02", serifs[1], 4);
		}
	
		public void OnAqua()
		{
			events.UpscreenShow("Text_Up", serifs[1], 10);
		}
			
		public void OnUpLengaLeft()
		{
			// Order does not matter: after right then left, rightpush is already true here, so the
			// second press enables the wall plate's collider and sets lengaok.
			leftpush = true;
			lenga01.SetActive(false);
			if(rightpush)
			{
				wallplate.GetComponent<Collider>().enabled = true;
				lengaok = true;
			}

		}

		public void OnUpLengaRight()
		{
			rightpush = true;
			lenga02.SetActive(false);
			if (leftpush)
			{
				wallplate.GetComponent<Collider>().enabled = true;
				lengaok = true;
			}
		}

		public void OnUpTableWall()
		{
			// Without lengaok, or without the "Item10" substring, a tap does nothing.
			if (lengaok)
			{
				if(item.item_state.Contains("Item10") && item.item_state.Contains("_u"))
				{
					events.ItemUse((int)ItemIndex.祈りのロザリオ_丸);
					wallplate.GetComponent<SpriteRenderer>().enabled = true;

					ui.tool.action.obj.SetActive(false);
					StartCoroutine(IPlateAfter());
				}

			}
		}

		/// <summary>
		/// Runs about 3.5 s: 1 s after the plate is set, glassout is set and the door-input
		/// close-up opens; 0.5 s later the up-screen blocker goes on while inputglass fades for 2
		/// s; then inputback gives way to inputafter, the action tool returns and the text close-up
		/// shows.
		/// </summary>
		IEnumerator IPlateAfter()
		{
			yield return new WaitForSeconds(1.0f);
			glassout = true;
			events.UpscreenClose();
			events.UpscreenShow("Up_DoorInput");
			yield return new WaitForSeconds(0.5f);
			up_screen.blocker.SetActive(true);
			inputglass.GetComponent<TweenAlpha>().PlayForward();
			yield return new WaitForSeconds(2.0f);
			inputback.SetActive(false);
			inputafter.SetActive(true);
			inputglass.SetActive(false);
			ui.tool.action.obj.SetActive(true);
			up_screen.blocker.SetActive(false);
			events.UpscreenClose();
			events.UpscreenShow("Text_Up", serifs[1],12);
		}

		public void OnInput()
		{
			events.UpscreenShow("Up_DoorInput");
			if (glassout)
			{
				events.TextShow(serifs[1], 8);
			}
			else
			{
				events.TextShow(serifs[1], 6);
			}

		}

	/// <summary>
	/// Reached through SendMessage from InputSt17's OkBtn, 0.5 s after a correct code; it hides the
	/// top and move tools and leaves the action tool as it was.
	/// </summary>
	public void InputAfter()
	{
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
