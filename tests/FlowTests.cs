/*
 * Drives the game from Title through its scene changes and checks how the save system records a
 * stage's chapter. It relies on Play's Load, on PlayerLoop.Run advancing simulated time, and on
 * Commands.Execute standing in for the player's taps.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class FlowTests : Play
{
	[Fact]
	public void TitleOpensTheOpeningOnceThenTheTapsAndSelectLeadIntoTheStages()
	{
		Load("Title");
		Commands.Execute("OnStartBtn");	// a second passes; the fade-out, two coroutines down, waits two
		// 0.9 s is before the change to Opening and 0.9 + 0.2 = 1.1 s is after it, so the two
		// checks bracket the moment it happens.
		PlayerLoop.Run(0.9f);
		Assert.Equal("Title", Active);
		PlayerLoop.Run(0.2f);
		Assert.Equal("Opening", Active);
		// Three taps, each after 4 s, step through the opening; the following 5 s let it finish in
		// Stage01.
		for (int i = 0; i < 3; i++) { PlayerLoop.Run(4f); Commands.Execute("OnTapBtn"); }
		PlayerLoop.Run(5f);
		Assert.Equal("Stage01", Active);

		// Once the opening has played, Start leads to Select instead.
		Load("Title");
		Commands.Execute("OnStartBtn");
		PlayerLoop.Run(3f);
		Assert.Equal("Select", Active);
		PlayerLoop.Run(3f);
		// The command names the handler and the pressed button, so Btn_Select03 picks stage 3.
		Commands.Execute("BtnStageSelect Btn_Select03");
		PlayerLoop.Run(3f);
		Assert.Equal("Stage03", Active);
		// The extra 4 s let the stage's start run before its managers and toolbar are checked.
		PlayerLoop.Run(4f);
		Assert.Equal(3, GameManager.stage_num);
		Assert.True(Object.FindObjectOfType<ScreenManager>() != null);
		Assert.True(Object.FindObjectOfType<UI_Toolbar>().gameObject.activeInHierarchy);
		Assert.Empty(PlayerLoop.Exceptions);
	}

	[Fact]
	public void SimpleSaveSystemKeepsTheChapterOfTheStagePlayed()
	{
		Load("Stage03");
		var save = Object.FindObjectOfType<GameManager>().save;
		GameObject first = new GameObject("first"), second = new GameObject("second");
		// Two chapters, each owning one object as both its stage and init object.
		save.save = new System.Collections.Generic.List<SimpleSaveSystem.SaveData> {
			new SimpleSaveSystem.SaveData { stage_objects = new[] { first }, init_objects = new[] { first } },
			new SimpleSaveSystem.SaveData { stage_objects = new[] { second }, init_objects = new[] { second } },
		};
		save.SaveGame();
		Assert.Equal(1, PlayerPrefs.GetInt("stage03_chapter"));
		// The loop is not run, so only what LoadGame does before its first yield is checked.
		save.StartCoroutine(save.LoadGame(3));
		Assert.False(first.activeSelf);
		Assert.True(second.activeSelf);
	}
}
