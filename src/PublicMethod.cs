/*
 * Static helpers used across the game: stopwatch logging with the caller's file and line,
 * coroutine fades and sequencing, string, angle and prefab utilities, weighted random choice,
 * Japanese number units and a byte-scanning text-encoding detector. The only shared state is the
 * timer start time, which TimerStart sets and TimerStop reads, so the two calls must be made as a
 * pair and in that order. The IEnumerator helpers do nothing until a MonoBehaviour starts them as
 * coroutines.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Text;
using System.Reflection;
using System.Linq;
using System.Diagnostics;

// 処理時間計測用メソッド
public class PublicMethod {
	/// <summary>
	/// Shared by all callers, so a nested TimerStart overwrites the outer start time.
	/// </summary>
	static DateTime startTime;

	public static void TimerStart(){
		startTime = DateTime.Now;
		System.Diagnostics.StackTrace stack = new System.Diagnostics.StackTrace(true);
		// Frame 1 is the method that called TimerStart. File and line come from debug symbols and
		// may be null or 0 without them.
		System.Diagnostics.StackFrame frame = stack.GetFrame(1);
		int line = frame.GetFileLineNumber();
		string file = frame.GetFileName ();
		UnityEngine.Debug.Log(StringBuild(file,"->(",line.ToString(),")"," PublicMethod:TimerStart"));
	}

	public static void TimerStop(){
		System.Diagnostics.StackTrace stack = new System.Diagnostics.StackTrace(true);
		System.Diagnostics.StackFrame frame = stack.GetFrame(1);
		int line = frame.GetFileLineNumber();
		string file = frame.GetFileName ();
		double	timer = ( DateTime.Now - startTime).TotalSeconds ;
		UnityEngine.Debug.Log(StringBuild(file,"->(",line.ToString(),")"," TimerStop--> :",timer.ToString()));
	}
	
	/// <summary>
	/// Fades from alpha 0 to 1 when addalpha is true, or from 1 to 0 otherwise, over interval
	/// seconds of level time. At the end the object is left active only after a fade-in.
	/// </summary>
	public static IEnumerator AlphaLerp (SpriteRenderer sprite, float interval, bool addalpha) {
		if (sprite == null) {
			yield break;	
		}
			float starttime = Time.timeSinceLevelLoad;
			float diff = Time.timeSinceLevelLoad - starttime;
			
			float min = addalpha ? 0 : 1;
			float max = addalpha ? 1 : 0;
			sprite.gameObject.SetActive (true);
			sprite.SetColor (addalpha ? min : max);
		
			// The loop runs one frame past interval, and Mathf.Lerp clamps t to 1, so the last
			// alpha set is exactly max.
			while(diff <= interval) {
				diff = Time.timeSinceLevelLoad - starttime;
				float aplpha = Mathf.Lerp (min, max, diff / interval);
				sprite.SetColor (aplpha);
				yield return null;
			}
			sprite.gameObject.SetActive (addalpha);
		}
		
		/// <summary>
		/// Same fade as the SpriteRenderer overload, using UISprite's own SetActive.
		/// </summary>
		public static IEnumerator AlphaLerp (UISprite sprite, float interval, bool addalpha) {
			if (sprite == null) {
				yield break;	
			}
			float starttime = Time.timeSinceLevelLoad;
			float diff = Time.timeSinceLevelLoad - starttime;
			
			float min = addalpha ? 0 : 1;
			float max = addalpha ? 1 : 0;
			sprite.SetActive (true);
			sprite.SetColor ( addalpha ? min : max );
		
			while(diff <= interval) {
				diff = Time.timeSinceLevelLoad - starttime;
				float aplpha = Mathf.Lerp (min, max, diff / interval);
				sprite.SetColor ( aplpha );
				yield return null;
			}
			sprite.SetActive ( addalpha );
		}

	// stringを結合させる<param.Length
	public static string StringBuild(params object[] param) {
		StringBuilder SB	=	new StringBuilder();
		
		for (int i=0; i<param.Length; ++i) {
			SB.Append(param[i]);
		}
		
		return SB.ToString();
	}

	public static string InitialsUpper (string arg_str) {
		// "abc" becomes "Abc"; an empty string throws because index 0 does not exist.
		return arg_str[0].ToString().ToUpper() + arg_str.Substring(1);
	}
		
	public static T FindGetComponent<T>(string gameObjectName) 
		where T : MonoBehaviour
	{
		// GameObject.Find sees only active objects. The result is null when none is found or when
		// the object lacks a T.
		GameObject obj = GameObject.Find(gameObjectName);
		if (null != obj) {
			return obj.GetComponent<T>();
		}else{
			return null;
		}		
	}
	
	// 半角空白(%20)をデコードした結果、全角空白()になるのを防ぐ
	public static string MyEscapeURL(string url)
	{
		// EscapeURL writes spaces as "+", and the Replace turns them into "%20".
		return WWW.EscapeURL(url).Replace("+", "%20");
	}
	
	/// <summary>
	/// GameObjectの表示・非表示を切り替える.
	/// </summary>
	/// <param name="arg_obj"> 切り替えたいオブジェクト.</param>
	/// <param name="arg_active_flag"> 表示させたいならどうぞ.</param>
	public static void SetActive (GameObject arg_obj, bool arg_active_flag)
	{
		// Only the Renderer and Collider are toggled; the GameObject, its children and its scripts
		// stay active.
		if (arg_obj.GetComponent<Renderer>()) {
			arg_obj.GetComponent<Renderer>().enabled = arg_active_flag;
		}
		
		if (arg_obj.GetComponent<Collider>()) {
			arg_obj.GetComponent<Collider>().enabled = arg_active_flag;
		}
	}

	/// <summary>
	/// 比較演算子.
	/// </summary>
	/// <returns> 比較した結果を返す.</returns>
	/// <param name="arg_reference_value"> 基準値.</param>
	/// <param name="arg_comparison_value"> 比較値.</param>
	/// 使用用途を間違えると、バグを誘発する可能性があります。--> 使用しない<-- で、
	public static bool Comparison (int arg_reference_value, int arg_comparison_value) {
		// True only when the reference value is strictly smaller: (3, 5) gives true and (5, 5)
		// gives false.
		if (arg_reference_value < arg_comparison_value) {
			return true;
		}
		return false;
	}
	
	//何かしら動かした時の加速値の取得
	public static Vector3 Acceleration(){
		Vector3 dir = Vector3.zero; 
		
		dir.x = Rad2Deg(Input.acceleration.x);
		dir.y = Rad2Deg(Input.acceleration.y);
		dir.z = Rad2Deg(Input.acceleration.z);

		return dir;
	}
	
	/// <summary>
	/// The PI factors cancel, so the result is 180 × (a + 0.5) clamped to 0..180. An axis value of
	/// 0 gives 90, 0.5 gives 180, and -1 gives -0.5, which the next step moves to 0, so the result
	/// is 0.
	/// </summary>
	static float Rad2Deg(float rad)
	{
		float tmp = rad;
		tmp += 0.5f;
		tmp = (tmp < 0f)? tmp += 0.5f: tmp;
		return Mathf.Clamp(180f / Mathf.PI * tmp * Mathf.PI, 0, 180f);
	}
	
	/// <summary>
	/// 順次、処理を実行できるように、メソッド宣言を複数行わずに行える
	/// </summary>
	/// <returns>The task.</returns>
	/// <param name="arg_action">Argument action.</param>
	public static IEnumerator PseudoTask(Action[] arg_action){
		// One action runs per frame. The first runs as soon as the coroutine starts.
		foreach( Action action in arg_action ){
			action();
			yield return null;
		}
	}
	
	/// <summary>
	/// 処理順番を保障するメソッド
	/// </summary>
	/// <returns></returns>
	public static IEnumerator WaitMethod (float arg_wait_time, Action arg_action = null) {
		// WaitForSeconds uses scaled time, so a time scale of 0 holds the action back.
		yield return new WaitForSeconds (arg_wait_time);
		if (arg_action != null) {
			arg_action ();
		}
	}
	
	/// <summary>
	/// 角度ラジアン変換.
	/// </summary>
	/// <returns>変換された値.</returns>
	/// <param name="arg_degree">変換したい角度.</param>
	public static float DegToRad (float arg_degree){
		// 180 degrees gives PI.
		return (arg_degree / 180f) * Mathf.PI;
	}
	/// <summary>
	/// ラジアン角度変換.
	/// </summary>
	/// <returns>変換された値.</returns>
	/// <param name="arg_radian">変換したい値.</param>
	public static float RadToDeg (float arg_radian){
		return (arg_radian * 180f) / Mathf.PI;
	}
		
	/// <summary>
	/// プレファブ生成メソッド
	/// </summary>
	/// <returns>NameからClone文字を削除し、生成されたプレファブを返す.</returns>
	/// <param name="arg_prefab">Original.</param>
	public static GameObject PrefabMake (GameObject arg_prefab) {
		GameObject GO = UnityEngine.Object.Instantiate (arg_prefab);
		string cloneStr = "(Clone)";
		// Only the first "(Clone)" that Instantiate appends is removed, so the name matches the
		// prefab's.
		int index = GO.name.IndexOf(cloneStr);
		if( index >= 0 ){
			GO.name = GO.name.Remove(index, cloneStr.Length);
		}
		return GO;
	}
	/// <summary>
	/// プレファブ生成メソッド
	/// </summary>	
	/// <returns>NameからClone文字を削除し、生成されたプレファブを返す.</returns>
	/// <param name="arg_prefab">Original.</param>
	/// <param name="arg_position">Transform.</param>
	public static GameObject PrefabMake (GameObject arg_prefab, Vector3 arg_position) {
		GameObject GO = UnityEngine.Object.Instantiate (arg_prefab, arg_position, Quaternion.identity);
		string cloneStr = "(Clone)";
		int index = GO.name.IndexOf(cloneStr);
		if( index >= 0 ){
			GO.name = GO.name.Remove(index, cloneStr.Length);
		}
		return GO;
	}
	
	/// <summary>
	/// 確率に応じて添え字を選ぶメソッド
	/// </summary>
	/// <returns>ここに返却されて欲しい値を添え字未指定で返却してください。</returns>
	/// <param name="probs">確率(0～1の間)を記述してください</param>
	public static int Choose (float[] probs) {
	    
	    float total = 0;
	 
	    foreach (float elem in probs) {
	        total += elem;
	    }
	 
	    // The weights need not sum to 1. For {0.2, 0.5, 0.3} and a point of 0.6, the first weight
	    // fails and leaves 0.4, which is below 0.5, so index 1 is chosen.
	    float randomPoint = UnityEngine.Random.value * total;
	 
	    for (int i= 0; i < probs.Length; i++) {
	        if (randomPoint < probs[i]) {
	            return i;
	        } else {
	            randomPoint -= probs[i];
	        }
	    }
	    // Reached when the point equals the total, since Random.value can return 1. An empty array
	    // gives -1.
	    return probs.Length - 1;
	}

	/// <summary>
	/// 対象のMyRangeAttribute一致データを探し、できるなら取り出します。
	/// </summary>
	/// <returns>The my range.</returns>
	/// <param name="arg_type">Arg type.</param>
	/// <param name="arg_variable_name">Arg variable name.</param>
	public static MyRangeAttribute GetMyRange (Type arg_type, string arg_variable_name) {
		// Only public properties are searched. Null is returned when the property has no
		// MyRangeAttribute, and a missing property passes null to GetCustomAttribute, which
		// throws.
		return (MyRangeAttribute)Attribute.GetCustomAttribute(arg_type.GetProperty(arg_variable_name), typeof(MyRangeAttribute));
	}
	

	/// <summary>
	/// 文字の形式？置いといて、違う種類の言語が読み込めるように引数の型を変えれると思います。
	/// </summary>
	/// <returns></returns>
	/// <param name="arg_str"></param>
	/// <param name="arg_enco"></param>
	public static string ConvertEncoding (string arg_str, Encoding arg_enco) {
		// The string's own UTF-16 bytes are converted, so only characters arg_enco cannot hold
		// become '?'.
		byte[] arg_code = Encoding.Unicode.GetBytes(arg_str);
		byte[] tempCode = Encoding.Convert(Encoding.Unicode, arg_enco, arg_code);         // ここでバイトが再形成される
		// The converted bytes are decoded with the same encoding to give the returned string.
		string resultStr = arg_enco.GetString(tempCode);
		return resultStr;
	}
		
	/// <summary>
	/// 桁を分けて分かりやすく示します
	/// </summary>
	/// <returns>The convert.</returns>
	/// <param name="value">Value.</param>
	public static string UnitConvert (decimal value){
		// Groups digits by Japanese four-digit units. 123456 is divided by 10^4 to 12.3456 and
		// shown as "12.3 万", rounded to one decimal. Values above 10^24 fall through every branch
		// and return an empty string.
		string displayValue = string.Empty;
		decimal tempValue = value;
		string[] Unit = new string[9]{ string.Empty, string.Empty, string.Empty, string.Empty
			, " 万"
	        , " 億"
	        , " 兆"
	        , " 京"
	        , " 垓" };
		
		if(value >= 10000 && value < 100000000){            //1 0000
			decimal evalue = (decimal)Math.Pow(10, 4);
			tempValue = value / evalue;
			displayValue = tempValue.ToString("#,##0.0") + Unit[4];
	        }
		else if(value >= 100000000 && value < 1000000000000m){
			decimal evalue = (decimal)Math.Pow(10, 8);
			tempValue = value / evalue;
			displayValue = tempValue.ToString("#,##0.0") + Unit[5];
	        }
		else if(value >= 1000000000000m && value < 10000000000000000m){
			decimal evalue = (decimal)Math.Pow(10, 12);
			tempValue = value / evalue;
			displayValue = tempValue.ToString("#,##0.0") + Unit[6];
	        }
		else if(value >= 10000000000000000m && value < 100000000000000000000m){
			decimal evalue = (decimal)Math.Pow(10, 16);
			tempValue = value / evalue;
			displayValue = tempValue.ToString("#,##0.0") + Unit[7];
	        }
		else if(value >= 100000000000000000000m && value <= 100000000000000000000000m){
			decimal evalue = (decimal)Math.Pow(10, 20);
			tempValue = value / evalue;
			displayValue = tempValue.ToString("#,##0.0") + Unit[8];
	        }
		else if(value < 10000){
			displayValue = tempValue.ToString("#,##0");
	        }
		
		return displayValue;
	
	}

	/// <summary>
	/// Guesses a byte array's text encoding in stages: control bytes mean UTF-16 or binary (null),
	/// pure 7-bit text means ASCII, ISO-2022-JP escape sequences mean code page 50220, and
	/// otherwise Shift_JIS, EUC-JP and UTF-8 are scored and the highest wins. An empty array passes
	/// the first two checks and returns ASCII. "あ" in UTF-8 (E3 81 82) scores 3 for UTF-8, 2 for
	/// Shift_JIS and 0 for EUC-JP, so UTF8 is returned. A tie or all-zero scores returns null.
	/// </summary>
	public static Encoding GetCode(byte[] bytes)
	{
		int len = bytes.Length;
		byte b1, b2, b3, b4;
		
		// バイナリファイルの可能性
		bool binary = false;
		for (int i = 0; i < len; i++) {
			b1 = bytes [i];
			// コントロールコードの0-6, 0x7F, 0xFFは入らない
			if (b1 <= 0x06 || b1 == 0x7F || b1 == 0xFF) {
				binary = true;
				// The first 0x00 followed by a byte up to 0x7F returns Unicode at once, even if
				// earlier bytes marked the data as binary; i < len - 1 keeps the next index in
				// range.
				if (b1 == 0x00 && i < len - 1 && bytes [i + 1] <= 0x7F) { 
					return Encoding.Unicode;
				}
			}
		}
		if (binary) {
			return null;
		}
		
		// jis codeの可能性
		bool isjis = true;
		for (int i = 0; i < len; i++) {
			b1 = bytes [i];
			if (b1 == 0x1B || 0x80 <= b1) {
				isjis = false;
				break;
			}
		}
		if (isjis) {
			return Encoding.ASCII;
		}
		
		// jisかどうかチェック
		for (int i = 0; i < len - 2; i++) {
			b1 = bytes [i];
			b2 = bytes [i + 1];
			b3 = bytes [i + 2];

			if (b1 == 0x1b) {
				if (b2 == 0x24 && b3 == 0x40) { 
					// JIS_0208 1978
					return Encoding.GetEncoding (50220);
				}
				if (b2 == 0x24 && b3 == 0x42) {
					// JIS_0208 1983
					return Encoding.GetEncoding (50220);
				}
				if (b2 == 0x28) {
					if (b3 == 0x42 || b3 == 0x4a) {
						// JIS_ASC
						return Encoding.GetEncoding (50220);
					}
				}
				if (b2 == 0x28 && b3 == 0x49) {
					// JIS_KANA
					return Encoding.GetEncoding (50220);
				}

				if (i < len - 3) {
					b4 = bytes [i + 3];
					if (b2 == 0x24 && b3 == 0x28 && b4 == 0x44) {
						// JIS_0212
						return Encoding.GetEncoding (50220);
					}
					
					if (i < len - 5 && 
					    b2 == 0x26 && b3 == 0x40 && 
					    b4 == 0x1B && bytes [i + 4] == 0x24 && bytes [i + 5] == 0x42) {
						// JIS_0208 1990
						return Encoding.GetEncoding (50220);
					}
					
				}
			}
		}

		// sjis, euc-jp, utf-8の確率計測
		int sjisval = 0;
		int eucjpval = 0;
		int utf8val = 0;
		
		// sjisの文字判定
		for (int i = 0; i < len - 1; i++) {
			b1 = bytes [i];
			b2 = bytes [i + 1];
			if ((0x81 <= b1 && b1 <= 0x9F) || (0xE0 <= b1 && b1 <= 0xFC)) {
				if ((0x40 <= b2 && b2 <= 0x7E) || (0x80 <= b2 && b2 <= 0xFC)) {
					sjisval += 2;
					i++;
				}
			}
		}
			
		// eucの文字判定
		for (int i = 0; i < len - 1; i++) {
			b1 = bytes [i];
			b2 = bytes [i + 1];
			if ((0xA1 <= b1 && b1 <= 0xFE && 0xA1 <= b2 && b2 <= 0xFE) || 
			    (b1 == 0x8E && 0xA1 <= b2 && b2 <= 0xDF)) {
				// 2バイト文字
				eucjpval += 2;
				i++;
			} else if (i < len - 2) {
				b3 = bytes [i + 2];
				if (b1 == 0x8F && 0xA1 <= b2 && b2 <= 0xFE && 
				    0xA1 <= b3 && b3 <= 0xFE) {
					// 3バイト文字
					eucjpval += 3;
					i += 2;
				}
			}
		}
			
		// utf8の判定
		for (int i = 0; i < len - 1; i++) {
			b1 = bytes [i];
			b2 = bytes [i + 1];
			if (0xC0 <= b1 && b1 <= 0xDF && 0x80 <= b2 && b2 <= 0xBF) {
				// 2byte文字
				utf8val += 2;
				i++;
			} else if (i < len - 2) {
				b3 = bytes [i + 2];
				if (0xE0 <= b1 && b1 <= 0xEF && 0x80 <= b2 && 
				    b2 <= 0xBF && 0x80 <= b3 && b3 <= 0xBF) {
					// 3バイト文字
					utf8val += 3;
					i += 2;
				}
			}
		}
		
		// Strict comparisons mean two equal top scores select nothing and fall through to null.
		if (eucjpval > sjisval && eucjpval > utf8val) {
			return Encoding.GetEncoding ("EUC-JP");
		} else if (sjisval > eucjpval && sjisval > utf8val) {
			return Encoding.GetEncoding ("Shift_JIS");
		} else if (utf8val > eucjpval && utf8val > sjisval) {
			return Encoding.UTF8;
		}

		return null;
	}
}
