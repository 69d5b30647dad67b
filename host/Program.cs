// The start: `mono host/bin/Debug/net48/Host.exe [Scene]` builds the scene (default Boot), runs the player loop and
// reads typed taps from stdin, one a line (see Commands).
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
	public static void Main(string[] args)
	{
		Scenes.Register();
		SceneManager.LoadScene(args.Length > 0 ? args[0] : "Boot");
		PlayerLoop.Run(1f);
		string line;
		while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
		{
			if (Console.IsInputRedirected) Console.WriteLine("> " + line);
			string output = Commands.Execute(line);
			if (output.Length > 0) Console.WriteLine(output.TrimEnd());
		}
		PlayerPrefs.Save();	// as the player does when the application quits
	}
}

// A player's typed taps. `Method [arg]` or `Component.Method [arg]` sends the message to the first active component
// that has the method (of that type, or on the object of that name, when named); the argument is an object of the
// scene when the method takes one (a key "5", "Btn_Select03"), else an int, float or string. `wait N` runs N
// seconds, `look` shows the active objects, `pause`/`resume` pause the application, `touch A B` holds a finger on
// each named object and `tilt X Y Z` tilts the device. A tap is followed by one second.
public static class Commands
{
	public static string Execute(string line)
	{
		line = line.Trim();
		if (line.Length == 0) return "";
		int space = line.IndexOf(' ');
		string head = space < 0 ? line : line.Substring(0, space), arg = space < 0 ? null : line.Substring(space + 1).Trim();
		string output = "";
		if (head == "look") return Look();
		if (head == "wait")
		{
			float seconds;
			if (!float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds)) return "wait needs seconds";
			PlayerLoop.Run(seconds);
			return "";
		}
		if (head == "pause" || head == "resume") PlayerLoop.ApplicationPause(head == "pause");
		else if (head == "touch") output = Touch(arg ?? "");
		else if (head == "tilt") output = Tilt(arg ?? "");
		else output = Send(head, arg);
		PlayerLoop.Run(1f);
		Input.touchList.Clear();	// the fingers are lifted after the second
		return output;
	}

	// `touch A B ...`: one finger on each named object, at its point on the screen of the main camera.
	static string Touch(string arg)
	{
		foreach (var name in arg.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
		{
			var go = GameObject.Find(name);
			if (go == null || Camera.main == null) return "no active object named " + name;
			Input.touchList.Add(new Touch { fingerId = Input.touchList.Count, phase = TouchPhase.Began, position = Camera.main.WorldToScreenPoint(go.transform.position) });
		}
		return "";
	}

	// `tilt X [Y [Z]]`: the device's tilt in g, as Input.acceleration reads it (lying flat: 0 0 -1); it stays.
	static string Tilt(string arg)
	{
		var a = Input.acceleration;
		var parts = arg.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		for (int i = 0; i < parts.Length && i < 3; i++)
		{
			float v;
			if (!float.TryParse(parts[i], NumberStyles.Float, CultureInfo.InvariantCulture, out v)) return "cannot read \"" + parts[i] + "\" as a tilt";
			a[i] = v;
		}
		Input.acceleration = a;
		return "";
	}

	static string Send(string head, string arg)
	{
		int dot = head.LastIndexOf('.');
		string named = dot > 0 ? head.Substring(0, dot) : null, name = head.Substring(dot + 1);
		foreach (var mb in UnityEngine.Object.FindObjectsOfType<MonoBehaviour>())
		{
			if (named != null && mb.name != named && !Types(mb).Any(t => t.Name == named)) continue;
			var method = Types(mb).SelectMany(t => t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				.Where(m => m.Name == name && !m.IsGenericMethod && Takes(m, arg != null ? 1 : 0))
				.OrderBy(m => m.GetParameters().Length).FirstOrDefault();
			if (method == null) continue;
			var parameters = method.GetParameters();
			var values = new object[parameters.Length];
			for (int i = 0; i < values.Length; i++)
			{
				values[i] = parameters[i].HasDefaultValue ? parameters[i].DefaultValue : null;
				if (i > 0 || arg == null) continue;
				string error = Argument(arg, parameters[0].ParameterType, mb, out values[0]);
				if (error != null) return error;
			}
			try
			{
				var routine = method.Invoke(mb, values) as IEnumerator;
				if (routine != null) mb.StartCoroutine(routine);
			}
			catch (TargetInvocationException e)
			{
				PlayerLoop.Exceptions.Add(e.InnerException);
				Console.WriteLine("Exception: " + e.InnerException.GetType().Name + ": " + e.InnerException.Message + "\n" + e.InnerException.StackTrace);
			}
			return "";
		}
		return "no active component has " + head;
	}

	// The component's own classes, up to MonoBehaviour.
	static Type[] Types(MonoBehaviour mb)
	{
		var types = new System.Collections.Generic.List<Type>();
		for (var t = mb.GetType(); t != typeof(MonoBehaviour); t = t.BaseType) types.Add(t);
		return types.ToArray();
	}

	static bool Takes(MethodInfo m, int args)
	{
		var p = m.GetParameters();
		return p.Length >= args && p.Skip(args).All(x => x.HasDefaultValue);
	}

	static string Argument(string arg, Type type, MonoBehaviour target, out object value)
	{
		value = null;
		if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
		{
			// A tap names the object: the one near the target first, then one that can be tapped (a collider).
			var go = UnityEngine.Object.FindObjectsOfType<Transform>().Where(t => t.name == arg).Select(t => t.gameObject)
				.OrderByDescending(g => g.transform.IsChildOf(target.transform.root))
				.ThenByDescending(g => g.GetComponent<Collider>() != null || g.GetComponent<Collider2D>() != null)
				.FirstOrDefault() ?? GameObject.Find(arg);
			if (go == null) return "no active object named " + arg;
			// Unity delivers no tap to an object whose collider is off (an empty item box)
			var collider = go.GetComponent<Collider>();
			var collider2D = go.GetComponent<Collider2D>();
			if (collider != null && !collider.enabled || collider2D != null && !collider2D.enabled) return arg + " cannot be tapped: its collider is off";
			value = type == typeof(GameObject) ? (object)go : go.GetComponent(type);
			return value == null ? arg + " has no " + type.Name : null;
		}
		try
		{
			value = type.IsEnum ? Enum.Parse(type, arg) : Convert.ChangeType(arg, type, CultureInfo.InvariantCulture);
			return null;
		}
		catch (Exception e) when (e is FormatException || e is ArgumentException || e is InvalidCastException || e is OverflowException)
		{
			return "cannot read \"" + arg + "\" as " + type.Name;
		}
	}

	// The active objects as an indented hierarchy, with their labels' texts and their sprites' names.
	static string Look()
	{
		var text = new StringBuilder();
		foreach (var t in UnityEngine.Object.FindObjectsOfType<Transform>().Where(t => t.parent == null)) Look(t, 0, text);
		return text.ToString();
	}

	static void Look(Transform t, int depth, StringBuilder text)
	{
		if (!t.gameObject.activeSelf || t.gameObject.hideFlags != HideFlags.None) return;
		text.Append(' ', depth * 2).Append(t.name);
		foreach (var label in t.GetComponents<UILabel>()) if (label.enabled) text.Append(" \"").Append(label.text.Replace("\n", "\\n")).Append('"');
		foreach (var sprite in t.GetComponents<UISprite>()) if (sprite.enabled && !string.IsNullOrEmpty(sprite.spriteName)) text.Append(" [").Append(sprite.spriteName).Append(']');
		text.AppendLine();
		foreach (Transform child in t) Look(child, depth + 1, text);
	}
}
