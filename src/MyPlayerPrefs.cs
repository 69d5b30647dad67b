/*
 * Keeps typed preference values in an in-memory Hashtable that the static constructor loads once
 * from Unity PlayerPrefs and that only Flush writes back. Every value goes to PlayerPrefs as a
 * string, and a "KeysInfo" entry lists each key with a two-character type suffix so the
 * constructor can parse the text back into an int, float, bool, string, double or long. Set calls
 * and Get calls that take a default mark the table dirty, and Flush rewrites all entries and
 * KeysInfo only when it is dirty. Nothing set through this class reaches PlayerPrefs until Flush
 * is called.
 */
using UnityEngine;
using System.Collections;

public static class MyPlayerPrefs {
	
	/// <summary>
	/// Runs before the first use of any member, so every Get or HasKey already sees the saved data.
	/// The KeysInfo text is a comma list such as "score_i,name_s", which yields the key "score"
	/// read as an int and the key "name" read as a string.
	/// </summary>
	static MyPlayerPrefs (){
		playerPrefsHashtable = new Hashtable ();
		hashTableChanged = false;
		Integer = "_i";
		Float = "_f";
		Boolean = "_b";
		String = "_s";
		Double = "_d";
		Long = "_l";
		string keysInfoString = PlayerPrefs.GetString ("KeysInfo", string.Empty);
		if (keysInfoString != string.Empty) {
			string[] keysInfo = keysInfoString.Split (',');
			foreach (string keyInfo in keysInfo) {
				// Only the last two characters are taken as the suffix. An entry shorter than two
				// characters makes Substring throw.
				string typeKey = keyInfo.Substring(keyInfo.Length - 2);
				string key = keyInfo.Substring(0, keyInfo.Length - 2);
				// An entry whose suffix matches none of the types is skipped, so its key is
				// absent until set again.
				if (typeKey == Integer) {
					string value = PlayerPrefs.GetString (key, "0");
					// Text that is not a number makes Convert throw. A key listed twice makes
					// Hashtable.Add throw, because Add rejects duplicates.
					playerPrefsHashtable.Add (key, System.Convert.ToInt32 (value));
				} else if (typeKey == Float) {
					string value = PlayerPrefs.GetString (key, "0.0");
					playerPrefsHashtable.Add (key, System.Convert.ToSingle (value));
				} else if (typeKey == Boolean) {
					string value = PlayerPrefs.GetString (key, "False");
					// Only the exact text "True", which is what bool.ToString writes in Flush,
					// loads as true; any other text loads as false.
					if (value == "True") {
						playerPrefsHashtable.Add (key, true);
					} else {
						playerPrefsHashtable.Add (key, false);
					}
				} else if (typeKey == String) {
					string value = PlayerPrefs.GetString (key, string.Empty);
					playerPrefsHashtable.Add (key, value);
				} else if (typeKey == Double) {
					playerPrefsHashtable.Add (key, System.Convert.ToDouble (PlayerPrefs.GetString (key, "0.0")));
				} else if (typeKey == Long) {
					playerPrefsHashtable.Add (key, System.Convert.ToInt64 (PlayerPrefs.GetString (key, "0")));
				}
			}
		}
	}

	// キーが存在するかどうか
	public static bool HasKey (string key) {
		// Only the in-memory table is checked, so a key written straight to PlayerPrefs without a
		// KeysInfo entry is reported absent.
		return playerPrefsHashtable.ContainsKey (key);
	}

	// STRINGSET
	public static void SetString (string key, string value) {
		// The new value replaces any old one whatever its type, and the boxed runtime type decides
		// the suffix at Flush. After SetInt then SetString on one key, GetInt on that key throws
		// InvalidCastException.
		if (playerPrefsHashtable.ContainsKey (key) == false) {
			playerPrefsHashtable.Add (key, value);
		} else {
			playerPrefsHashtable [key] = value;
		}
				
		hashTableChanged = true;
	}

