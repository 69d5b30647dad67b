// Stand-in for the Unity player's loop: the MonoBehaviour lifecycle (Awake, OnEnable, Start, Update, LateUpdate,
// OnDisable, OnDestroy, OnApplicationPause), coroutines, Invoke, deferred Destroy and scene loads, on simulated
// time (one frame = 1/60 s). The start (host/) and the tests drive it with Step / Run.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class PlayerLoop
	{
		public const float FrameTime = 1f / 60f;
		// シーン名からシーンの中身を組み立てる (Unity のシーンデータの代わり、起動側が登録する)
		public static Action<string> SceneBuilder;
		// シーンのビルド順 (buildIndex と LoadScene(int) のため)
		public static readonly List<string> SceneNames = new List<string>();
		// コールバック内で投げられた例外 (Unity と同じく記録して続ける)
		public static readonly List<Exception> Exceptions = new List<Exception>();

		internal class Invocation { public string method; public float at; public float repeat; }

		static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static int deferring;

		public static void Run(float seconds)
		{
			int frames = Mathf.CeilToInt(seconds / FrameTime - 0.001f);
			for (int i = 0; i < frames; i++) Step();
		}

		public static void Step()
		{
			Time.realtimeSinceStartup += FrameTime;
			Time.deltaTime = FrameTime * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.frameCount++;
			SceneManager.ProcessLoads();
			foreach (var mb in Live())
				if (!mb.started && mb.isActiveAndEnabled)
				{
					mb.started = true;
					var routine = Call(mb, "Start", null, false, true) as IEnumerator;
					if (routine != null) mb.StartCoroutine(routine);
				}
			// FixedUpdate runs exactly once per Step here, even when timeScale is 0, while Unity
			// runs it on its own fixed timestep of scaled time, which can be zero, one or several
			// times per frame.
			Each("FixedUpdate");
			Each("Update");
			foreach (var mb in Live()) RunInvocations(mb);
			foreach (var mb in Live()) foreach (var co in mb.coroutines.ToArray()) co.Tick(false);
			Each("LateUpdate");
			foreach (var mb in Live()) foreach (var co in mb.coroutines.ToArray()) co.Tick(true);
			Application.WriteScreenshot();
			FlushDestroys();
		}

		// アプリの一時停止と再開 (OnApplicationPause)
		public static void ApplicationPause(bool paused)
		{
			foreach (var mb in Live()) if (mb.gameObject.activeInHierarchy) Call(mb, "OnApplicationPause", paused, false, true);
		}

		// 全て消して最初の状態へ (テスト用)。PlayerPrefs は次に読むときファイルから読み直す
		public static void Reset()
		{
			foreach (var go in GameObject.all.ToArray())
			{
				go.destroyed = true;
				foreach (var c in go.components) c.destroyed = true;
			}
			GameObject.all.Clear();
			behaviours.Clear();
			destroys.Clear();
			Exceptions.Clear();
			Time.time = Time.deltaTime = Time.realtimeSinceStartup = Time.level_load_time = 0f;
			Time.frameCount = 0;
			Time.timeScale = 1f;
			SceneBuilder = null;
			Application.screenshot = null;
			SceneNames.Clear();
			SceneManager.ResetScenes();
			PlayerPrefs.Reload();
		}

		// build の中で作られたオブジェクトは、build が終わってから Awake する (シーンの値を入れてから起きるように)
		public static void Deferred(Action build)
		{
			var before = new HashSet<GameObject>(GameObject.all);
			deferring++;
			try { build(); }
			finally { deferring--; }
			if (deferring > 0) return;
			foreach (var go in GameObject.all.ToArray())
				if (!before.Contains(go) && (go.transform.parent == null || before.Contains(go.transform.parent.gameObject))) Activate(go);
		}

		static IEnumerable<MonoBehaviour> Live() { return behaviours.ToArray().Where(mb => !mb.destroyed); }

		static void Each(string message)
		{
			foreach (var mb in Live()) if (mb.started && mb.isActiveAndEnabled) Call(mb, message, null, false, true);
		}

		static void RunInvocations(MonoBehaviour mb)
		{
			foreach (var inv in mb.invocations.ToArray())
			{
				if (Time.time < inv.at || mb.destroyed) continue;
				if (inv.repeat < 0f) mb.invocations.Remove(inv);
				else inv.at += Mathf.Max(inv.repeat, FrameTime);
				if (mb.isActiveAndEnabled) Call(mb, inv.method, null, false, false);
			}
		}

		internal static void Report(Exception e)
		{
			while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
			Exceptions.Add(e);
			Console.WriteLine("Exception: " + e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
		}

		internal static MethodInfo FindMethod(Type type, string name, int args)
		{
			string key = type.FullName + ":" + name + ":" + args;
			MethodInfo found;
			if (methods.TryGetValue(key, out found)) return found;
			for (var t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
			{
				var candidates = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(m => m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethod).ToArray();
				found = candidates.FirstOrDefault(m => m.GetParameters().Length == args) ?? candidates.FirstOrDefault();
			}
			return methods[key] = found;
		}

		// メソッド名で呼ぶ (SendMessage と各メッセージ)。見つかれば true
		internal static bool Call(Component target, string name, object value, bool isMessage)
		{
			return Call(target, name, value, isMessage, false) != null || FindMethod(target.GetType(), name, value != null ? 1 : 0) != null;
		}

		internal static object Call(Component target, string name, object value, bool isMessage, bool lifecycle)
		{
			var method = FindMethod(target.GetType(), name, value != null ? 1 : 0);
			if (method == null) return null;
			var parameters = method.GetParameters();
			object[] args = parameters.Length == 0 ? null : new[] { value ?? (parameters[0].ParameterType.IsValueType ? Activator.CreateInstance(parameters[0].ParameterType) : null) };
			try
			{
				var result = method.Invoke(target, args);
				if (!lifecycle && result is IEnumerator && isMessage && target is MonoBehaviour) ((MonoBehaviour)target).StartCoroutine((IEnumerator)result);
				return result;
			}
			catch (Exception e) { Report(e); return null; }
		}

		static void Awake(MonoBehaviour mb)
		{
			if (mb.awoken) return;
			mb.awoken = true;
			behaviours.Add(mb);
			Call(mb, "Awake", null, false, true);
		}

		static void Enable(MonoBehaviour mb)
		{
			if (mb.destroyed || mb.on_enabled || !mb.isActiveAndEnabled) return;
			mb.on_enabled = true;
			Call(mb, "OnEnable", null, false, true);
		}

		static void Disable(MonoBehaviour mb)
		{
			if (!mb.on_enabled) return;
			mb.on_enabled = false;
			Call(mb, "OnDisable", null, false, true);
		}

		static void Activate(GameObject go)
		{
			if (!go.activeInHierarchy) return;
			foreach (var mb in go.components.OfType<MonoBehaviour>().ToArray())
			{
				if (mb.destroyed || !go.activeInHierarchy) continue;
				Awake(mb);
				Enable(mb);
			}
			foreach (var child in go.transform.children.ToArray()) Activate(child.gameObject);
		}

		static void Deactivate(GameObject go)
		{
			foreach (var mb in go.components.OfType<MonoBehaviour>().ToArray())
			{
				foreach (var co in mb.coroutines.ToArray()) co.Stop();
				Disable(mb);
			}
			foreach (var child in go.transform.children.ToArray()) Deactivate(child.gameObject);
		}

		internal static void ComponentAdded(Component comp)
		{
			var mb = comp as MonoBehaviour;
			if (mb == null || deferring > 0 || !comp.gameObject.activeInHierarchy) return;
			Awake(mb);
			Enable(mb);
		}

		internal static void HierarchyCreated(GameObject go) { if (deferring == 0) Activate(go); }

		internal static void HierarchyActiveChanged(GameObject go, bool nowActive)
		{
			if (deferring > 0) return;
			if (nowActive) Activate(go); else Deactivate(go);
		}

		internal static void EnabledChanged(Behaviour b, bool value)
		{
			var mb = b as MonoBehaviour;
			if (mb == null || !mb.awoken) return;
			if (value) Enable(mb); else Disable(mb);
		}

		internal static void WakeActivation(AsyncOperation op) { SceneManager.ProcessLoads(); }

		internal static void ScheduleDestroy(Object obj, float delay) { destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + delay)); }

		static void FlushDestroys()
		{
			foreach (var pair in destroys.ToArray())
				if (pair.Value <= Time.time + 0.0001f)
				{
					destroys.Remove(pair);
					DestroyNow(pair.Key);
				}
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj == null) return;
			var go = obj as GameObject;
			if (go != null)
			{
				foreach (var child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
				foreach (var comp in go.components.ToArray()) DestroyComponent(comp);
				if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
				go.destroyed = true;
				GameObject.all.Remove(go);
				return;
			}
			var component = obj as Component;
			if (component != null)
			{
				if (component is Transform) { DestroyNow(component.gameObject); return; }
				DestroyComponent(component);
				component.gameObject.components.Remove(component);
				return;
			}
			obj.destroyed = true;
		}

		static void DestroyComponent(Component comp)
		{
			var mb = comp as MonoBehaviour;
			if (mb != null)
			{
				foreach (var co in mb.coroutines.ToArray()) co.Stop();
				Disable(mb);
				if (mb.awoken) Call(mb, "OnDestroy", null, false, true);
				behaviours.Remove(mb);
			}
			comp.destroyed = true;
		}
	}
}
