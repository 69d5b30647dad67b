// Stand-in for Unity's Application, Screen, SystemInfo, Handheld, Resources, TextAsset and ScriptableObject:
// an Android phone with no assets.
using System;
using System.IO;

namespace UnityEngine
{
	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }
	public enum SystemLanguage { Chinese = 6, English = 10, French = 14, German = 15, Japanese = 22, Korean = 23, Unknown = 42 }
	public enum AndroidActivityIndicatorStyle { DontShow = -1, Large = 0, InversedLarge = 1, Small = 2, InversedSmall = 3 }

	public static class Application
	{
		// The folder in env GAME_DATA, else ~/.escapegame; created when read.
		public static string persistentDataPath
		{
			get
			{
				string p = Environment.GetEnvironmentVariable("GAME_DATA");
				if (string.IsNullOrEmpty(p)) p = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".escapegame");
				Directory.CreateDirectory(p);
				return p;
			}
		}
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		// Env GAME_LANG names a SystemLanguage (e.g. English); default Japanese.
		public static SystemLanguage systemLanguage
		{
			get
			{
				SystemLanguage l;
				string s = Environment.GetEnvironmentVariable("GAME_LANG");
				return !string.IsNullOrEmpty(s) && Enum.TryParse(s, true, out l) ? l : SystemLanguage.Japanese;
			}
		}
		public static void OpenURL(string url) { Console.WriteLine("url: " + url); }
		// Unity writes a relative file name under persistentDataPath on a phone, once the frame has ended
		// (PlayerLoop writes it after the end-of-frame coroutines); here the frame is blank.
		internal static string screenshot;
		public static void CaptureScreenshot(string filename)
		{
			screenshot = Path.IsPathRooted(filename) ? filename : Path.Combine(persistentDataPath, filename);
		}
		internal static void WriteScreenshot()
		{
			if (screenshot != null) File.WriteAllBytes(screenshot, new Texture2D(Screen.width, Screen.height).EncodeToPNG());
			screenshot = null;
		}
		public static void LoadLevel(string name) { SceneManagement.SceneManager.LoadScene(name); }
	}

	public static class Screen
	{
		// Portrait phone; the host may set other sizes.
		public static int width = 640;
		public static int height = 1136;
	}

	public static class SystemInfo
	{
		public static string deviceModel = "Android stand-in";
	}

	// The activity indicator is the device's spinner; nothing to show here.
	public static class Handheld
	{
		public static void SetActivityIndicatorStyle(AndroidActivityIndicatorStyle style) { }
		public static void StartActivityIndicator() { }
		public static void StopActivityIndicator() { }
	}

	// A data asset; the host/tests make one with CreateInstance and fill its fields.
	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject, new() { return new T(); }
		public static ScriptableObject CreateInstance(Type type) { return (ScriptableObject)Activator.CreateInstance(type); }
	}

	public class TextAsset : Object
	{
		public string text { get; set; }
	}

	// No asset bundle is here: every load answers null.
	public static class Resources
	{
		public static Object Load(string path) { return null; }
		public static AsyncOperation UnloadUnusedAssets() { var op = new AsyncOperation(); op.SetDone(); return op; }
	}
}
