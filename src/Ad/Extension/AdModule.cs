/*
 * Shared helpers for the ad code: a generic MonoBehaviour singleton base that finds or claims the
 * one instance of each subclass, extension methods for bit-flag tests, colour and hex conversion,
 * multi-substring search and string concatenation, and AdDebug, which forwards log calls to
 * UnityEngine.Debug only while its private isad switch is true. The singleton's static field is
 * separate for each closed type T, so Singleton<A> and Singleton<B> never share an instance. The
 * other ad classes here call StringBuild to assemble URLs and AdDebug for logging.
 */
namespace Ad.Extension {
    using System;
    using System.Linq;
    using UnityEngine;

    /// <summary>
    /// シングルトンクラスの基底クラス
    /// </summary>
    public class Singleton<T> : MonoBehaviour where T : Singleton<T> {

        /// <summary>
        /// Cached instance, one per T; Unity's overloaded null test treats a destroyed object as
        /// null, so a destroyed instance counts as missing and triggers a new search.
        /// </summary>
        protected static T instance;

        /// <summary>
        /// インスタンス
        /// </summary>
        public static T Instance {
            get {
                // Lazy lookup: it searches loaded active objects only when the cache is empty; on
                // a miss it warns and returns null without caching, so every later access searches
                // again.
                if (instance == null) {
                    instance = FindObjectOfType(typeof(T)) as T;
                    if (instance == null) {
                        Debug.LogWarning(typeof(T) + " is nothing");
                        return null;
                    }
                }
                return instance;
            }
        }

        /// <summary>
        /// インスタンスのチェック
        /// </summary>
        /// <returns>状態</returns>
        protected bool CheckInstance() {
            // The first caller claims the empty slot; a later duplicate reaches the Instance
            // comparison, destroys its whole GameObject rather than just this component, and
            // returns false.
            if (instance == null) {
                instance = (T)this;
                return true;
            }
            if (Instance == this) {
                return true;
            }
            Destroy(gameObject);
            return false;
        }
    }

    public static class AdExtensions {
        /// <summary>
        /// フラグチェック
        /// </summary>
        /// <param name="_this">自身</param>
        /// <param name="arg_flag">列挙型</param>
        /// <returns>フラグを持っていればtrue</returns>
        public static bool HasFlag(this Enum _this, Enum arg_flag) {
            // True when any bit is shared, not only when all of arg_flag is set: 0b0110 with
            // 0b0011 gives 0b0010, so the result is true. A zero flag always yields false.
            return (Convert.ToInt64(_this) & Convert.ToInt64(arg_flag)) != 0;
        }

        /// <summary>
        /// フラグチェック
        /// </summary>
        /// <param name="_this">自身</param>
        /// <param name="flag">整数型</param>
        /// <returns>フラグを持っていればtrue</returns>
        public static bool HasFlag(this int _this, int flag) {
            return (_this & flag) != 0;
        }

        /// <summary>
        /// RGBのcolorコード変換
        /// </summary>
        /// <param name="_this">自身</param>
        /// <returns>rgb</returns>
        public static string ColorToUInt(this Color _this) {
            Color color = _this;
            // Channels are scaled to 0–255 and truncated rather than rounded, and alpha is
            // dropped: (1, 0.5, 0) gives 255, 127, 0 and returns "#FF7F00".
            int r = Mathf.FloorToInt(color.r * 255);
            int g = Mathf.FloorToInt(color.g * 255);
            int b = Mathf.FloorToInt(color.b * 255);
            return string.Format("#{0:X2}{1:X2}{2:X2}", r, g, b);
        }

        /// <summary>
        /// ネット上で指定するカラーコードをUnity上で換算する
        /// </summary>
        /// <param name="_this">自身</param>
        /// <returns>カラーコード</returns>
        public static Color ColorCodeToColor(this int _this) {
            const float To255 = 1.0f / 255.0f;
            var color = Color.black;
            // Reads the int as 0xRRGGBB; bits above the low 24 are ignored and alpha is fixed at
            // 1, so 0xFF8000 gives r 1, g 128/255 ≈ 0.502, b 0.
            color.r = To255 * ((_this >> 16) & 0xFF);
            color.g = To255 * ((_this >> 8) & 0xFF);
            color.b = To255 * ((_this >> 0) & 0xFF);
            color.a = 1.0f;
            return color;
        }

        /// <summary>
        /// Containsを複数判定する関数
        /// </summary>
        /// <param name="_this"></param>
        /// <param name="str">確認対象の文字列</param>
        /// <returns>なかったらfalse</returns>
        public static bool MultipleContains(this string _this, params string[] str) {
            // Returns on the first substring found, and an empty list gives false; string.Contains
            // throws on a null entry.
            for (int i = 0; i < str.Length; i++) {
                if (_this.Contains(str[i])) {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Stringを繋げるメソッド
        /// </summary>
        /// <param name="objects"></param>
        /// <returns></returns>
        public static string StringBuild(params object[] objects) {
            var sb = new System.Text.StringBuilder();

            // Append(object) writes each item's ToString(), and null items add nothing, so ("a",
            // null, 3) gives "a3".
            for (int i = 0; i < objects.Length; i++) {
                sb.Append(objects[i]);
            }
            return sb.ToString();
        }

    }

    /// <summary>
    /// デバッグ用
    /// </summary>
    public static class AdDebug {

        /// <summary>
        /// Gate for every forwarding method below: while it is false, Log, LogWarning,
        /// LogWarningFormat, LogError and LogException return without writing anything.
        /// </summary>
        private static bool isad = false;

        static AdDebug() {

        }

        /// <summary>
        /// デバッグ中だったらデバッグログ情報を返す
        /// </summary>
        private static bool IsEnable() {
            return Debug.isDebugBuild;
        }

        public static void Log(object message) {
            Log(message, null);
        }
        public static void Log(object message, UnityEngine.Object context) {
            if (!isad) {
                return;
            }

            Debug.Log(message, context);
        }

        public static void LogWarning(object message) {
            LogWarning(message, null);
        }
        public static void LogWarning(object message, UnityEngine.Object context) {
            if (!isad) {
                return;
            }

            Debug.LogWarning(message, context);
        }
        public static void LogWarningFormat(UnityEngine.Object context, string format, params object[] args) {
            if (!isad) {
                return;
            }

            Debug.LogWarningFormat(context, format, args);
        }

        public static void LogWarningFormat(string format, params object[] args) {
            if (!isad) {
                return;
            }

            Debug.LogWarningFormat(format, args);
        }

        public static void LogError(object message) {
            LogError(message, null);
        }
        public static void LogError(object message, UnityEngine.Object context) {
            if (!isad) {
                return;
            }

            Debug.LogError(message, context);
        }

        public static void LogException(Exception exception) {
            LogException(exception, null);
        }
        public static void LogException(Exception exception, UnityEngine.Object context) {
            if (!isad) {
                return;
            }

            Debug.LogException(exception, context);
        }

        public static void Break() {
        }

        public static void LogFormat(string format, params object[] args) {
        }

        public static void LogFormat(UnityEngine.Object context, string format, params object[] args) {
        }

        public static void DrawLine(Vector3 start, Vector3 end) {
        }

        public static void DrawLine(Vector3 start, Vector3 end, Color color) {
        }

        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) {
        }

        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration, bool depthTest) {
        }
    }
}
