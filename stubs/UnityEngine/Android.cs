// Stand-in for Unity's Android Java bridge (AndroidJavaObject, AndroidJavaProxy): no Java behind it. A call
// that returns a value answers what the host/tests set with SetAnswer, else default(T); a void call prints
// one line (`android: class.method(args)`), the way the device would act on it.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		static readonly Dictionary<string, object> answers = new Dictionary<string, object>();
		// e.g. AndroidJavaObject.SetAnswer("jp.example.Plugin", "GetDPI", 320)
		public static void SetAnswer(string className, string methodName, object value) { answers[className + "." + methodName] = value; }
		public static void ClearAnswers() { answers.Clear(); }

		readonly string className;
		public AndroidJavaObject(string className, params object[] args) { this.className = className; }

		T Answer<T>(string methodName)
		{
			object v;
			if (!answers.TryGetValue(className + "." + methodName, out v) || v == null) return default(T);
			return v is T ? (T)v : (T)Convert.ChangeType(v, typeof(T));
		}
		void Print(string methodName, object[] args)
		{
			Console.WriteLine("android: " + className + "." + methodName + "(" + string.Join(", ", (args ?? new object[0]).Select(a => a == null ? "null" : a.ToString()).ToArray()) + ")");
		}
		public void Call(string methodName, params object[] args) { Print(methodName, args); }
		public T Call<T>(string methodName, params object[] args) { return Answer<T>(methodName); }
		public void CallStatic(string methodName, params object[] args) { Print(methodName, args); }
		public T CallStatic<T>(string methodName, params object[] args) { return Answer<T>(methodName); }
		public void Dispose() { }
	}

	// A C# object standing for a Java interface; the Java side would call its methods by name.
	public class AndroidJavaProxy
	{
		public readonly string javaInterface;
		public AndroidJavaProxy(string javaInterface) { this.javaInterface = javaInterface; }
	}
}
