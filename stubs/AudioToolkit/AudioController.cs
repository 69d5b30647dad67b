// Stand-in for Audio Toolkit's AudioController and SingletonMonoBehaviour: the sound device prints one line a
// call (`sound: <name>`, `music: <name>`, `sound: stop <name>`, `sound: pause all` ...) and the scene's
// controller keeps what was started and not stopped, the music, and whether all is paused.
using System;
using System.Collections.Generic;
using UnityEngine;

public abstract class SingletonMonoBehaviour<T> : MonoBehaviour where T : MonoBehaviour
{
	static T instance;

	// The scene's object of type T; null when there is none.
	public static T Instance
	{
		get
		{
			if (instance == null) instance = FindObjectOfType<T>();
			return instance;
		}
	}
}

public class AudioController : SingletonMonoBehaviour<AudioController>
{
	public List<string> playing = new List<string>();
	public string music;
	public bool paused;

	public static void Play(string name)
	{
		Console.WriteLine("sound: " + name);
		if (Instance != null) Instance.playing.Add(name);
	}

	public static void PlayMusic(string name)
	{
		Console.WriteLine("music: " + name);
		if (Instance != null) Instance.music = name;
	}

	public static void Stop(string name)
	{
		Console.WriteLine("sound: stop " + name);
		if (Instance == null) return;
		Instance.playing.RemoveAll(n => n == name);
		if (Instance.music == name) Instance.music = null;
	}


	public static void PauseAll(float fadeOut = 0f)
	{
		Console.WriteLine("sound: pause all");
		if (Instance != null) Instance.paused = true;
	}

	public static void UnpauseAll(float fadeIn = 0f)
	{
		Console.WriteLine("sound: unpause all");
		if (Instance != null) Instance.paused = false;
	}
}