	// INTERGERSET
	public static void SetInt (string key, int value) {
		if (playerPrefsHashtable.ContainsKey (key) == false) {
			playerPrefsHashtable.Add (key, value);
		} else {
			playerPrefsHashtable [key] = value;
		}
				
		hashTableChanged = true;
	}

	// FLOATSET
	public static void SetFloat (string key, float value) {
		if (playerPrefsHashtable.ContainsKey (key) == false) {
			playerPrefsHashtable.Add (key, value);
		} else {
			playerPrefsHashtable [key] = value;
		}
				
		hashTableChanged = true;
	}

	// BOOLEANSET
	public static void SetBoolean (string key, bool value) {
		if (playerPrefsHashtable.ContainsKey (key) == false) {
			playerPrefsHashtable.Add (key, value);
		} else {
			playerPrefsHashtable [key] = value;
		}
				
		hashTableChanged = true;
	}

	// STRINGGET
	public static string GetString (string key) {
		if (playerPrefsHashtable.ContainsKey (key)) {
			// Any stored type is turned into text, so an int 5 comes back as "5".
			return playerPrefsHashtable [key].ToString ();
		}
		// A missing key returns null and, unlike the overload with a default, adds nothing to the
		// table.
		return null;
	}

	// STRINGGET
	public static string GetString (string key, string defaultValue) {
		if (playerPrefsHashtable.ContainsKey (key)) {
			return playerPrefsHashtable [key].ToString ();
		}
		// The default is stored and the table marked dirty, so the next Flush saves it as if it
		// had been set.
		playerPrefsHashtable.Add (key, defaultValue);
		hashTableChanged = true;
		return defaultValue;
	}

	// INTERGERGET
	public static int GetInt (string key) {
		if (playerPrefsHashtable.ContainsKey (key)) {
			// An unboxing cast needs exactly an int, so a stored long, float or string throws
			// InvalidCastException.
			return (int)playerPrefsHashtable [key];
		}
		// A missing key gives 0 and is not added.
		return default(int);
	}

	// INTERGERGET
	public static int GetInt (string key, int defaultValue) {
		if (playerPrefsHashtable.ContainsKey (key)) {
			return (int)playerPrefsHashtable [key];
		}
		playerPrefsHashtable.Add (key, defaultValue);
		hashTableChanged = true;
		return defaultValue;
	}

	// FLOATGET
	public static float GetFloat (string key) {
		if (playerPrefsHashtable.ContainsKey (key)) {
			return (float)playerPrefsHashtable [key];
		}
		return default(float);
	}
		
	// FLOATGET
	public static float GetFloat (string key, float defaultValue) {
		if (playerPrefsHashtable.ContainsKey (key)) {
			return (float)playerPrefsHashtable [key];
		}
		playerPrefsHashtable.Add (key, defaultValue);
		hashTableChanged = true;
		return defaultValue;
	}

	// BOOLEANGET
	public static bool GetBoolean (string key) {
		if (playerPrefsHashtable.ContainsKey (key)) {
			return (bool)playerPrefsHashtable [key];
		}
		return default(bool);
	}

	// BOOLEANGET
	public static bool GetBoolean (string key, bool defaultValue) {
		if (playerPrefsHashtable.ContainsKey (key)) {
			return (bool)playerPrefsHashtable [key];
		}
		playerPrefsHashtable.Add (key, defaultValue);
		hashTableChanged = true;
		return defaultValue;
	}

	/// <summary>
	/// Accepts any type; Flush saves types other than the five numeric and bool types as ToString
	/// text with the string suffix.
	/// </summary>
	public static void SetValue <Type> (string arg_key, Type arg_value){
		if (playerPrefsHashtable.ContainsKey (arg_key) == false) {
			playerPrefsHashtable.Add (arg_key, arg_value);
		} else {
			playerPrefsHashtable [arg_key] = arg_value;
		}
				
		hashTableChanged = true;
	}

