// Stand-in for UnityEngine.Object, GameObject, Component, Behaviour and MonoBehaviour: objects, hierarchy,
// components and the MonoBehaviour lifecycle, driven by PlayerLoop (CorePlayerLoop.cs). No engine behind them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class Object
	{
		static int next_id;
		readonly int instance_id = ++next_id;
		string object_name = "";
		internal bool destroyed;

		/// <summary>
		/// Members keep working on a destroyed object in this stub, while Unity throws
		/// MissingReferenceException when, for example, a destroyed object's name is read.
		/// </summary>
		public virtual string name { get { return object_name; } set { object_name = value; } }
		public HideFlags hideFlags { get; set; }
		public int GetInstanceID() { return instance_id; }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }
		public override bool Equals(object other) { return ReferenceEquals(this, other) || (other == null && destroyed); }
		public override int GetHashCode() { return instance_id; }

		public static bool operator ==(Object a, Object b)
		{
			bool a_null = (object)a == null || a.destroyed, b_null = (object)b == null || b.destroyed;
			if (a_null || b_null) return a_null && b_null;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return o != null; }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t) { if (obj != null) PlayerLoop.ScheduleDestroy(obj, t); }
		public static void DestroyImmediate(Object obj) { if (obj != null) PlayerLoop.DestroyNow(obj); }
		public static void DontDestroyOnLoad(Object target)
		{
			var go = target as GameObject ?? (target as Component)?.gameObject;
			// Any object, child or root, moves its whole root hierarchy to the kept scene here,
			// while Unity warns and keeps only root GameObjects or components on them.
			if (go != null) go.transform.root.gameObject.SetScene(SceneManager.dont_destroy_scene);
		}

		public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }
		public static T Instantiate<T>(T original, Transform parent) where T : Object { return Instantiate(original, parent, false); }
		public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object
		{
			var copy = Instantiate(original);
			var go = copy as GameObject ?? (copy as Component)?.gameObject;
			if (go != null) go.transform.SetParent(parent, worldPositionStays);
			return copy;
		}
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			var copy = Instantiate(original);
			var go = copy as GameObject ?? (copy as Component)?.gameObject;
			if (go != null) { go.transform.position = position; go.transform.rotation = rotation; }
			return copy;
		}
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
		{
			var copy = Instantiate(original, parent);
			var go = copy as GameObject ?? (copy as Component)?.gameObject;
			if (go != null) { go.transform.position = position; go.transform.rotation = rotation; }
			return copy;
		}
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Instantiate<Object>(original, position, rotation); }
		public static Object Instantiate(Object original)
		{
			if (original is GameObject) return GameObject.Clone((GameObject)original);
			var comp = original as Component;
			if (comp != null)
			{
				var go = GameObject.Clone(comp.gameObject);
				int index = comp.gameObject.components.IndexOf(comp);
				return go.components[index];
			}
			// Other objects get a shallow MemberwiseClone here, so lists and class fields stay
			// shared with the original, while Unity copies such objects through serialization and
			// gives the copy its own serialized lists.
			var method = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
			return (Object)method.Invoke(original, null);
		}

		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
		public static Object FindObjectOfType(Type type) { return FindObjectsOfType(type).FirstOrDefault(); }
		public static T[] FindObjectsOfType<T>() where T : Object { return FindObjectsOfType(typeof(T)).Cast<T>().ToArray(); }
		public static Object[] FindObjectsOfType(Type type)
		{
			var found = new List<Object>();
			foreach (var go in GameObject.all.ToArray())
			{
				if (!go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go)) found.Add(go);
				found.AddRange(go.components.Where(c => type.IsInstanceOfType(c)));
			}
			return found.ToArray();
		}
	}

	public class GameObject : Object
	{
		internal static readonly List<GameObject> all = new List<GameObject>();
		internal readonly List<Component> components = new List<Component>();
		bool active_self = true;
		internal Scene scene_in;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, new Type[0]) { }
		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			tag = "Untagged";
			scene_in = SceneManager.scene_for_new_objects;
			all.Add(this);
			var transform_type = components.FirstOrDefault(t => typeof(Transform).IsAssignableFrom(t)) ?? typeof(Transform);
			AttachComponent(transform_type);
			foreach (var t in components) if (!typeof(Transform).IsAssignableFrom(t)) AddComponent(t);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }
		/// <summary>
		/// Any string is accepted here, while Unity throws when a tag that is not defined in the
		/// project is assigned.
		/// </summary>
		public string tag { get; set; }
		public int layer { get; set; }
		public bool activeSelf { get { return active_self; } }
		public bool activeInHierarchy { get { return active_self && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public Scene scene { get { return transform.root.gameObject.scene_in; } }

		internal void SetScene(Scene scene) { scene_in = scene; }

		public void SetActive(bool value)
		{
			if (value == active_self) return;
			bool was = activeInHierarchy;
			active_self = value;
			if (was != activeInHierarchy) PlayerLoop.HierarchyActiveChanged(this, !was);
		}
		public bool CompareTag(string t) { return tag == t; }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			if (typeof(Transform).IsAssignableFrom(type))
			{
				if (type.IsInstanceOfType(transform)) return transform;
				var old = transform;
				var fresh = (Transform)Activator.CreateInstance(type, true);
				fresh.gameObject = this;
				fresh.CopyFrom(old);
				components[0] = fresh;
				return fresh;
			}
			var comp = AttachComponent(type);
			PlayerLoop.ComponentAdded(comp);
			return comp;
		}
		Component AttachComponent(Type type)
		{
			var comp = (Component)Activator.CreateInstance(type, true);
			comp.gameObject = this;
			// Unity's serializer gives a new component its serialized UnityEvents (never null)
			for (var t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (typeof(Events.UnityEvent).IsAssignableFrom(f.FieldType) && f.GetValue(comp) == null && (f.IsPublic || f.IsDefined(typeof(SerializeField), false)))
						f.SetValue(comp, Activator.CreateInstance(f.FieldType));
			components.Add(comp);
			return comp;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(Type type) { return components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed); }
		// By type name, base types too (as in Unity: "Renderer" finds a SpriteRenderer)
		public Component GetComponent(string type) { return components.FirstOrDefault(c => !c.destroyed && NamedAs(c.GetType(), type)); }
		static bool NamedAs(Type t, string name) { for (; t != null; t = t.BaseType) if (t.Name == name) return true; return false; }
		public T[] GetComponents<T>() { return components.Where(c => c is T && !c.destroyed).Cast<T>().ToArray(); }
		public Component[] GetComponents(Type type) { return components.Where(c => type.IsInstanceOfType(c) && !c.destroyed).ToArray(); }
		public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
		public T GetComponentInChildren<T>(bool includeInactive) { return GetComponentsInChildren<T>(includeInactive).FirstOrDefault(); }
		public Component GetComponentInChildren(Type type) { return GetComponentsInChildren(type, false).FirstOrDefault(); }
		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return GetComponentsInChildren(typeof(T), includeInactive).Cast<T>().ToArray(); }
		public Component[] GetComponentsInChildren(Type type, bool includeInactive)
		{
			var found = new List<Component>();
			CollectInChildren(type, includeInactive, found);
			return found.ToArray();
		}
		void CollectInChildren(Type type, bool includeInactive, List<Component> found)
		{
			if (!includeInactive && !activeInHierarchy) return;
			found.AddRange(GetComponents(type));
			foreach (var child in transform.children.ToArray()) child.gameObject.CollectInChildren(type, includeInactive, found);
		}
		public T GetComponentInParent<T>() { return (T)(object)GetComponentInParent(typeof(T)); }
		public Component GetComponentInParent(Type type)
		{
			// There is no activity check in this walk, so a component on an inactive object is
			// returned, while Unity's GetComponentInParent without includeInactive returns only
			// components on active GameObjects.
			for (var t = transform; t != null; t = t.parent)
			{
				var c = t.gameObject.GetComponent(type);
				if (c != null) return c;
			}
			return null;
		}
		public T[] GetComponentsInParent<T>() { return GetComponentsInParent<T>(false); }
		public T[] GetComponentsInParent<T>(bool includeInactive)
		{
			var found = new List<T>();
			for (var t = transform; t != null; t = t.parent)
				if (includeInactive || t.gameObject.activeInHierarchy) found.AddRange(t.gameObject.GetComponents<T>());
			return found.ToArray();
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool received = false;
			foreach (var comp in components.ToArray())
				if (comp is MonoBehaviour && !comp.destroyed) received |= PlayerLoop.Call(comp, methodName, value, true);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
		public void BroadcastMessage(string methodName) { BroadcastMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void BroadcastMessage(string methodName, object parameter) { BroadcastMessage(methodName, parameter, SendMessageOptions.RequireReceiver); }
		public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options)
		{
			if (!activeInHierarchy) return;
			// The options argument is ignored because every level uses DontRequireReceiver, so no
			// error is logged when nothing receives the message, while Unity logs one under
			// RequireReceiver.
			SendMessage(methodName, parameter, SendMessageOptions.DontRequireReceiver);
			foreach (var child in transform.children.ToArray()) child.gameObject.BroadcastMessage(methodName, parameter, SendMessageOptions.DontRequireReceiver);
		}

		public static GameObject Find(string name)
		{
			string[] path = name.Trim('/').Split('/');
			foreach (var go in all.ToArray())
			{
				if (!go.activeInHierarchy || go.name != path[0] || (name.StartsWith("/") && go.transform.parent != null)) continue;
				var t = path.Length == 1 ? go.transform : go.transform.Find(string.Join("/", path, 1, path.Length - 1));
				if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
			}
			return null;
		}
		public static GameObject FindWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }
		/// <summary>
		/// An undefined tag gives an empty array in this stub, while Unity throws for a tag that is
		/// not defined.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag) { return all.Where(g => g.activeInHierarchy && g.tag == tag).ToArray(); }

		// 複製: 階層ごと作り直し、階層内を指す参照は複製側へ付け替える (Unity の Instantiate と同じ)
		internal static GameObject Clone(GameObject original)
		{
			var map = new Dictionary<Object, Object>();
			var copy = CloneHierarchy(original, null, map);
			foreach (var pair in map.ToArray())
			{
				if (pair.Value is Component && !(pair.Value is Transform)) CopyFields(pair.Key, pair.Value, map);
				if (pair.Value is Behaviour) ((Behaviour)pair.Value).enabled_value = ((Behaviour)pair.Key).enabled_value;
			}
			copy.name = original.name + "(Clone)";
			PlayerLoop.HierarchyCreated(copy);
			return copy;
		}
		static GameObject CloneHierarchy(GameObject original, Transform parent, Dictionary<Object, Object> map)
		{
			var go = new GameObject(original.name, original.transform.GetType());
			map[original] = go;
			go.tag = original.tag;
			go.layer = original.layer;
			go.active_self = original.active_self;
			go.transform.CopyFrom(original.transform);
			go.transform.parent_transform = parent;
			if (parent != null) parent.children.Add(go.transform);
			map[original.transform] = go.transform;
			foreach (var comp in original.components.Skip(1))
			{
				var c = (Component)Activator.CreateInstance(comp.GetType(), true);
				c.gameObject = go;
				go.components.Add(c);
				map[comp] = c;
			}
			foreach (var child in original.transform.children.ToArray()) CloneHierarchy(child.gameObject, go.transform, map);
			return go;
		}
		// Unity の複製は保存される値だけを写す (game の型は public か [SerializeField] のフィールド、代役の型は全て)。
		// 階層内を指す参照は複製側へ付け替え、リストや [Serializable] のクラスは作り直す
		static void CopyFields(object from, object to, Dictionary<Object, Object> map)
		{
			bool stand_in = from.GetType().Assembly == typeof(Object).Assembly;
			for (var type = from.GetType(); type != null && type != typeof(MonoBehaviour) && type != typeof(Behaviour) && type != typeof(Component) && type != typeof(object); type = type.BaseType)
				foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (stand_in || (!f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField), false))))
						f.SetValue(to, CopyValue(f.GetValue(from), map));
		}
		static object CopyValue(object value, Dictionary<Object, Object> map)
		{
			var obj = value as Object;
			if (obj != null) return map.ContainsKey(obj) ? map[obj] : obj;
			// Structs are returned whole, so an object reference inside a serializable struct
			// keeps pointing at the original hierarchy, while Unity's Instantiate remaps such
			// references too.
			if (value == null || value is string || value.GetType().IsValueType) return value;
			var array = value as Array;
			if (array != null)
			{
				var fresh = (Array)array.Clone();
				for (int i = 0; i < fresh.Length; i++) fresh.SetValue(CopyValue(array.GetValue(i), map), i);
				return fresh;
			}
			var type = value.GetType();
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				var list = (IList)Activator.CreateInstance(type);
				foreach (var item in (IList)value) list.Add(CopyValue(item, map));
				return list;
			}
			if (!type.IsSerializable || value is Delegate) return value;
			var copy = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
				? Activator.CreateInstance(type, true) : System.Runtime.Serialization.FormatterServices.GetUninitializedObject(type);
			CopyFields(value, copy, map);
			return copy;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public bool CompareTag(string t) { return gameObject.CompareTag(t); }

		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
		public Component GetComponent(string type) { return gameObject.GetComponent(type); }
		public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }
		public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
		public T GetComponentInChildren<T>(bool includeInactive) { return gameObject.GetComponentInChildren<T>(includeInactive); }
		public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return gameObject.GetComponentsInChildren<T>(includeInactive); }
		public T GetComponentInParent<T>() { return gameObject.GetComponentInParent<T>(); }
		public T[] GetComponentsInParent<T>() { return gameObject.GetComponentsInParent<T>(); }
		public T[] GetComponentsInParent<T>(bool includeInactive) { return gameObject.GetComponentsInParent<T>(includeInactive); }

		public void SendMessage(string methodName) { gameObject.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { gameObject.SendMessage(methodName, value); }
		public void SendMessage(string methodName, SendMessageOptions options) { gameObject.SendMessage(methodName, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { gameObject.SendMessage(methodName, value, options); }
		public void BroadcastMessage(string methodName) { gameObject.BroadcastMessage(methodName); }
		public void BroadcastMessage(string methodName, object parameter) { gameObject.BroadcastMessage(methodName, parameter); }
	}

	public class Behaviour : Component
	{
		internal bool enabled_value = true;
		public bool enabled
		{
			get { return enabled_value; }
			set
			{
				if (value == enabled_value) return;
				enabled_value = value;
				PlayerLoop.EnabledChanged(this, value);
			}
		}
		public bool isActiveAndEnabled { get { return enabled_value && gameObject.activeInHierarchy; } }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started, on_enabled;
		internal List<Coroutine> coroutines = new List<Coroutine>();
		internal List<PlayerLoop.Invocation> invocations = new List<PlayerLoop.Invocation>();

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (!gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			var co = new Coroutine(this, routine);
			coroutines.Add(co);
			co.Advance();
			return co;
		}
		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
		public Coroutine StartCoroutine(string methodName, object value)
		{
			var method = PlayerLoop.FindMethod(GetType(), methodName, value != null ? 1 : 0);
			var co = StartCoroutine((IEnumerator)method.Invoke(this, value != null ? new[] { value } : null));
			if (co != null) co.method_name = methodName;
			return co;
		}
		public void StopCoroutine(Coroutine routine) { if (routine != null) routine.Stop(); }
		public void StopCoroutine(IEnumerator routine) { foreach (var co in coroutines.ToArray()) if (co.root == routine) co.Stop(); }
		public void StopCoroutine(string methodName) { foreach (var co in coroutines.ToArray()) if (co.method_name == methodName) co.Stop(); }

		public void Invoke(string methodName, float time) { invocations.Add(new PlayerLoop.Invocation { method = methodName, at = Time.time + time, repeat = -1 }); }
		public void CancelInvoke() { invocations.Clear(); }
		public void CancelInvoke(string methodName) { invocations.RemoveAll(i => i.method == methodName); }
		public bool IsInvoking() { return invocations.Count > 0; }
		public bool IsInvoking(string methodName) { return invocations.Any(i => i.method == methodName); }

		public static void print(object message) { Debug.Log(message); }
	}
}
