/*
 * Checks the game's persistence helpers: encrypted PlayerPrefs through Crypt, MyPlayerPrefs
 * restored from its file, the Flag set and DataFile's download and rewrite of stage data. A new
 * launch is modelled by PlayerLoop.Reset followed by rerunning a static constructor through
 * TypeInitializer.Invoke.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class SavingTests : Play
{
	[Fact]
	public void CryptStoresKeyAndValueEncryptedAndReadsThemBack()
	{
		Crypt.SetString("クッキー", "abc123");
		Crypt.SetInt("count", 7);
		PlayerPrefs.Save();
		PlayerLoop.Reset();
		// The plain key is absent because Crypt encrypts the key too, and GetRaw shows that the
		// stored value differs from the plain one.
		Assert.False(PlayerPrefs.HasKey("クッキー"));
		Assert.NotEqual("abc123", Crypt.GetRaw("クッキー"));
		Assert.Equal("abc123", Crypt.GetString("クッキー", "none"));
		Assert.Equal(7, Crypt.GetInt("count", 0));
		// A key never set returns the given default.
		Assert.Equal("none", Crypt.GetString("missing", "none"));
	}

	[Fact]
	public void MyPlayerPrefsValuesComeBackFromTheSavedFile()
	{
		MyPlayerPrefs.SetInt("score", 12);
		MyPlayerPrefs.SetFloat("volume", 0.5f);
		MyPlayerPrefs.SetBoolean("sound", true);
		MyPlayerPrefs.SetString("name", "player");
		MyPlayerPrefs.SetValue("coins", 5000000000L);
		MyPlayerPrefs.SetValue("ratio", 0.25);
		MyPlayerPrefs.Flush();
		PlayerLoop.Reset();
		// Rerunning the static constructor makes MyPlayerPrefs read its saved file again.
		typeof(MyPlayerPrefs).TypeInitializer.Invoke(null, null);
		Assert.Equal(12, MyPlayerPrefs.GetInt("score"));
		Assert.Equal(0.5f, MyPlayerPrefs.GetFloat("volume"));
		Assert.True(MyPlayerPrefs.GetBoolean("sound"));
		Assert.Equal("player", MyPlayerPrefs.GetString("name"));
		Assert.Equal(5000000000L, MyPlayerPrefs.GetValue<long>("coins"));
		Assert.Equal(0.25, MyPlayerPrefs.GetValue<double>("ratio"));

		// A key deleted in a later session stays gone.
		MyPlayerPrefs.DeleteKey("name");
		MyPlayerPrefs.Flush();
		PlayerLoop.Reset();
		typeof(MyPlayerPrefs).TypeInitializer.Invoke(null, null);
		Assert.False(MyPlayerPrefs.HasKey("name"));
	}

	/// <summary>
	/// Max marks the count passed to Flag, so three flags exist: Open, Locked and Broken.
	/// </summary>
	enum Door { Open, Locked, Broken, Max }

	[Fact]
	public void FlagReportsEveryMemberTheLastOneToo()
	{
		var flags = new Flag<Door>(Door.Max);
		flags.OnFlag(Door.Broken);
		flags.OnFlag(Door.Open);
		flags.OffFlag(Door.Open);
		// Broken, the last member before Max, must be reported; Open was raised and then cleared.
		Assert.Equal(new[] { false, false, true }, flags.GetFlags());
	}

	[Fact]
	public void DataFileDownloadsStageDataWhereItLoadsAndSavesIt()
	{
		var server = new GameServerStub.GameServer();
		int port = GameServerStub.GameServer.FreePort();
		server.Start(port);
		// The download names the game's own URL, while GAME_SERVER points the request at the local
		// server.
		Environment.SetEnvironmentVariable("GAME_SERVER", "http://127.0.0.1:" + port);
		var loader = new GameObject("data").AddComponent<DataFile>();
		loader.StartCoroutine(DataFile.StageDownLoad("https://game-server.example/trick/StageData.txt"));
		PlayerLoop.Run(0.1f);
		server.Stop();
		// DataLoad reads back the file that the download wrote.
		DataFile.DataLoad();
		Assert.Equal("1", DataFile.GetData("stage"));
		DataFile.SetData("stage", "3");
		DataFile.Create();
		// Create writes the pairs as a query string, e.g. score=0&stage=3, under the data folder's
		// StageData directory.
		Assert.Equal("score=0&stage=3", File.ReadAllText(Path.Combine(data, "StageData", "StageData.txt")));
	}
}
