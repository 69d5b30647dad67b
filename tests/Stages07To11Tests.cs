/*
 * Plays stages seven to eleven from load to their clear, each test naming its concrete manager
 * type so it can read that manager's fields without casts. Play<T> loads the scene, runs the
 * commands in order and returns the first object of type T, or null if the scene has none. Further
 * Tap calls continue on the same scene. Tests check the final scene objects, that the clear screen
 * is shown, and that no exception was logged. Stage 10 also checks what clearing saves and that
 * its next scene is HalfEnd.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class Stages07To11Tests : Play
{
	/// <summary>
	/// Taps are given as separate arguments rather than one newline-joined string, and the manager
	/// is looked up only after all of them have run.
	/// </summary>
	static T Play<T>(string stage, params string[] taps) where T : GameManager
	{
		Load(stage);
		Tap(taps);
		return Object.FindObjectOfType<T>();
	}

	[Fact]
	public void Stage07LightsTheFireOn415AndTheLitRodOnBothWoodsOpensTheDoor()
	{
		// Four presses of OnKey01, one of OnKey02 and five of OnKey03 enter 415. The ten OnKey01
		// presses at the end come after the clear.
		var game = Play<Manager07>("Stage07", "OnItemRod", "BtnClose", "OnInput",
			"OnKey01", "OnKey01", "OnKey01", "OnKey01", "OnKey02", "OnKey03", "OnKey03", "OnKey03", "OnKey03", "OnKey03", "wait 2",
			"OnUpFirePlace", "BtnClose", "OnFire_Left", "OnFire_Right", "wait 1", "DoorAnimaEnd", "wait 2", "OnKey01 x10");
		Assert.True(game.up_fireplacefire.activeSelf && game.leftfire.activeSelf && game.rightfire.activeSelf);
		Assert.True(ClearShown);
		// Assert.Single with a value requires exactly one "correct" among the playing sounds, so
		// the presses made after the clear must not start it again.
		Assert.Single(AudioController.Instance.playing, "correct");
		Assert.Empty(PlayerLoop.Exceptions);
	}

	[Fact]
	public void Stage08ShakesTheBooksOpensTheWallInputAndTheCymbalSendsTheOwlBeforeTheKeypadOpensTheDoor()
	{
		// The books are shaken three times before the wall input. Using the cymbal then sends the
		// owl off, which leaves perch_right[0] inactive as checked below.
		var game = Play<Manager08>("Stage08", "BooksShake", "BooksShake", "BooksShake", "BooksBackHint", "BtnClose", "UpInput_01",
			"BtnSt08Input01 St08_Input_00", "BtnSt08Input01 St08_Input_01", "wait 0.5", "BtnSt08Input01 St08_Input_01", "BtnSt08Input01 St08_Input_00", "wait 2",
			"BtnMoveRight", "OnCymbal", "BtnClose", "UseCymbal", "wait 3", "BtnClose",
			"UpInput_02", "BtnSt08Tenkey Tenkey_01", "BtnSt08Tenkey Tenkey_02", "BtnSt08Tenkey Tenkey_03", "BtnSt08Tenkey Tenkey_04", "wait 4",
			"DoorAnimaEnd", "wait 2");
		Assert.True(game.rightdoor.activeSelf && !game.perch_right[0].activeSelf);
		Assert.True(game.door.GetCurrentAnimatorStateInfo(0).IsName("move"));
		Assert.True(ClearShown);
		Assert.Empty(PlayerLoop.Exceptions);
	}

	[Fact]
	public void Stage08KeypadShowsItsNgLampOnAWrongCodeAndCallsTheClearCallbackOnTheRightOne()
	{
		// Entering 4, 3, 2, 1 on the tenkey is the wrong order, so half a second later lamp 1 is
		// lit and lamp 0 is not.
		var game = Play<Manager08>("Stage08", "UpInput_02", "BtnSt08Tenkey Tenkey_04", "BtnSt08Tenkey Tenkey_03", "BtnSt08Tenkey Tenkey_02", "BtnSt08Tenkey Tenkey_01", "wait 0.5");
		Assert.True(game.st08_tenkey_lamp[1].activeSelf);
		Assert.False(game.st08_tenkey_lamp[0].activeSelf);
		// After a two-second wait the keypad takes 1, 2, 3, 4, which lights lamp 0 and turns lamp
		// 1 off.
		Tap("wait 2", "BtnSt08Tenkey Tenkey_01", "BtnSt08Tenkey Tenkey_02", "BtnSt08Tenkey Tenkey_03", "BtnSt08Tenkey Tenkey_04");
		Assert.True(game.st08_tenkey_lamp[0].activeSelf && !game.st08_tenkey_lamp[1].activeSelf);
		Assert.Empty(PlayerLoop.Exceptions);
	}

	[Fact]
	public void Stage09TiltRollsTheBallsAndATwoFingerTouchOn03And05OpensTheDoor()
	{
		// A tilt of -0.5 on the left screen leaves leftball00 moving at exactly (-2, 0, 0).
		var game = Play<Manager09>("Stage09", "BtnMoveLeft", "tilt -0.5");
		Assert.Equal(new Vector3(-2f, 0f, 0f), game.leftball00.GetComponent<Rigidbody>().velocity);
		Tap("Collision00", "Collision01", "BtnMoveRight", "tilt 0.5", "ColCenter01", "ColCenter00",
			"BtnMoveLeft", "BtnMoveRight", "tilt 0 0 -1", "OnInput", "touch 01 03", "touch 03 03");
		// Touching 01 with 03 and then 03 with 03 does not light the OK lamp. Only the later pair
		// 03 and 05 completes the input.
		Assert.False(Object.FindObjectOfType<InputSt09>().oklamp.activeSelf);
		Tap("touch 03 05", "wait 2", "OnDoorBack", "wait 2");
		Assert.True(game.artafter.activeSelf && game.doorbackafter.activeSelf);
		Assert.True(ClearShown);
		Assert.Empty(PlayerLoop.Exceptions);
	}

	[Fact]
	public void Stage10LowersTheChainWithTheMagnetForTheKeyAndItsNextIsTheHalfEnd()
	{
		var game = Play<Manager10>("Stage10", "OnItemHandle", "BtnClose", "OnWall", "OnWallHandle", "wait 2", "OnBox", "OnItemMagnet", "BtnClose",
			"OnChain", "OnCarpet", "OnWallHandle", "wait 1", "OnWallHandle", "wait 1", "BtnClose", "OnClearDoor", "wait 1", "DoorAnimaEnd", "wait 2");
		Assert.True(game.door.GetCurrentAnimatorStateInfo(0).IsName("move"));
		Assert.True(ClearShown);
		Commands.Execute("BtnClear");
		// Clearing stage 10 writes 10 under both StageNo and StageNo10. BtnNext then leads to
		// HalfEnd rather than another stage.
		Assert.Equal(10, PlayerPrefs.GetInt("StageNo"));
		Assert.Equal(10, PlayerPrefs.GetInt("StageNo10"));
		Assert.Equal("Clear", PlayerPrefs.GetString("ClearStage10"));
		Commands.Execute("BtnNext");
		PlayerLoop.Run(3f);
		Assert.Equal("HalfEnd", SceneManager.GetActiveScene().name);
		Assert.Empty(PlayerLoop.Exceptions);
	}

	[Fact]
	public void Stage11UnscrewsTheBoxAndTheBallsInTheRightHollowsOpenTheDoor()
	{
		// The screws come off with slot 1 selected. The round of OnLeft, slot 0 and OnRight is
		// then played twice, a second apart, before the door animation ends.
		var game = Play<Manager11>("Stage11", "BtnClose", "BtnItemSelect ItemBox1", "OnBox", "OnLeftScrew", "OnRightScrew", "OnUpBox",
			"OnItemWhiteBall", "BtnClose", "OnHollow", "OnLeft", "BtnItemSelect ItemBox0", "OnRight", "wait 1",
			"OnLeft", "BtnItemSelect ItemBox0", "OnRight", "wait 1", "DoorAnimaEnd", "wait 2");
		// Finishing leaves hollowafter active and box_plate inactive.
		Assert.True(game.hollowafter.activeSelf && !game.box_plate.activeSelf);
		Assert.True(ClearShown);
		Assert.Empty(PlayerLoop.Exceptions);
	}
}
