using System.Linq;
using NendUnityPlugin.AD;
using UnityEngine;
using Xunit;

public class StagePlayTests : Play
{
	static bool Shown(string banner) { return GameObject.Find(banner).GetComponent<NendAdBanner>().IsShown; }
	static UIManager Ui { get { return Object.FindObjectOfType<UIManager>(); } }
	static string Line { get { return Ui.text.text_labels.text; } }
	static string Up { get { return Object.FindObjectOfType<UpscreenManager>().now_up; } }

	[Fact]
	public void TitleShowsTheActPackagePageUntilClosedAndHidesTheEscapeBannerOnStart()
	{
		PlayerPrefs.SetInt("actadRate", 100);
		PlayerPrefs.SetString("actadPackage", "com.example.other");
		Load("Title");
		var page = Object.FindObjectOfType<ActPackage>().GetComponent<UniWebView>();
		var escape = Object.FindObjectOfType<AdEscapeBaner>().GetComponent<WebViewObject>();
		Assert.True(page.IsVisible);
		Assert.Contains("package=com.example.other", page.url);
		Tap("OnActPackageClose");
		Assert.False(page.IsVisible);
		Assert.True(escape.IsVisible);
		Tap("OnStartBtn");
		Assert.False(escape.IsVisible);
		PlayerLoop.Run(2f);
		Assert.Equal("Opening", Active);
		Assert.Empty(PlayerLoop.Exceptions);
	}

	// Jobs 7, 9 and 11: close-ups swap the bottom banners; a tap advances the line shown last, with its speaker, into the log;
	// back returns to the previous close-up at the line reached; close ends it all.
	[Fact]
	public void Stage07CloseUpsSwapTheBannersTapsAdvanceTheShownLineAndBackResumesIt()
	{
		Load("Stage07");
		Assert.True(Shown("NendBottomBanner00") && !Shown("NendBottomBanner01"));
		Tap("OnItemRod");
		Assert.Equal("item_7_rod_01", Up);
		Assert.Equal("serifs[0][0]", Line);
		Assert.True(!Shown("NendBottomBanner00") && Shown("NendBottomBanner01"));
		Tap("BtnClose");
		Assert.True(Shown("NendBottomBanner00") && !Shown("NendBottomBanner01"));
		Assert.False(Ui.text.textbase.activeSelf);

		// 415 lights the fire: the fireplace is shown without a dialogue, then its line 6, the player's; a tap shows line 7
		Tap("OnInput", "OnKey01 x4", "OnKey02", "OnKey03 x5", "wait 2");
		Assert.Equal("UpFirePlace", Up);
		Assert.Equal("serifs[1][6]", Line);
		Assert.Equal("Player", Ui.tool.bottom.name_labels.text);
		Assert.True(Ui.chara.setting.First(c => c.tag == SelectCharacter.Player).left.enabled);
		Tap("BtnTap");
		Assert.Equal("serifs[1][7]", Line);
		Assert.Contains("Player:\nserifs[1][6]\n\n", Ui.log.label_log.text);

		Tap("OnUpFirePlace");
		Assert.Equal("item_7_rod_02", Up);
		Assert.Equal("serifs[0][2]", Line);
		Tap("BtnBack");
		Assert.Equal("UpFirePlace", Up);
		Assert.Equal("serifs[1][7]", Line);
		Tap("BtnClose");
		Assert.Equal("", Up);
		Assert.True(Shown("NendBottomBanner00") && !Shown("NendBottomBanner01"));
		Assert.Empty(PlayerLoop.Exceptions);
	}

