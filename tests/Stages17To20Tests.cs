using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// Stages 17-20 played through host/'s scenes from their start to the clear (jobs 28-31), and the endings (job 5).
public class Stages17To20Tests : Play
{
	readonly TextWriter console = Console.Out;
	readonly StringWriter printed = new StringWriter();

	public Stages17To20Tests() { Console.SetOut(printed); }

	public override void Dispose()
	{
		Console.SetOut(console);
		base.Dispose();
	}

	[Fact]
	public void Stage17BricksPlateAndCode1581NotAWrongOneOpenTheDoorAndNextLoadsStage18()
	{
		Load("Stage17");
		Tap("OnTableWall", "OnUpLengaLeft", "OnUpLengaRight", "BtnItemSelect ItemBox2", "OnUpTableWall", "wait 4",
			"InputSt17.OnKey 1", "InputSt17.OnKey 5", "InputSt17.OnKey 8");
		var input = UnityEngine.Object.FindObjectOfType<InputSt17>();
		input.OnKey(input.keys[2].gameObject);
		PlayerLoop.Run(0.2f);
		Assert.True(input.nglamp.activeSelf);
		Tap("InputSt17.OnKey 1", "InputSt17.OnKey 5", "InputSt17.OnKey 8", "InputSt17.OnKey 1", "DoorAnimaEnd", "wait 2");
		Assert.True(ClearShown);
		Tap("BtnClear", "wait 2");
		Assert.Equal(new[] { 17, 17, 17 }, new[] { "StageNo", "StageNo17", "MyScore" }.Select(k => PlayerPrefs.GetInt(k)));
		Assert.Equal("Clear", PlayerPrefs.GetString("ClearStage17"));
		Tap("BtnNext", "wait 3");
		Assert.Equal("Stage18", Active);
		Assert.NotNull(UnityEngine.Object.FindObjectOfType<Manager18>());
		Assert.Empty(PlayerLoop.Exceptions);
	}

	[Fact]
	public void Stage18DriverTipsShelfPin2130AndStandBoxOpenTheDoor()
	{
		Load("Stage18");
		// Items: 0 driver (plus tip), 1 cane, 2 box, 3 jigsaw; then 4 minus tip, 5 stand box; taking the driver apart
		// gives the plus tip (0) and the handle (6); the minus driver goes to 4 and the opened box (39) to 5.
		Tap("OnPedestal", "OnItemDriver_Minus", "BtnClose", "BtnItemSelect ItemBox0", "OnShelf", "OnUpShelfScrew", "OnUpShelf true",
			"OnBox", "BtnClose", "BtnItemSelect ItemBox0", "BtnItemSelect ItemBox0", "OnPlus_Driver", "BtnClose",
			"BtnItemSelect ItemBox4", "OnDriver_Handle", "BtnClose",
			"OnShelf", "BtnItemSelect ItemBox5", "SetShelfBox", "KeySet 0", "KeySet 1", "KeySet 2", "KeySet 3", "BtnClose",
			"BtnItemSelect ItemBox5", "OnPedestal", "SetStandBox");
		var game = UnityEngine.Object.FindObjectOfType<Manager18>();
		Assert.False(game.stand_box_lock.activeSelf);	// the stand's screw is still in
		Tap("BtnClose", "BtnItemSelect ItemBox4", "OnPedestal", "OnUpStandScrew", "BtnClose", "OnShelf");
		Assert.DoesNotContain(game.Pin_01_stand.Concat(game.Pin_02_stand).Concat(game.Pin_03_stand).Concat(game.Pin_04_stand), pin => pin.activeSelf);
		Tap("KeySet 2", "KeySet 1", "KeySet 3", "KeySet 0", "BtnClose",
			"BtnItemSelect ItemBox5", "OnPedestal", "SetStandBox", "wait 2", "DoorAnimaEnd", "wait 2");
		Assert.False(game.shelfdriver.activeSelf);	// the shelf's screw took the plus tip
		Assert.True(ClearShown);
		Assert.Empty(PlayerLoop.Exceptions);
	}

	[Fact]
	public void Stage19TilesBellBallAndGearOpenTheWallDoor()
	{
		Load("Stage19");
		Tap("OnLeftBook01", "OnLeftBook02", "OnLeftBookShelf", "OnRightBook01", "OnRightBook02", "OnRightBookShelf", "OnGlass", "BtnClose",
			"OnUpCane", "BtnClose", "BtnItemSelect ItemBox1", "OnArtBreak", "BtnClose", "OnPuzzleUp");
		// Tiles to the turns 210321032103.
		for (int tile = 0; tile < 12; tile++)
			for (int turn = 0; turn < "210321032103"[tile] - '0'; turn++) Tap("TogglePuzzle " + tile);
		Tap("wait 4", "OnBellChain", "wait 5", "OnBallGet", "BtnClose", "BtnItemSelect ItemBox6", "OnBallUse", "wait 5",
			"OnGearGet", "BtnClose", "BtnItemSelect ItemBox6", "OnGearUse", "wait 4");
		Assert.True(ClearShown);
		Assert.Empty(PlayerLoop.Exceptions);
	}

	[Fact]
	public void Stage20OpensOn178NotOnAWrongTripleAndAfterItNextAsksForStage21WhileTheEndingsLoadThroughSceneMove()
	{
		Load("Stage20");
		var box = UnityEngine.Object.FindObjectOfType<BoxInputSt20>();
		Tap("BoxInputSt20.OnKey Btn02", "BoxInputSt20.OnKey Btn07");
		box.OnKey(box.btns[8]);
		Assert.True(box.nglamp.activeSelf && !box.oklamp.activeSelf);
		Tap("BoxInputSt20.OnKey Btn08", "BoxInputSt20.OnKey Btn01", "BoxInputSt20.OnKey Btn07", "DoorAnimaEnd", "wait 2");
		Assert.True(ClearShown);
		// The code's Next after stage 20 asks for "Stage21", which the game has not.
		Tap("BtnClear", "wait 2", "BtnNext", "wait 3");
		Assert.Contains("Scene 'Stage21' couldn't be loaded", printed.ToString());

		// The endings, each reached through EventManager.SceneMove; their buttons lead to the stage select and title.
		SceneManager.LoadScene("Select");
		PlayerLoop.Run(3);
		foreach (var end in new[] { "HalfEnd HalfEnd BtnSelect Select", "Normal NormalEnd BtnSelect Select", "True TrueEnd BtnTitle Title" })
		{
			var step = end.Split(' ');
			var events = UnityEngine.Object.FindObjectOfType<EventManager>();
			events.StartCoroutine(events.SceneMove(step[0]));
			PlayerLoop.Run(3);
			Assert.Equal(step[1], Active);
			Tap(step[2], "wait 2");
			Assert.Equal(step[3], Active);
		}
		Assert.Empty(PlayerLoop.Exceptions);
	}
}
