/*
 * Keeps key/value pairs for the whole app in one static Hashtable, with typed getters and setters
 * built on the private Set and Get. Each getter overload that takes a value first stores that
 * value as a default if the key is absent, then reads it back. Ints are stored shifted by a
 * constant and unshifted on read, so the table holds a different number than the caller passed.
 */
using System.Collections;


/// <summary>
/// Session
/// </summary>
public static class Session
{

	#region Method

	private static Hashtable table = new Hashtable();
	private static void Set<T>(string key, T value)
	{
		// Hashtable.Add throws ArgumentException on an existing key, so existing keys are
		// overwritten through the indexer instead.
		if (table.ContainsKey(key))
		{
			table[key] = null;
			table[key] = value;
		}
		else
		{
			table.Add(key, value);
		}
	}

	private static T Get<T>(string key)
	{
		if (table.ContainsKey(key))
		{
			// The cast must match the stored type: reading a SetInt key with GetFloat throws
			// InvalidCastException.
			return (T)table[key];
		}
		else
		{
			return default(T);
		}
	}

	public static void ShowTable()
	{
		var msg = "ShowTable Session\n";
		foreach (var key in table.Keys)
		{
			// Int entries appear here in their shifted, stored form.
			msg += "\n" + key + " -> " + table[key];
		}
		UnityEngine.Debug.Log(msg);
	}


	public static void SetInt(string key, int value)
	{
		// SetInt("a", 5) stores 912915762 and GetInt subtracts back to 5; in the default unchecked
		// context a wrapped sum still round-trips.
		var calcValue = value + 912915757;
		Set(key, calcValue);
	}

	public static int GetInt(string key)
	{
		var calcValue = Get<int>(key) - 912915757;
		return calcValue;
	}

	public static int GetInt(string key, int value)
	{
		if (!table.ContainsKey(key))
		{
			SetInt(key, value);
		}
		return GetInt(key);
	}

	public static void SetFloat(string key, float value)
	{
		Set(key, value);
	}

	public static float GetFloat(string key)
	{
		return Get<float>(key);
	}

	public static float GetFloat(string key, float value)
	{
		if (!table.ContainsKey(key))
		{
			SetFloat(key, value);
		}
		return GetFloat(key);
	}

	public static void SetString(string key, string value)
	{
		Set(key, value);
	}

	public static string GetString(string key)
	{
		return Get<string>(key);
	}

	public static string GetString(string key, string value)
	{
		if (!table.ContainsKey(key))
		{
			SetString(key, value);
		}
		return GetString(key);
	}

	public static void SetBoolean(string key, bool value)
	{
		Set(key, value);
	}

	public static bool GetBoolean(string key)
	{
		return Get<bool>(key);
	}

	public static bool GetBoolean(string key, bool value)
	{
		if (!table.ContainsKey(key))
		{
			SetBoolean(key, value);
		}
		return GetBoolean(key);
	}

	/// <summary>
	/// ALL Delete
	/// </summary>
	public static void AllDelete()
	{
		table.Clear();
	}

	/// <summary>
	/// Delete
	/// </summary>
	public static void Delete(string key)
	{
		// Removing a key that is absent does nothing.
		table.Remove(key);
	}
	#endregion
}
