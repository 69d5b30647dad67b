/*
 * Plays stages twelve to sixteen from load to their clear, each test feeding one newline-separated
 * command list to Tap. Wrong codes are entered by calling the input component directly, and the
 * lamp this lights is checked before the right code is tapped. The end is checked either through
 * ClipEndsInClear on the door or fireplace animator, or through the clear screen. Stage 12 also
 * checks that clearing saves its number and that next loads Stage13.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class Stages12To16Tests : Play
{
	[Fact]
	public void Stage12SwordBreaksTheWallAfterTheCodeAndTheClearIsSavedBeforeStage13()
	{
		// Slot 1 is selected twice before the cane is taken apart. The eight keys 1, 2, 5, 8, 7,
		// 6, 3, 0 are the code, after which slot 1 is used twice on the door's back art.
		Load("Stage12"); Tap(@"BtnItemSelect ItemBox1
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
		// Clearing stores 12 under StageNo and "Clear" under ClearStage12, and three seconds after
		// BtnNext the active scene is Stage13.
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
		Load("Stage13"); Tap(@"BtnItemSelect ItemBox1
			BtnItemSelect ItemBox1
			OnUpCane
			BtnClose
			OnArmor
			OnUpArmorSword
			BtnClose
			OnUpItemBox
			OnKey 1 x5");
		var input = Object.FindObjectOfType<InputSt13>();
		// Five presses of key 1 followed by a direct OnOkKey call make a wrong code, so the NG
		// lamp must be lit at once.
		input.OnOkKey();
		Assert.True(input.nglamp.activeSelf);
		// The right code 4, 0, 2, 5, 1 follows. The feed is then set on the bait with slot 4
		// selected, and after the bait is tapped again the door is used.
		Tap(@"OnKey 4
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
		ClipEndsInClear(Object.FindObjectOfType<Manager13>().door);
		Assert.Empty(PlayerLoop.Exceptions);
	}

	[Fact]
	public void Stage14ScrewsFreeTheGlobeAndTheSequenceWithItsLastPressHeldOpensTheFireplace()
	{
		// Each key is released straight after its press except the last key 01, which is held for
		// a second before release.
		Load("Stage14"); Tap(@"OnDesk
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
		// Once the screws are out and the globe is taken, item slot 5 shows the snow globe sprite.
		Assert.Equal("item_7_snow_globe", Object.FindObjectOfType<ItemManager>().item_sprite[5].spriteName);
		ClipEndsInClear(Object.FindObjectOfType<Manager14>().fireplace, "FirePlaceAnimaEnd");
		Assert.Empty(PlayerLoop.Exceptions);
	}

	[Fact]
	public void Stage15ShieldOnTheArmorGivesTheClockWhoseHandsSetTo7_10_5OpenTheDoorOnce()
	{
		// Yellow, red and blue are pressed 7, 10 and 5 times to set 7:10:5, then yellow twelve
		// more times before the door is used.
		Load("Stage15"); Tap(@"BtnItemSelect ItemBox1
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
		ClipEndsInClear(Object.FindObjectOfType<Manager15>().door);
		Assert.Empty(PlayerLoop.Exceptions);
	}

	[Fact]
	public void Stage16PlateFilledAtTheTapFreezesInTheFridgeAndTheIceOpensTheDoor()
	{
		// The plate filled at the water goes into the fridge once slot 0 has taken out its two
		// screws. The fridge close-up is tapped three more times before the ice plate is taken.
		Load("Stage16"); Tap(@"OnWater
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
		ClipEndsInClear(Object.FindObjectOfType<Manager16>().door);
		Assert.Empty(PlayerLoop.Exceptions);
	}
}
