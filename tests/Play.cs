// Test helper: each test starts from an empty world with its own data folder.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

public abstract class Play : IDisposable
{
	protected readonly string data = Path.Combine(Path.GetTempPath(), "escape-test-" + Guid.NewGuid().ToString("N"));

	protected Play()
	{
		Environment.SetEnvironmentVariable("GAME_DATA", data);
		Environment.SetEnvironmentVariable("GAME_SERVER", null);
		PlayerLoop.Reset();
	}

	public virtual void Dispose()
	{
		PlayerLoop.Reset();
		try { Directory.Delete(data, true); } catch (IOException) { }
	}

	// Loads a scene through host/'s scene building, as the game does, and lets its start run.
	protected static void Load(string scene, float seconds = 6f)
	{
		Scenes.Register();
		SceneManager.LoadScene(scene);
		PlayerLoop.Run(seconds);
	}

	// Types the player's taps, one an argument or a line; "OnKey01 x4" taps four times.
	protected static void Tap(params string[] taps)
	{
		foreach (var line in taps.SelectMany(t => t.Split('\n')).Select(l => l.Trim()).Where(l => l.Length > 0))
		{
			int times, x = line.LastIndexOf(" x");
			if (x > 0 && int.TryParse(line.Substring(x + 2), out times)) for (int i = 0; i < times; i++) Commands.Execute(line.Substring(0, x));
			else Commands.Execute(line);
		}
	}

	// PreStageClear reached: the clear panel and its button shown.
	protected static bool ClearShown
	{
		get
		{
			var clear = UnityEngine.Object.FindObjectOfType<UIManager>().clear;
			return clear.obj.activeInHierarchy && clear.btn_clear.activeInHierarchy;
		}
	}

	protected static string Active { get { return SceneManager.GetActiveScene().name; } }

	// The stage's clip has started; its end event, typed as the clip sends it, shows the clear panel.
	protected static void ClipEndsInClear(Animator clip, string end_event = "DoorAnimaEnd")
	{
		Assert.True(clip.GetCurrentAnimatorStateInfo(0).IsName("move"));
		Assert.False(ClearShown);
		Commands.Execute(end_event);
		PlayerLoop.Run(1f);
		Assert.True(ClearShown);
	}
}