	/// <summary>
	/// Same add-on-miss rule as the typed getters; the cast throws if the stored object is not
	/// exactly Type.
	/// </summary>
	public static Type GetValue <Type> (string arg_key, Type arg_default_value){
		if (playerPrefsHashtable.ContainsKey (arg_key)) {
			return (Type)playerPrefsHashtable [arg_key];			
		}
		playerPrefsHashtable.Add (arg_key, arg_default_value);
		hashTableChanged = true;
		return arg_default_value;
	}
	
	public static Type GetValue <Type> (string arg_key){
		if (playerPrefsHashtable.ContainsKey (arg_key)) {
			return (Type)playerPrefsHashtable [arg_key];			
		}
		return default(Type);
	}

	// KEYの削除
	public static void DeleteKey (string key) {
		// The table is marked dirty so that the next Flush rewrites KeysInfo without this key.
		playerPrefsHashtable.Remove (key);
		PlayerPrefs.DeleteKey (key);
		hashTableChanged = true;
	}
	// ALLKEYの削除
	public static void DeleteAll () {
		Debug.LogWarning("PlayerPrefs::DeleteAll()");
		// Clears both the table and every PlayerPrefs entry, KeysInfo included, so a restart loads
		// nothing.
		playerPrefsHashtable.Clear();
		PlayerPrefs.DeleteAll ();
	}
	// セーブ
	public static void Flush () {
		// When nothing changed the entries are not rewritten, but Save still runs below.
		if (hashTableChanged) {
			string keysInfo = string.Empty;
			// Hashtable order is not defined, so key order in KeysInfo can differ between saves;
			// the loader does not depend on it.
			foreach (object key in playerPrefsHashtable.Keys) {
				string typeKey = string.Empty;
				object value = playerPrefsHashtable [key];
				// Anything not an int, float, bool, double or long, including other values stored through
				// SetValue, is saved as its ToString text with the string suffix and reloads as a string.
				if (value.GetType() == typeof(int)) {
					PlayerPrefs.SetString (key.ToString(), value.ToString());
					typeKey = Integer;
				}
				else if(value.GetType() == typeof(float)){
					// The "R" round-trip format keeps enough digits for Convert.ToSingle to
					// rebuild the same float on load.
					PlayerPrefs.SetString (key.ToString(), ((float)value).ToString("R"));
					typeKey = Float;
				}
				else if(value.GetType() == typeof(bool)){
					PlayerPrefs.SetString (key.ToString(), value.ToString());
					typeKey = Boolean;
				}
				else if(value.GetType() == typeof(double)){
					PlayerPrefs.SetString (key.ToString(), ((double)value).ToString("R"));
					typeKey = Double;
				}
				else if(value.GetType() == typeof(long)){
					PlayerPrefs.SetString (key.ToString(), value.ToString());
					typeKey = Long;
				}
				else{
					PlayerPrefs.SetString (key.ToString(), value.ToString());
					typeKey = String;
				}
				// Only the first entry has no leading comma, giving "a_i,b_s" for two keys.
				if(keysInfo == string.Empty){
					keysInfo +=  key + typeKey;
				}else{
					keysInfo = keysInfo + "," + key + typeKey;
				}
			}
			PlayerPrefs.SetString("KeysInfo",keysInfo);
		}
		// Save runs on every Flush, which also commits DeleteKey and DeleteAll changes made
		// directly on PlayerPrefs.
		PlayerPrefs.Save();
	}

	// TESTコード
	public static void ShowTable()
	{
		foreach( object key in playerPrefsHashtable.Keys){
			Debug.Log( key + " -> " + playerPrefsHashtable[key]);
		}
	}
	
	/// <summary>
	/// Maps each key to a boxed value; the value's runtime type is what Flush records as its type.
	/// </summary>
	static Hashtable	playerPrefsHashtable;
	/// <summary>
	/// Every setter, DeleteKey and each getter that stores a default sets this; Flush reads it.
	/// </summary>
	static bool			hashTableChanged;
	/// <summary>
	/// Each suffix is exactly two characters, which the constructor's Substring calls rely on.
	/// </summary>
	static string Integer;
	static string Float;
	static string Boolean;
	static string String;
	static string Double;
	static string Long;
}
