/*
 * Extension helpers for reading settings out of an XmlDocument. Each read takes the first node
 * matched by an XPath expression, strips whitespace from its inner text, and logs the tag and
 * value. The numeric reads use TryParse, so text that will not parse becomes 0. The plural
 * variants split the cleaned text on commas and convert each piece on its own. StringBuild
 * concatenates its arguments and also builds LoadXmlUtility's URL and error messages. XMLDebug
 * forwards to Unity's Debug only when its own switch and the debug-build check both pass.
 */
using System;
using System.Globalization;
using System.Xml;
using System.Text;
using UnityEngine;

namespace XML.Extensions
{
    /// <summary>
    /// XMLを扱う時に使う拡張機能をまとめたクラス
    /// </summary>
    public static class XMLExtension
    {
        /// <summary>
        /// デシマル型にパース
        /// </summary>
        /// <returns>The parse.</returns>
        /// <param name="_this">XML.</param>
        /// <param name="tag">タグ名.</param>
        public static decimal DecimalParse(this XmlDocument _this, string tag)
        {
            // If the path matches nothing, the indexer returns null and reading InnerText throws,
            // so a missing tag reaches the caller as an exception rather than a zero.
            var text = _this.SelectNodes(tag)[0].InnerText.XMLReplace();

            //拡張メソッドがかけないせいでここで
            decimal result = new decimal(0);
            // NumberStyles.Number with the invariant culture accepts a sign, '.' as the decimal
            // point and ',' as a group separator. "1,234.5" gives 1234.5, and text that fails
            // leaves result at 0.
            decimal.TryParse(text, NumberStyles.Number, CultureInfo.InvariantCulture, out result);
            XMLParamDebug(tag, text);
            return result;
        }

        /// <summary>
        /// シングル型にパース
        /// </summary>
        /// <returns>The parse.</returns>
        /// <param name="_this">XML.</param>
        /// <param name="tag">タグ名.</param>
        public static float SingleParse(this XmlDocument _this, string tag)
        {
            // The XML's numbers have a dot decimal, whatever the device locale.
            var text = _this.SelectNodes(tag)[0].InnerText.XMLReplace();

            //拡張メソッドがかけないせいでここで
            var result = 0.0f;
            // Float plus AllowThousands accepts exponents and group commas, so "1.5e3" and "1,500"
            // both give 1500. A failure returns 0.
            float.TryParse(text, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out result);
            XMLParamDebug(tag, text);
            return result;
        }

        /// <summary>
        /// int型にパース
        /// </summary>
        /// <returns>The parse.</returns>
        /// <param name="_this">XML.</param>
        /// <param name="tag">タグ名.</param>
        public static int IntParse(this XmlDocument _this, string tag)
        {
            var text = _this.SelectNodes(tag)[0].InnerText.XMLReplace();

            //拡張メソッドがかけないせいでここで
            var result = 0;
            // This overload uses the current culture and integer style only. "1,000", "2.5" or a
            // value above int.MaxValue all give 0.
            int.TryParse(text, out result);
            XMLParamDebug(tag, text);
            return result;
        }

        /// <summary>
        /// ストリング型にパースしないで変数に置き換える
        /// </summary>
        /// <returns>The parse.</returns>
        /// <param name="_this">XML.</param>
        /// <param name="tag">タグ名.</param>
        public static string StringParse(this XmlDocument _this, string tag)
        {
            // Whitespace is removed everywhere, not only at the ends, so "Hello World" comes back
            // as "HelloWorld".
            var text = _this.SelectNodes(tag)[0].InnerText.XMLReplace();
            XMLParamDebug(tag, text);
            return text;
        }

        /// <summary>
        /// デシマル型の複数パース
        /// </summary>
        /// <returns>The parses.</returns>
        /// <param name="_this">XML.</param>
        /// <param name="tag">タグ名.</param>
        public static decimal[] DecimalParses(this XmlDocument _this, string tag)
        {
            // Commas separate values here, so they cannot also be group separators. "1.5,2,x"
            // gives 1.5, 2 and 0, and a trailing comma adds a final 0.
            var texts = _this.SelectNodes(tag)[0].InnerText.XMLReplace().Split(',');
            var values = new decimal[texts.Length];
            for (int i = 0; i < values.Length; i++)
            {
                //拡張メソッドがかけないせいでここで
                decimal.TryParse(texts[i], NumberStyles.Number, CultureInfo.InvariantCulture, out values[i]);
            }

            XMLParamDebug(tag, texts);

            return values;
        }

        /// <summary>
        /// シングル型の複数パース
        /// </summary>
        /// <returns>The parses.</returns>
        /// <param name="_this">XML.</param>
        /// <param name="tag">タグ名.</param>
        public static float[] SingleParses(this XmlDocument _this, string tag)
        {
            var texts = _this.SelectNodes(tag)[0].InnerText.XMLReplace().Split(',');
            var values = new float[texts.Length];
            for (int i = 0; i < values.Length; i++)
            {
                //拡張メソッドがかけないせいでここで
                float.TryParse(texts[i], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out values[i]);
            }

            XMLParamDebug(tag, texts);

            return values;
        }

