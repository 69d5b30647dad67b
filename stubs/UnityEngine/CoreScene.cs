// Stand-in for UnityEngine.SceneManagement: scenes are built by the scene builder that the start registers
// (PlayerLoop.SceneBuilder); loads take effect at the next frame, as in Unity.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single, Additive }

	public struct Scene
	{
		internal int handle;
		internal Scene(int handle) { this.handle = handle; }
		public string name { get { return SceneManager.NameOf(handle); } }
		/// <summary>
		/// In this stub the path is always built as Assets/Scenes/&lt;name&gt;.unity, whereas Unity
		/// gives the asset path where the scene really lies.
		/// </summary>
		public string path { get { return "Assets/Scenes/" + name + ".unity"; } }
		public int buildIndex { get { return PlayerLoop.SceneNames.IndexOf(name); } }
		public bool isLoaded { get { return SceneManager.loaded.Contains(handle); } }
		public GameObject[] GetRootGameObjects()
		{
			int h = handle;
			return GameObject.all.Where(g => g.transform.parent == null && g.scene_in.handle == h).ToArray();
		}
		public override bool Equals(object other) { return other is Scene && ((Scene)other).handle == handle; }
		public override int GetHashCode() { return handle; }
		public static bool operator ==(Scene a, Scene b) { return a.handle == b.handle; }
		public static bool operator !=(Scene a, Scene b) { return a.handle != b.handle; }
	}

	public static class SceneManager
	{
		class Load { public string name; public LoadSceneMode mode; public AsyncOperation op; }

		static readonly Dictionary<int, string> names = new Dictionary<int, string>();
		internal static readonly List<int> loaded = new List<int>();
		static readonly List<Load> loads = new List<Load>();
		static int next_handle = 1, active_handle, building_handle;
		internal static readonly Scene dont_destroy_scene = new Scene(-1);

		public static event Action<Scene, LoadSceneMode> sceneLoaded;
		public static event Action<Scene> sceneUnloaded;

		static SceneManager() { ResetScenes(); }

		internal static string NameOf(int handle) { string n; return names.TryGetValue(handle, out n) ? n : ""; }

		internal static void ResetScenes()
		{
			names.Clear();
			loaded.Clear();
			loads.Clear();
			names[-1] = "DontDestroyOnLoad";
			active_handle = NewScene("Untitled");
			building_handle = 0;
		}

		static int NewScene(string name)
		{
			int h = next_handle++;
			names[h] = name;
			loaded.Add(h);
			return h;
		}

		internal static Scene scene_for_new_objects { get { return new Scene(building_handle != 0 ? building_handle : active_handle); } }

		public static int sceneCount { get { return loaded.Count; } }
		public static Scene GetActiveScene() { return new Scene(active_handle); }
		public static bool SetActiveScene(Scene scene) { if (!scene.isLoaded) return false; active_handle = scene.handle; return true; }
		public static Scene GetSceneAt(int index) { return new Scene(loaded[index]); }
		public static Scene GetSceneByName(string name) { return new Scene(loaded.FirstOrDefault(h => names[h] == name)); }

		public static void LoadScene(string sceneName) { LoadScene(sceneName, LoadSceneMode.Single); }
		public static void LoadScene(int sceneBuildIndex) { LoadScene(PlayerLoop.SceneNames[sceneBuildIndex], LoadSceneMode.Single); }
		public static void LoadScene(string sceneName, LoadSceneMode mode) { loads.Add(new Load { name = sceneName, mode = mode }); }
		public static AsyncOperation LoadSceneAsync(string sceneName) { return LoadSceneAsync(sceneName, LoadSceneMode.Single); }
		public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) { return LoadSceneAsync(PlayerLoop.SceneNames[sceneBuildIndex], LoadSceneMode.Single); }
		public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
		{
			var op = new AsyncOperation();
			loads.Add(new Load { name = sceneName, mode = mode, op = op });
			return op;
		}

		public static bool UnloadScene(string sceneName) { return UnloadScene(GetSceneByName(sceneName)); }
		public static bool UnloadScene(int sceneBuildIndex) { return UnloadScene(PlayerLoop.SceneNames[sceneBuildIndex]); }
		public static bool UnloadScene(Scene scene)
		{
			if (!scene.isLoaded) return false;
			foreach (var go in scene.GetRootGameObjects()) PlayerLoop.DestroyNow(go);
			loaded.Remove(scene.handle);
			if (active_handle == scene.handle && loaded.Count > 0) active_handle = loaded[0];
			if (sceneUnloaded != null) sceneUnloaded(scene);
			return true;
		}

		// 予約された読み込みを行う (フレームの頭で呼ばれる)
		internal static void ProcessLoads()
		{
			while (loads.Count > 0)
			{
				var load = loads[0];
				if (load.op != null && !load.op.allowSceneActivation) return;
				loads.RemoveAt(0);
				// When the scene name list is empty, this stub loads any name; Unity refuses any
				// scene that is not in the build settings.
				if (PlayerLoop.SceneBuilder == null || (PlayerLoop.SceneNames.Count > 0 && !PlayerLoop.SceneNames.Contains(load.name)))
				{
					Debug.LogError("Scene '" + load.name + "' couldn't be loaded because it has not been added to the build settings");
					if (load.op != null) load.op.SetDone();
					continue;
				}
				if (load.mode == LoadSceneMode.Single)
				{
					foreach (var go in GameObject.all.ToArray())
						if (go.transform.parent == null && go.scene_in.handle != -1) PlayerLoop.DestroyNow(go);
					// Scenes dropped by a Single load raise no sceneUnloaded event in this stub,
					// whereas Unity raises it for each scene such a load unloads.
					loaded.Clear();
				}
				int h = NewScene(load.name);
				if (load.mode == LoadSceneMode.Single) active_handle = h;
				building_handle = h;
				try { PlayerLoop.Deferred(() => PlayerLoop.SceneBuilder(load.name)); }
				finally { building_handle = 0; }
				if (load.mode == LoadSceneMode.Single) Time.level_load_time = Time.time;
				if (load.op != null) load.op.SetDone();
				if (sceneLoaded != null) sceneLoaded(new Scene(h), load.mode);
			}
		}
	}
}