	[Fact]
	public void Stage07ItemsAreTakenZoomedWithTheirTextSelectedAndUsedAndTheDrawerAndBagSlide()
	{
		Load("Stage07");
		var item = Object.FindObjectOfType<ItemManager>();
		Tap("OnItemRod", "BtnClose");
		Assert.Equal("item_7_rod_01", item.item_sprite[0].spriteName);
		Assert.Equal("Item19_use", item.item_state);
		Tap("BtnItemSelect ItemBox0");
		Assert.Equal("Item19_up", item.item_state);
		Assert.Equal("item_7_rod_01", Up);
		Assert.Equal("item_setting.data[19].text", Line);
		Tap("BtnItemSelect ItemBox0", "BtnClose");
		Assert.Equal("", item.item_state);
		Tap("BtnItemSelect ItemBox0");
		Assert.Equal("Item19_use", item.item_state);
		Tap("OnFirePlace", "OnUpFirePlace");
		Assert.Equal(20, item.box_state[0]);
		Assert.Equal("item_7_rod_02", item.item_sprite[0].spriteName);

		var bottom = Ui.tool.bottom;
		Tap("BtnSubItemShow", "wait 0.5");
		Assert.Equal("btn_keyitemclose", bottom.btn_keyitem.GetComponent<UISprite>().spriteName);
		Assert.Equal(1f, bottom.subitem.tweenFactor);
		Assert.True(!bottom.btn_keyitem.GetComponent<Collider2D>().enabled && bottom.btn_keyitemclose.GetComponent<Collider2D>().enabled);
		Tap("BtnSubItemClose", "wait 0.5");
		Assert.Equal("btn_keyitem", bottom.btn_keyitem.GetComponent<UISprite>().spriteName);
		Assert.Equal(0f, bottom.subitem.tweenFactor);

		// the stage's bag: its icon opens the bag's base and slides its items out, then back
		var bag = Object.FindObjectOfType<ItemBag>();
		Assert.False(bag.bagbase.activeSelf);
		Tap("OnBag", "wait 0.5");
		Assert.True(bag.bagbase.activeSelf && !bag.bagicon.enabled && bag.bagiconcol.enabled);
		Assert.Equal(1f, bag.items[0].tweenFactor);
		Tap("OnBag", "wait 0.5");
		Assert.True(!bag.bagbase.activeSelf && bag.bagicon.enabled && bag.bagiconcol.enabled);
		Assert.Equal(0f, bag.items[0].tweenFactor);

		// the selected item's button over its own close-up (on the fireplace's): the item's close-up with its text, back to the fireplace
		Tap("BtnUseItemSelece");
		Assert.Equal("item_7_rod_02", Up);
		Assert.Equal("item_setting.data[20].text", Line);
		Tap("BtnBack");
		Assert.Equal("UpFirePlace", Up);
		Assert.Equal("serifs[1][2]", Line);
		Assert.Empty(PlayerLoop.Exceptions);
	}

	// The menu and the hint-select panel give back the bottom banner of the screen under them.
	[Fact]
	public void HintSelectPanelMenuAndBackLogOpenAndClose()
	{
		Load("Stage03");
		Tap("BtnHintSelectShow");
		Assert.True(Ui.hint.obj.activeInHierarchy);
		Assert.False(Shown("NendBottomBanner00"));
		Tap("BtnHintSelectClose");
		Assert.False(Ui.hint.obj.activeInHierarchy);
		Assert.True(Shown("NendBottomBanner00"));
		Tap("OnTable", "BtnMenuShow", "BtnMenuClose");
		Assert.True(!Shown("NendBottomBanner00") && Shown("NendBottomBanner01"));
		Tap("BtnHintSelectShow", "BtnHintSelectClose");
		Assert.True(!Shown("NendBottomBanner00") && Shown("NendBottomBanner01"));
		Tap("BtnBackLogShow");
		Assert.True(Ui.log.obj.activeInHierarchy);
		Tap("BtnBackLogClose");
		Assert.False(Ui.log.obj.activeInHierarchy);
		Assert.Empty(PlayerLoop.Exceptions);
	}

	// Jobs 7b and 10: the tap on a stage whose clear flag is raised shows the clear panel; after the clear the
	// clear button and banners go, the joint panel shows the stage's number and its Retry, Select and Title load their scenes.
	[Fact]
	public void TheTapShowsTheClearPanelOnTheClearFlagAndTheJointPanelLeadsToRetrySelectAndTitle()
	{
		foreach (var step in new[] { "BtnRetry Stage12", "BtnSelect Select", "BtnTitle Title" })
		{
			Load("Stage12");
			Tap("OnInput");	// a close-up with its dialogue, which the tap advances
			Object.FindObjectOfType<GameManager>().clear_flg = 1;
			Tap("BtnTap", "wait 1");
			Assert.True(ClearShown);
			Tap("BtnClear");
			var joint = Ui.joint;
			Assert.True(joint.obj.activeInHierarchy);
			Assert.False(Ui.clear.btn_clear.activeSelf || Shown("NendTopBanner00"));
			Assert.Equal("menu_no_01 menu_no_02", joint.st_num_10.spriteName + " " + joint.st_num_01.spriteName);
			Tap(step.Split(' ')[0], "wait 3");
			Assert.Equal(step.Split(' ')[1], Active);
		}
		Assert.Empty(PlayerLoop.Exceptions);
	}

	[Fact]
	public void PausingAStagePausesTheAudioAndResumingResumesIt()
	{
		Load("Stage03");
		Tap("pause");
		Assert.True(AudioController.Instance.paused);
		Tap("resume");
		Assert.False(AudioController.Instance.paused);
		Assert.Empty(PlayerLoop.Exceptions);
	}
}
