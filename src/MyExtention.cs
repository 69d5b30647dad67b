/*
 * Static extension helpers used across the game: vector and transform helpers, toggling renderers
 * and colliders on Unity and sprite components, color and alpha setters, bit-flag tests, Rigidbody
 * launch and gravity setup, 2D facing, time formatting, reading values from XML nodes,
 * color/string conversion and child lookup. The methods keep no state and each acts on its
 * receiver at once, so no call order is needed. The only shared pieces are two private helpers:
 * GetForwardDiffPoint, used by LookAt2D, and XMLReplace, which every XML reader runs on a node's
 * text before parsing it.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Linq;
using System.Xml;
using System.Globalization;

public static class MyExtention {

	// string拡張メソッド
	public static bool MultipleContains(this string _this, params string[] str) {
		
		// Returns true as soon as any given substring occurs in the string; with no arguments the
		// loop never runs and the result is false, while an empty substring always matches.
		for (int i = 0; i < str.Length; i++) {
			if (_this.Contains(str[i])) return true;
		}
		return false;
	}
	
	#region Vector3
	/// <summary>
	/// Vector3 拡張メソッド:XPosの変更のみ
	/// </summary>
	public static void SetX(this ref Vector3 _this, float x) {
		// The receiver is passed by ref, so the caller's variable is overwritten in place; a
		// property such as transform.position cannot be passed this way and must be copied to a
		// local first, and the same holds for SetY.
		_this = new Vector3(x, _this.y, _this.z);
	}

	/// <summary>
	/// Vector3 拡張メソッド:YPosの変更のみ
	/// </summary>
	public static void SetY(this ref Vector3 _this, float y) {
		_this = new Vector3(_this.x, y, _this.z);
	}
	
	public static Vector3 ScreenPos(this Transform _this, Camera camera) {
		// The returned z is the distance from the camera in world units, not a screen value.
		Vector3 pos = camera.WorldToScreenPoint(_this.position);
		return pos;
	}
	#endregion

	#region List
	public static void RandomSort<T>(this List<T> _this, int count) {
		// Performs count swaps of two random positions; the int overload of Random.Range excludes
		// its upper bound, so both indices stay inside the list, and when they coincide the swap
		// changes nothing.
		for (int i = 0; i < count; i++) {
			int rand1 = UnityEngine.Random.Range(0, _this.Count);
			int rand2 = UnityEngine.Random.Range(0, _this.Count);
			T temp = _this[rand1];
			_this[rand1] = _this[rand2];
			_this[rand2] = temp;
		}
	}
	#endregion
	
	#region LineRendererテスト用
	// ----- Lineテスト　-----
	public static void MyLineDrow(this GameObject _this, Vector3 start, Vector3 end) {
		// Reuses the object's LineRenderer or adds one, then writes its first two positions.
		LineRenderer line = _this.GetComponent<LineRenderer>();
		
		if (line == null) {
			line = _this.AddComponent<LineRenderer>();
		}
		
		// Both endpoints are shifted one unit toward negative z.
		line.SetPosition(0, start+Vector3.back);
		line.SetPosition(1, end+Vector3.back);
	}
	#endregion
	
	#region GameObject
	#region アクティブ
	/// <summary>
	/// Toggles only the Renderer, Collider and Collider2D on this object itself; the GameObject
	/// stays active and its children are untouched, and the Transform overloads below do the same.
	/// </summary>
	public static void Enable(this GameObject _this) {
		if (_this.GetComponent<Renderer>() != null) _this.GetComponent<Renderer>().enabled = true;
		if (_this.GetComponent<Collider>() != null) _this.GetComponent<Collider>().enabled = true;
		if (_this.GetComponent<Collider2D>() != null) _this.GetComponent<Collider2D>().enabled = true;
	}
	public static void Disable(this GameObject _this) {
		if (_this.GetComponent<Renderer>() != null) _this.GetComponent<Renderer>().enabled = false;
		if (_this.GetComponent<Collider>() != null) _this.GetComponent<Collider>().enabled = false;
		if (_this.GetComponent<Collider2D>() != null) _this.GetComponent<Collider2D>().enabled = false;
	}
	public static void Enable(this Transform _this) {
		if (_this.GetComponent<Renderer>() != null) _this.GetComponent<Renderer>().enabled = true;
		if (_this.GetComponent<Collider>() != null) _this.GetComponent<Collider>().enabled = true;
		if (_this.GetComponent<Collider2D>() != null) _this.GetComponent<Collider2D>().enabled = true;
	}
	public static void Disable(this Transform _this) {
		if (_this.GetComponent<Renderer>() != null) _this.GetComponent<Renderer>().enabled = false;
		if (_this.GetComponent<Collider>() != null) _this.GetComponent<Collider>().enabled = false;
		if (_this.GetComponent<Collider2D>() != null) _this.GetComponent<Collider2D>().enabled = false;
	}
	#endregion
	#region Collider
	public static void CheckActive(this GameObject _this, bool active) {
		// Unity's overloaded null check also skips destroyed objects, so this can be called on a
		// reference that may already be gone.
		if (_this != null) _this.SetActive(active);
	}
	#endregion
	#endregion
	
	#region Collider2D
	public static void Enable(this Collider2D _this) {
		if (_this != null) _this.enabled = true;
	}
	
	public static void Disable(this Collider2D _this) {
		if (_this != null) _this.enabled = false;
	}
	#endregion
	
	#region Vector2
	public static Vector2 Vec2(this Vector3 _this) {
		return new Vector2(_this.x, _this.y);
	}
	#endregion

	#region 汎用アクティブ
	public static void SetActive(this Transform _this, bool active) {
		_this.gameObject.SetActive(active);
	}

	public static void SetActive(this SpriteRenderer _this, bool active) {
		_this.gameObject.SetActive(active);
	}
	#endregion

	#region Color
	public static void SetColor(this Material _this, Color arg_color) {
		_this.color = arg_color;
	}

	public static void SetColor(this Material _this, float arg_alpha) {
		// Keeps the material's RGB and replaces only its alpha.
		_this.color = new Color(_this.color.r, _this.color.g, _this.color.b, arg_alpha);
	}

	public static void SetColor(this ref Color _this, Color arg_color) {
		_this = arg_color;
	}

	public static void SetColor(this ref Color _this, float arg_alpha) {
		_this = new Color(_this.r, _this.g, _this.b, arg_alpha);
	}

	// カラーコード取り出し
	public static string ToColorCode(this Color aColor){
		// Converting to Color32 turns each channel into a byte from 0 to 255.
		var color = (Color32)aColor;
		// Addition binds tighter than shifting, so this computes (((256+r)<<8)+g)<<8, then adds b;
		// the 256 puts a leading 1 above the three bytes so the hex text always has seven digits,
		// and Slice(1) drops it. Example: r=255, g=0, b=128 gives 0x1FF0080, "1FF0080", then
		// "FF0080".
		return ((((256 + color.r) << 8) + color.g << 8) + color.b).ToString("X").Slice(1); 
	}

	public static string Slice(this string aString,int num){
		// Returns the text from index num to the end.
		return aString.Substring(num, aString.Length - num);
	}
	#endregion

	#region tk2dSprite
	public static void SetColor(this tk2dSprite _this, Color arg_color) {
		_this.color = arg_color;
	}

	public static void SetColor(this tk2dSprite _this, float arg_alpha) {
		_this.color = new Color(_this.color.r, _this.color.g, _this.color.b, arg_alpha);
	}

	public static void SetColor(this tk2dSprite _this, Color arg_color, float arg_alpha) {
		// Takes RGB from arg_color and replaces its alpha with arg_alpha.
		_this.color = new Color(arg_color.r, arg_color.g, arg_color.b, arg_alpha);
	}

	public static void SetColor(this tk2dBaseSprite _this, Color arg_color) {
		_this.color = arg_color;
	}

	public static void SetColor(this tk2dBaseSprite _this, float arg_alpha) {
		_this.color = new Color(_this.color.r, _this.color.g, _this.color.b, arg_alpha);
	}

	public static void SetColor(this tk2dBaseSprite _this, Color arg_color, float arg_alpha) {
		_this.color = new Color(arg_color.r, arg_color.g, arg_color.b, arg_alpha);
	}
	#endregion
	#region Scale
	public static void SetScale(this tk2dSprite _this, float arg_scale, bool arg_transform = false) {
		// With arg_transform the GameObject's localScale is set; otherwise the sprite's own scale,
		// leaving the transform alone, and z is always 1 in the float overloads.
		if (arg_transform) {
			_this.transform.localScale = new Vector3(arg_scale, arg_scale, 1f);
		} else {
			_this.scale = new Vector3(arg_scale, arg_scale, 1f);
		}
	}

	public static void SetScale(this tk2dSprite _this, Vector3 arg_scale, bool arg_transform = false) {
		if (arg_transform) {
			_this.transform.localScale = arg_scale;
		} else {
			_this.scale = arg_scale;
		}
	}

	public static void SetScale(this tk2dSpriteAnimator _this, float arg_scale, bool arg_transform = false) {
		if (arg_transform) {
			_this.transform.localScale = new Vector3(arg_scale, arg_scale, 1f);
		} else {
			// The animator overloads write to the scale of the sprite returned by Sprite.
			_this.Sprite.scale = new Vector3(arg_scale, arg_scale, 1f);
		}
	}

	public static void SetScale(this tk2dSpriteAnimator _this, Vector3 arg_scale, bool arg_transform = false) {
		if (arg_transform) {
			_this.transform.localScale = arg_scale;
		} else {
			_this.Sprite.scale = arg_scale;
		}
	}
	#endregion

	#region tk2dSpriteActive
	public static void SetActive(this tk2dSprite _this, bool arg_flag) {

		_this.gameObject.SetActive(arg_flag);
	}
	public static void SetActive(this tk2dSpriteAnimator _this, bool arg_flag) {
		
		_this.gameObject.SetActive(arg_flag);
	}
	#endregion
	#region tk2dSpriteEnableDisable
	public static void Enable(this tk2dSprite _this) {
		// Enable and Disable overwrite the whole tint, alpha included, with white or gray, so any
		// earlier color is lost; colliders on the same object follow the same switch.
		_this.color = Color.white;
		
		if (_this.GetComponent<Collider>() != null) _this.GetComponent<Collider>().enabled = true;
		if (_this.GetComponent<Collider2D>() != null) _this.GetComponent<Collider2D>().enabled = true;
	}
	
	public static void Disable(this tk2dSprite _this) {
		_this.color = Color.gray;
		
		if (_this.GetComponent<Collider>() != null) _this.GetComponent<Collider>().enabled = false;
		if (_this.GetComponent<Collider2D>() != null) _this.GetComponent<Collider2D>().enabled = false;
	}

	public static void Enable(this tk2dClippedSprite _this) {
		_this.color = Color.white;
		
		if (_this.GetComponent<Collider>() != null) _this.GetComponent<Collider>().enabled = true;
		if (_this.GetComponent<Collider2D>() != null) _this.GetComponent<Collider2D>().enabled = true;
	}
	
	public static void Disable(this tk2dClippedSprite _this) {
		_this.color = Color.gray;
		
		if (_this.GetComponent<Collider>() != null) _this.GetComponent<Collider>().enabled = false;
		if (_this.GetComponent<Collider2D>() != null) _this.GetComponent<Collider2D>().enabled = false;
	}
	#endregion
	#region tk2dText
	public static void SetTextFloat(this tk2dTextMesh _this, float value, string format = "") {
		
		// An empty format falls back to the parameterless ToString, which uses the current
		// culture.
		_this.text = format == string.Empty ? value.ToString() : value.ToString(format);
		
	}
	public static void SetTextInt(this tk2dTextMesh _this, int value, string format = "") {
		
		_this.text = format == string.Empty ? value.ToString() : value.ToString(format);
	}
	#endregion
	
	#region UISprite
	public static void Enable(this UISprite _this) {
		
		
		if (_this.enabled == false) _this.enabled = true;
		if (_this.GetComponent<Collider>() != null) _this.GetComponent<Collider>().enabled = true;
		if (_this.GetComponent<Collider2D>() != null) _this.GetComponent<Collider2D>().enabled = true;
	}
	
	public static void Disable(this UISprite _this) {
		if (_this.enabled == true)  _this.enabled = false;
		if (_this.GetComponent<Collider>() != null) _this.GetComponent<Collider>().enabled = false;
		if (_this.GetComponent<Collider2D>() != null) _this.GetComponent<Collider2D>().enabled = false;
	}
	#endregion
	
	#region SpriteRenderer
	public static void SetColor(this SpriteRenderer _this, float arg_alpha) {
		// The color property hands back a copy, so the struct is edited locally and then assigned
		// back.
		Color col = _this.color;
		col.a = arg_alpha;
		_this.color = col;
	}
	#endregion

	#region Animation
	public static void CheckPlay(this Animation _this) {
		// Starts the default clip only when nothing is playing, so a running animation is not
		// restarted.
		if (_this != null && _this.isPlaying == false) _this.Play();
	}
	#endregion

	#region Enum
	public static bool HasFlag(this System.Enum _this, System.Enum arg_flag) {
		
		// True when the values share at least one set bit, not only when all bits of arg_flag are
		// set, e.g. 0b0110 against 0b0011 is true; both are widened to long so any underlying enum
		// type works.
		return (Convert.ToInt64(_this) & Convert.ToInt64(arg_flag)) != 0;
	}
	
	public static int GetBitGravity(this NendUnityPlugin.Common.Gravity[] _this) {
		
		int result = 0;
		
		for (int i = 0; i < _this.Length; i++) {
			// ORs every gravity value into one mask; an empty array gives 0.
			result |= (int)_this[i];
		}
		
		return result;
	}
	
	public static bool HasFlag(this int _this, int flag) {
		
		return (_this & flag) != 0;
	}
	#endregion
	
	#region RigidBody
	public static void ZRoteBlowOff(this GameObject _this, Vector3 arg_dir, float arg_velocity, float arg_z_rote, RigidbodyConstraints arg_flag=RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezeRotationZ) {
		
		// Without a Rigidbody the call does nothing.
		if (_this.GetComponent<Rigidbody>() == null) return;

		_this.GetComponent<Rigidbody>().useGravity = true;
		_this.GetComponent<Rigidbody>().isKinematic = false;
		_this.GetComponent<Rigidbody>().angularDrag = 0f;
		// Starts from all positions plus X and Y rotation frozen and clears whatever bits arg_flag
		// holds; with the default flag, X and Y position become free while Z position and X/Y
		// rotation stay frozen, so the body moves in the XY plane and spins only about Z.
		_this.GetComponent<Rigidbody>().constraints = (RigidbodyConstraints)((int)(RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY) & ~(int)arg_flag);

		// A zero direction normalizes to zero, giving no linear velocity.
		Vector3 dir = arg_dir.normalized;
		
		_this.GetComponent<Rigidbody>().velocity = dir*arg_velocity;
		_this.GetComponent<Rigidbody>().angularVelocity = new Vector3(0f, 0f, arg_z_rote);
	}
	
	public static void SetGravity(this Rigidbody _this, bool active, RigidbodyConstraints flags=RigidbodyConstraints.FreezePositionY) {
		_this.useGravity = active;
		// FreezePositionY is always in the mask, so turning gravity on always frees Y motion and
		// turning it off freezes Y along with any other given flags.
		flags |= RigidbodyConstraints.FreezePositionY;
		if (active) {
			_this.constraints &= ~flags;
		} else {
			_this.constraints |= flags;
		}
	}
	#endregion
	#region Rotation
	public static void LookAt2D(this Transform self, Transform target, Vector2 forward) {
		self.LookAt2D(target.position, forward);
	}
	
	public static void LookAt2D(this Transform self, Vector3 target, Vector2 forward) {
		var diffAngle = GetForwardDiffPoint(forward);
		var direction = target - self.position;
		// Atan2 yields the direction's angle from +x in degrees, counter-clockwise.
		var angle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;
		// Rotates about z only; example: a target straight above with forward up gives 90 - 90 =
		// 0, leaving the object unrotated.
		self.rotation = Quaternion.AngleAxis(angle - diffAngle, Vector3.forward);
	}

	/// <summary>
	/// 進行方向の補正角度を返す
	/// </summary>
	private static float GetForwardDiffPoint(Vector2 forward) {
		// Any forward other than up gets no correction.
		if (Equals(forward, Vector2.up)) {
			return 90f;
		}
		if (Equals(forward, Vector2.right)) {
			return 0f;
		}
		return 0f;
	}
	#endregion
	
	#region Time
	public static string CountToTime(this decimal _this) {
		
		// Example 3725 seconds: h = 1, m = floor(125/60) = 2, s = 5, giving "01:02:05"; hours are
		// not capped, so 360000 gives "100:00:00".
		decimal h = Math.Floor(_this/60/60);
		decimal m = Math.Floor((_this-(h*60*60))/60);
		decimal s = _this%60;
		
		string result = string.Format("{0:00}:{1:00}:{2:00}", h, m, s);
		return result;
	}
	
	public static string CountToTime(this double _this) {

		double h = Math.Floor(_this/60/60);
		double m = Math.Floor((_this-(h*60*60))/60);
		// For double input the seconds keep their fraction, and "00" formatting rounds it, so 5.7
		// shows as 06.
		double s = _this%60;
		
		string result = string.Format("{0:00}:{1:00}:{2:00}", h, m, s);
		return result;
	}

	/// <summary>
	/// 00:00までのテキスト化
	/// </summary>
	public static string CountToMinutesTime(this double _this) {

		// Minutes are not wrapped into hours and seconds are floored: 3725 gives "62:05", 125.7
		// gives "02:05".
		double m = Math.Floor(_this/60);
		double s = Math.Floor(_this%60);
		
		string result = string.Format("{0:00}:{1:00}", m, s);
		return result;
	}
	#endregion
	
	#region Parse
	public static decimal DecimalParse(this XmlDocument _this, string tag) {
		// Uses the text of the first node matched by the XPath in tag.
		string temp = XMLReplace(_this.SelectNodes(tag)[0].InnerText);
		decimal value = new decimal(0);
		// TryParse leaves 0 when the text is not a number; Number style with the invariant culture
		// accepts a sign, '.' as decimal point and ',' as group separator.
		decimal.TryParse(temp, NumberStyles.Number, CultureInfo.InvariantCulture, out value);
		XMLParamDebug(tag, temp);
		return value;
	}

	public static float SingleParse(this XmlDocument _this, string tag) {
		string temp = XMLReplace(_this.SelectNodes(tag)[0].InnerText);
		float value = 0f;
		float.TryParse(temp, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out value);
		XMLParamDebug(tag, temp);
		return value;
	}

	public static int IntParse(this XmlDocument _this, string tag) {
		string temp = XMLReplace(_this.SelectNodes(tag)[0].InnerText);
		int value = 0;
		// Unlike the decimal and float readers, this uses int.TryParse's default style and the
		// current culture.
		int.TryParse(temp, out value);
		XMLParamDebug(tag, temp);
		return value;
	}

	public static float FroatParse(this XmlDocument _this, string tag) {
		string temp = XMLReplace(_this.SelectNodes(tag)[0].InnerText);
		float value = 0f;
		float.TryParse(temp, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out value);
		return value;
	}
	
	public static string StringParse(this XmlDocument _this, string tag) {
		string temp = XMLReplace(_this.SelectNodes(tag)[0].InnerText);
		XMLParamDebug(tag, temp);
		return temp;
	}
	
	public static decimal[] DecimalParses(this XmlDocument _this, string tag) {
		// Whitespace is stripped before splitting on ',', so "1, 2 ,3" gives three entries; an
		// empty entry, e.g. from a trailing comma, parses to 0.
		string[] entries = XMLReplace(_this.SelectNodes(tag)[0].InnerText).Split(',');
		
		decimal[] value = new decimal[entries.Length];
		
		for (int i = 0; i < entries.Length; i++) {
			decimal.TryParse(entries[i], NumberStyles.Number, CultureInfo.InvariantCulture, out value[i]);
		}
		
		XMLParamDebug(tag, entries);
		
		return value;
	}
	
	public static float[] SingleParses(this XmlDocument _this, string tag) {
		string[] entries = XMLReplace(_this.SelectNodes(tag)[0].InnerText).Split(',');
		
		float[] value = new float[entries.Length];
		
		for (int i = 0; i < entries.Length; i++) {
			float.TryParse(entries[i], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out value[i]);
		}
		
		XMLParamDebug(tag, entries);
		
		return value;
	}

	public static int[] IntParses(this XmlDocument _this, string tag) {
		string[] entries = XMLReplace(_this.SelectNodes(tag)[0].InnerText).Split(',');
		
		int[] value = new int[entries.Length];
		
		for (int i = 0; i < entries.Length; i++) {
			int.TryParse(entries[i], out value[i]);
		}
		
		XMLParamDebug(tag, entries);
		
		return value;
	}
	
	public static string[] StringParses(this XmlDocument _this, string tag) {
		// Entries are returned as split; empty node text gives one empty string.
		string[] entries = XMLReplace(_this.SelectNodes(tag)[0].InnerText).Split(',');
		
		XMLParamDebug(tag, entries);
		
		return entries;
	}
	#endregion
	
	#region Colors
	/// <summary>
	/// UnityEngine.Colorを #RRGGBB 形式の文字列に変換
	/// </summary>
	public static string ColorToUInt(this Color _this) {
		Color c = _this;
		
		// Each channel is scaled to 0–255 and floored, so 0.5 becomes 127, written "7F".
		int red = Mathf.FloorToInt(c.r * 255);
		int green = Mathf.FloorToInt(c.g * 255);
		int blue = Mathf.FloorToInt((c.b * 255));
		
		return string.Format("#{0:X2}{1:X2}{2:X2}", red, green, blue);
	}
	
	/// <summary>
	/// UnityEngine.Colorに変換
	/// </summary>
	public static Color UIntToColor(this uint _this) {
		float divratio = 1/255f;			//	変換用
		//	uint色からColorに変換
		Color col = Color.black;
		// Bits 16–23 become red, 8–15 green and 0–7 blue, each scaled by 1/255; e.g. 0xFF8000
		// gives r=1, g≈0.502, b=0, and the top byte is ignored since alpha is set to 1.
		col.r = divratio * ((_this >> 16) & 0xFF);
		col.g = divratio * ((_this >> 8) & 0xFF);
		col.b = divratio * ((_this >> 0) & 0xFF);
		col.a = 1f;
		return col;
	}
	#endregion
	
	#region Debug
	private static void XMLParamDebug(string variable, object obj) {
	}
	
	private static string XMLReplace(string text) {
		// Strips line feeds, ASCII spaces, full-width spaces and tabs everywhere in the text,
		// including between words of a string value.
		return text.Replace("\n", string.Empty).Replace(" ", string.Empty).Replace("　", string.Empty).Replace("\t", string.Empty);
	}
	#endregion

	
	public static bool RotationRange(this float _this, float criteria, float range) {
		// Both ends are clamped to 0–180: criteria 170 with range 20 gives 150–180, so 185 falls
		// outside.
		float min = Mathf.Clamp(criteria - range, 0, 180);
		float max = Mathf.Clamp(criteria + range, 0, 180);
		
		return _this >= min && _this <= max;
	}

	#region 子・孫取得
	public static List<T> GetAllChildren<T>(this Transform _this, bool includeInactive = true) where T : UnityEngine.Component {
		// GetComponentsInChildren also returns the component on this object and, with
		// includeInactive, inactive descendants; the result is ordered by name.
		var children = _this.GetComponentsInChildren<T>(includeInactive)
			.OrderBy(t=>t.name)
				.ToList();
		
		// Removes the entry that is this Transform itself, which can only match when T is
		// Transform.
		children.RemoveAll(t => t == _this);
		
		return children;
	}
	
	public static List<T> GetChildrenWithoutGrandchildren<T>(this Transform _this) where T : UnityEngine.Component {
		
		List<T> children = new List<T>();
		// Enumerating a Transform visits only its direct children.
		foreach (Transform t in _this.transform) {
			// GetComponent returns null for a child lacking T, so the list holds one entry per
			// child, possibly null.
			children.Add(t.gameObject.GetComponent<T>());
			
		}
		
		return children;
	}
	#endregion
	
	/// <summary>
	/// Sets whichever 3D and 2D colliders exist on this component's GameObject.
	/// </summary>
	public static void SetCollider(this Component _this, bool isEnabled) {
		Collider collider = _this.GetComponent<Collider>();
		if (collider != null) collider.enabled =isEnabled;
		
		Collider2D collider2D = _this.GetComponent<Collider2D>();
		if (collider2D != null) collider2D.enabled =isEnabled;
	}
	
	public static bool ListEqual<T>(this List<T> _this, List<T> compar) where T : IComparable {
		// Two empty lists start false and stay so, comparing unequal; otherwise lengths must match
		// and every pair must have the same ToString text.
		bool isEquals = _this.Count > 0?true:false;
		
		if (_this.Count != compar.Count) return false;
		
		for (int i = 0; i < _this.Count && i < compar.Count; i++) {
			isEquals = isEquals && (_this[i].ToString() == compar[i].ToString());
		}
		return isEquals;
	}
}
