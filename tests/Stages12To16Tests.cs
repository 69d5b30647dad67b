using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class Stages12To16Tests : Play
{
	// Loads the stage through host/'s scene building and types the taps.
	static void PlayStage(string stage, string taps)
	{
		Scenes.Register();
		SceneManager.LoadScene(stage);
		PlayerLoop.Run(6f);
		Taps(taps);
	}

	// One tap a line; "Tap x7" taps seven times.
	static void Taps(string taps)
	{
		foreach (var line in taps.Split('\n').Select(l => l.Trim()).Where(l => l.Length > 0))
		{
			int times = 1, x = line.LastIndexOf(" x");
			if (x > 0 && int.TryParse(line.Substring(x + 2), out times)) for (int i = 0; i < times; i++) Commands.Execute(line.Substring(0, x));
			else Commands.Execute(line);
		}
	}

	static bool ClearShown { get { return Object.FindObjectOfType<GameManager>().ui.clear.btn_clear.activeInHierarchy; } }

	// The door's clip was started; its end event, typed as the clip would send it, shows the clear panel.
	static void ClipEndsInClear(Animator door, string end_event)
	{
		Assert.True(door.GetCurrentAnimatorStateInfo(0).IsName("move"));
		Commands.Execute(end_event);
		PlayerLoop.Run(1f);	// the clear panel's button shows after its fade
		Assert.True(ClearShown);
	}

	[Fact]
	public void Stage12SwordBreaksTheWallAfterTheCodeAndTheClearIsSavedBeforeStage13()
	{
		PlayStage("Stage12", @"BtnItemSelect ItemBox1
			BtnItemSelect ItemBox1
			CaneDisassembly
			BtnClose
			OnInput
			OnKey 1
			OnKey 2
			OnKey 5
			OnKey 8
			OnKey 7
			OnKey 6
			OnKey 3
			OnKey 0
			wait 1
			BtnItemSelect ItemBox1
			OnDoorBackArt
			OnDoorBackArt
			wait 1");
		Assert.True(ClearShown);
		Commands.Execute("BtnClear");
		Assert.Equal(12, PlayerPrefs.GetInt("StageNo"));
		Assert.Equal("Clear", PlayerPrefs.GetString("ClearStage12"));
		Commands.Execute("BtnNext");
		PlayerLoop.Run(3f);
		Assert.Equal("Stage13", SceneManager.GetActiveScene().name);
		Assert.Empty(PlayerLoop.Exceptions);
	}

	[Fact]
	public void Stage13WrongCodeShowsTheNgLampThenTheCodeOpensTheBoxAndTheOwlGivesTheKey()
	{
		PlayStage("Stage13", @"BtnItemSelect ItemBox1
			BtnItemSelect ItemBox1
			OnUpCane
			BtnClose
			OnArmor
			OnUpArmorSword
			BtnClose
			OnUpItemBox
			OnKey 1 x5");
		var input = Object.FindObjectOfType<InputSt13>();
		input.OnOkKey();
		Assert.True(input.nglamp.activeSelf);
		Taps(@"OnKey 4
			OnKey 0
			OnKey 2
			OnKey 5
			OnKey 1
			OnOkKey
			wait 1
			OnItemFeed
			BtnClose
			OnBait
			BtnItemSelect ItemBox4
			OnUpBait
			wait 3
			BtnClose
			OnBait
			BtnClose
			OnBait
			BtnClose
			OnClearDoor");
		ClipEndsInClear(Object.FindObjectOfType<Manager13>().door, "DoorAnimaEnd");
		Assert.Empty(PlayerLoop.Exceptions);
	}

	[Fact]
	public void Stage14ScrewsFreeTheGlobeAndTheSequenceWithItsLastPressHeldOpensTheFireplace()
	{
		PlayStage("Stage14", @"OnDesk
			BtnItemSelect ItemBox0
			OnScrewLeft
			OnScrewRight
			OnUpSnowDoom
			BtnClose
			OnInput
			OnKey03
			ReleaseKey03
			OnKey02
			ReleaseKey02
			OnKey02
			ReleaseKey02
			OnKey03
			ReleaseKey03
			OnKey01
			wait 1
			ReleaseKey01");
		Assert.Equal("item_7_snow_globe", Object.FindObjectOfType<ItemManager>().item_sprite[5].spriteName);
		ClipEndsInClear(Object.FindObjectOfType<Manager14>().fireplace, "FirePlaceAnimaEnd");
		Assert.Empty(PlayerLoop.Exceptions);
	}

	[Fact]
	public void Stage15ShieldOnTheArmorGivesTheClockWhoseHandsSetTo7_10_5OpenTheDoorOnce()
	{
		PlayStage("Stage15", @"BtnItemSelect ItemBox1
			OnShield
			BtnClose
			OnArmor
			wait 4
			BtnClose
			OnItemClock
			OnUpItemClock
			OnYellowBtn x7
			OnRedBtn x10
			OnBlueBtn x5
			OnYellowBtn x12
			wait 1
			BtnClose
			ClearDoor");
		// the hands passed the answer twice, yet only one clock was handed out and the door took it
		Assert.DoesNotContain((int)ItemIndex.懐中時計_針なし５時３５分_開発要１, Object.FindObjectOfType<ItemManager>().box_state);
		ClipEndsInClear(Object.FindObjectOfType<Manager15>().door, "DoorAnimaEnd");
		Assert.Empty(PlayerLoop.Exceptions);
	}

	[Fact]
	public void Stage16PlateFilledAtTheTapFreezesInTheFridgeAndTheIceOpensTheDoor()
	{
		PlayStage("Stage16", @"OnWater
			OnUpWater
			BtnItemSelect ItemBox2
			OnUpWaterPlate
			wait 2
			BtnClose
			OnRrefrigerator
			BtnItemSelect ItemBox0
			OnTopScrew
			OnBottomScrew
			OnUpRrefrigerator
			BtnItemSelect ItemBox2
			OnUpRrefrigerator
			OnUpRrefrigerator
			OnUpRrefrigerator
			OnIcePlate
			BtnClose
			OnHollow
			OnUpHollow");
		ClipEndsInClear(Object.FindObjectOfType<Manager16>().door, "DoorAnimaEnd");
		Assert.Empty(PlayerLoop.Exceptions);
	}
}
