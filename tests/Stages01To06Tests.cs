/*
 * Plays stages one to six from load to their clear and checks the state each step leaves behind.
 * PlayStage loads a scene, runs a tap list, then returns the scene's GameManager, and later steps
 * go through Tap or Commands.Execute on the same scene. Most tests end by checking the door
 * animator with ClipEndsInClear. Every test ends by asserting that the player loop recorded no
 * exception.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class Stages01To06Tests : Play
{
	/// <summary>
	/// Returns the manager as the base GameManager, so the tests reach stage-specific fields by
	/// casting or by reflection. The lookup runs only after all taps, so it finds whatever manager
	/// the scene holds at that point.
	/// </summary>
	static GameManager PlayStage(string stage, string taps)
	{
		Load(stage);
		Tap(taps);
		return Object.FindObjectOfType<GameManager>();
	}

	[Fact]
	public void Stage01StartsWithItsBarsUnblockedMovesBetweenItsScreensAndOpensAndClosesACloseUp()
	{
		// One tap right puts the view on screen 1, and from there two moves left reach screen 2,
		// as the asserts below check.
		var game = PlayStage("Stage01", "BtnMoveRight");
		// Both toolbars being visible with the blocker inactive means input is open right after
		// the load.
		Assert.True(game.ui.tool.move.obj.activeSelf && game.ui.tool.action.obj.activeSelf);
		Assert.False(game.ui.ui_blocker.activeSelf);
		Assert.Equal(1, game.screen.now_staget);
		Commands.Execute("BtnMoveLeft");
		Commands.Execute("BtnMoveLeft");
		Assert.Equal(2, game.screen.now_staget);
		Commands.Execute("EventManager.UpscreenShow Up_01");
		Assert.True(game.up_screen.isUp);
		Commands.Execute("BtnClose");
		Assert.False(game.up_screen.isUp);
		Assert.Empty(PlayerLoop.Exceptions);
	}

	[Fact]
	public void Stage02ShowsTheMagnifierWithItsItemAndOpensTheDoorOnCode6541()
	{
		// The magnifier is selected from item slot 0 and tapped, and the 'glass' object must exist
		// while it is held, before the release below.
		var game = PlayStage("Stage02", "BtnItemSelect ItemBox0\nHandGlassMove.OnTap");
		Assert.True(GameObject.Find("glass") != null);
		Tap("HandGlassMove.OnRelease", "OnKey 6", "OnKey 5", "OnKey 4", "OnKey 1", "wait 1");
		// GetField looks up a public instance field named door on the manager's runtime type. If
		// that type had no such field, GetValue would throw on the null FieldInfo instead of an
		// assertion failing.
		ClipEndsInClear((Animator)game.GetType().GetField("door").GetValue(game));
		Assert.Empty(PlayerLoop.Exceptions);
	}

	[Fact]
	public void Stage03OpensTheLeftDoorOnTheCodeAndTheForkOnThePedestalClearsItThenSavesAndGoesOn()
	{
		var game = PlayStage("Stage03", @"OnTable
			OnFork
			BtnClose
			OnInput
			OnPush01
			OnPush02 x3
			OnPush01
			KeyOk
			wait 1
			BtnMoveLeft
			OnPedestal
			OnUpPedestal
			wait 1");
		Assert.Equal(2, game.screen.now_staget);
		ClipEndsInClear((Animator)game.GetType().GetField("door").GetValue(game));
		Commands.Execute("BtnClear");
		// Pressing clear stores 3 under StageNo and "Clear" under ClearStage3. BtnNext then needs
		// three seconds of run time before Stage04 is the active scene.
		Assert.Equal(3, PlayerPrefs.GetInt("StageNo"));
		Assert.Equal("Clear", PlayerPrefs.GetString("ClearStage3"));
		Commands.Execute("BtnNext");
		PlayerLoop.Run(3f);
		Assert.Equal("Stage04", SceneManager.GetActiveScene().name);
		Assert.Empty(PlayerLoop.Exceptions);
	}

	[Fact]
	public void Stage04ShowsTheNgLampOnAWrongCodeAndOpensTheDoorOn1581()
	{
		var game = PlayStage("Stage04", "OnKey 1\nOnKey 2\nOnKey 3");
		var input = Object.FindObjectOfType<InputSt04>();
		// The fourth press calls OnKey directly with the key at index 4, which completes a wrong
		// four-key code after 1, 2 and 3.
		input.OnKey(input.keys[4].gameObject);
		PlayerLoop.Run(0.3f);
		// The NG lamp is lit 0.3 s after the wrong code and off again a second later, while the
		// door never enters its move state.
		Assert.True(input.nglamp.activeSelf);
		PlayerLoop.Run(1f);
		Assert.False(input.nglamp.activeSelf);
		Assert.False(((Manager04)game).door.GetCurrentAnimatorStateInfo(0).IsName("move"));
		Tap("OnKey 1", "OnKey 5", "OnKey 8", "OnKey 1", "wait 1");
		ClipEndsInClear((Animator)game.GetType().GetField("door").GetValue(game));
		Assert.Empty(PlayerLoop.Exceptions);
	}

	[Fact]
	public void Stage05LevelsTheBalanceWithTheVesselFilledTwiceAfterTheSafeCode8699()
	{
		// The repeat counts 8, 6, 9 and 9 on the four safe buttons enter the code 8699 named in
		// the test. The vessel is then filled at the fauset twice before the balance is used.
		var game = PlayStage("Stage05", @"OnSafe
			OnSafeLid
			OnBtn00 x8
			OnBtn01 x6
			OnBtn02 x9
			OnBtn03 x9
			wait 1
			OnItemVessel
			BtnClose
			OnWater
			OnUpFauset
			OnUpWater
			wait 2
			BtnClose
			OnWater
			OnUpFauset
			wait 2
			BtnClose
			OnBalance
			OnUpBalance
			wait 2");
		Assert.True(((Manager05)game).balance02.activeSelf);
		ClipEndsInClear((Animator)game.GetType().GetField("door").GetValue(game));
		Assert.Empty(PlayerLoop.Exceptions);
	}

	[Fact]
	public void Stage06GetsTheBallFromThePinballAndTheFlagFromTheDrawerThenTheArmorCode2020021OpensTheDoor()
	{
		// The armor taps 2, 0, 2, 0, 0, 2, 1 enter the code 2020021 named in the test.
		var game = PlayStage("Stage06", @"OnPinball
			OnPinballBtn
			wait 1
			ReleasePinballBtn
			PinballMoveFinished
			BtnClose
			OnDrawer
			OnUpDrawerBall
			wait 1
			OnItemFlag
			BtnClose
			OnArmor 2
			OnArmor 0
			OnArmor 2
			OnArmor 0
			OnArmor 0
			OnArmor 2
			OnArmor 1
			wait 1");
		// After the pinball and drawer steps, the first item slot holds item index 15.
		Assert.Equal(15, game.item.box_state[0]);
		ClipEndsInClear((Animator)game.GetType().GetField("door").GetValue(game));
		Assert.Empty(PlayerLoop.Exceptions);
	}
}
