// Stand-in for Unity's Debug: each log call prints one line to stdout (newlines shown as \n).
using System;

namespace UnityEngine
{
	public static class Debug
	{
		// A player build: development-only logging stays off.
		public static bool isDebugBuild { get { return false; } }
		static void Print(string prefix, object message)
		{
			string s = message == null ? "Null" : message.ToString();
			Console.WriteLine(prefix + s.Replace("\r\n", "\\n").Replace("\n", "\\n"));
		}
		public static void Log(object message) { Print("", message); }
		public static void Log(object message, Object context) { Print("", message); }
		public static void LogWarning(object message) { Print("warning: ", message); }
		public static void LogWarning(object message, Object context) { Print("warning: ", message); }
		public static void LogWarningFormat(string format, params object[] args) { Print("warning: ", string.Format(format, args)); }
		public static void LogWarningFormat(Object context, string format, params object[] args) { LogWarningFormat(format, args); }
		public static void LogError(object message) { Print("error: ", message); }
		public static void LogError(object message, Object context) { Print("error: ", message); }
		/// <summary>
		/// Only the type name and message are printed here; Unity logs the exception together with
		/// its stack trace.
		/// </summary>
		public static void LogException(Exception e) { Print("exception: ", e.GetType().Name + ": " + e.Message); }
		public static void LogException(Exception e, Object context) { LogException(e); }
	}
}