        /// <summary>
        /// int型の複数パース
        /// </summary>
        /// <returns>The parses.</returns>
        /// <param name="_this">XML.</param>
        /// <param name="tag">タグ名.</param>
        public static int[] IntParses(this XmlDocument _this, string tag)
        {
            // A piece that fails to parse becomes 0 without affecting the others.
            var texts = _this.SelectNodes(tag)[0].InnerText.XMLReplace().Split(',');
            var values = new int[texts.Length];
            for (int i = 0; i < values.Length; i++)
            {
                //拡張メソッドがかけないせいでここで
                int.TryParse(texts[i], out values[i]);
            }

            XMLParamDebug(tag, texts);

            return values;
        }

        /// <summary>
        /// ストリング型の複数パース
        /// </summary>
        /// <returns>The parses.</returns>
        /// <param name="_this">XML.</param>
        /// <param name="tag">タグ名.</param>
        public static string[] StringParses(this XmlDocument _this, string tag)
        {
            // Pieces keep their order, and empty pieces stay as empty strings.
            var texts = _this.SelectNodes(tag)[0].InnerText.XMLReplace().Split(',');
            XMLParamDebug(tag, texts);
            return texts;
        }

        /// <summary>
        /// それぞれの型にパースしたときにその変数をチェックする
        /// </summary>
        /// <param name="variable">タグの情報.</param>
        /// <param name="obj">変数の情報.</param>
        static void XMLParamDebug(string variable, object obj)
        {
            // The logged line has the form LoadXml-->tag:value.
            var log = StringBuild("LoadXml-->", variable, ":", obj.ToString());
            XMLDebug.Log(log);
        }

        /// <summary>
        /// XMLの文字を置き換える処理。戻り値：XMLの文字
        /// </summary>
        /// <param name="text">置き換える文字列</param>
        static string XMLReplace(this string text)
        {
            // Removes line feeds, ASCII spaces, full-width spaces and tabs. Other characters,
            // carriage returns included, pass through.
            return text.Replace("\n", string.Empty).Replace(" ", string.Empty).Replace("　", string.Empty).Replace("\t", string.Empty);
        }
        /// <summary>
        /// 指定した文字列のいずれかを含んでいるか
        /// </summary>
        /// <returns>含んでいればtrue</returns>
        /// <param name="_this">_this.</param>
        /// <param name="str">探す文字列.</param>
        public static bool MultipleContains(this string _this, params string[] str)
        {
            // Returns at the first argument found, using ordinal case-sensitive matching. "abc"
            // with ("x", "b") gives true, and no arguments give false.
            for (int i = 0; i < str.Length; i++)
            {
                if (_this.Contains(str[i]))
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Appends each argument's string form in order with no separator, so ("a", 1, "b") gives
        /// "a1b". Null arguments add nothing.
        /// </summary>
        public static string StringBuild(params object[] objects)
        {
            var builder = new StringBuilder();
            for (int i = 0; i < objects.Length; i++)
            {
                builder.Append(objects[i]);
            }
            return builder.ToString();
        }
    }

    /// <summary>
    /// Unityのログ機能をそのまま使う場合のデバッグクラス
    /// Unity推奨
    /// </summary>
    public static class XMLDebug
    {
        /// <summary>
        /// Gates every forwarding method below together with IsEnable. Both must be true for a
        /// message to reach Debug.
        /// </summary>
        static bool isenable;

        /// <summary>
        /// Debug.isDebugBuild is true in the editor and in development builds.
        /// </summary>
        static bool IsEnable() { return Debug.isDebugBuild; }


        public static void Log(object message) { Log(message, null); }

        /// <summary>
        /// When a context object is given, it is passed on so the console can highlight it.
        /// </summary>
        public static void Log(object message, UnityEngine.Object context)
        {
            if (!isenable || !IsEnable()) return;
            Debug.Log(message, context);
        }

        public static void LogWarning(object message) { LogWarning(message, null); }

        public static void LogWarning(object message, UnityEngine.Object context)
        {
            if (!isenable || !IsEnable()) return;
            Debug.LogWarning(message, context);
        }

        public static void LogWarningFormat(UnityEngine.Object context, string format, params object[] args)
        {
            if (!isenable || !IsEnable()) return;
            Debug.LogWarningFormat(context, format, args);
        }
        public static void LogWarningFormat(string format, params object[] args)
        {
            if (!isenable || !IsEnable()) return;
            Debug.LogWarningFormat(format, args);
        }

        public static void LogError(object message) { LogError(message, null); }

        public static void LogError(object message, UnityEngine.Object context)
        {
            if (!isenable || !IsEnable()) return;
            Debug.LogError(message, context);
        }

        public static void LogException(System.Exception exception) { LogException(exception, null); }

        /// <summary>
        /// When either check fails, the exception is not logged anywhere.
        /// </summary>
        public static void LogException(System.Exception exception, UnityEngine.Object context)
        {
            if (!isenable || !IsEnable()) return;
            Debug.LogException(exception, context);
        }

        public static void Break() { }

        public static void LogFormat(string format, params object[] args) { }

        public static void LogFormat(UnityEngine.Object context, string format, params object[] args) { }

        public static void DrawLine(Vector3 start, Vector3 end) { }

        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }

        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }

        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration, bool depthTest) { }
    }
}
