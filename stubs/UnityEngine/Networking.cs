// Stand-in for Unity's WWW, WWWForm and UnityEngine.Networking.UnityWebRequest: real HTTP (GET, url-encoded
// POST), done synchronously when the request is made, so it is finished at once. Env GAME_SERVER (e.g.
// http://127.0.0.1:8080) sends every request to that server instead of the host the code names, path and query kept.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;

namespace UnityEngine
{
	internal class HttpResult
	{
		public long code;
		public byte[] bytes = new byte[0];
		public string error;
		public bool networkError;
		public string text { get { return Encoding.UTF8.GetString(bytes); } }

		public static string Redirect(string url)
		{
			string server = Environment.GetEnvironmentVariable("GAME_SERVER");
			Uri u;
			if (string.IsNullOrEmpty(server) || !Uri.TryCreate(url, UriKind.Absolute, out u) || (u.Scheme != "http" && u.Scheme != "https")) return url;
			return server.TrimEnd('/') + u.PathAndQuery;
		}

		// postData null: GET; else POST with the form's content type.
		public static HttpResult Send(string url, byte[] postData)
		{
			var r = new HttpResult();
			try
			{
				var req = (HttpWebRequest)WebRequest.Create(Redirect(url));
				req.Timeout = req.ReadWriteTimeout = 5000;
				if (postData != null)
				{
					req.Method = "POST";
					req.ContentType = "application/x-www-form-urlencoded";
					req.ContentLength = postData.Length;
					using (var s = req.GetRequestStream()) s.Write(postData, 0, postData.Length);
				}
				using (var resp = (HttpWebResponse)req.GetResponse()) r.Read(resp);
			}
			catch (WebException e)
			{
				var resp = e.Response as HttpWebResponse;
				if (resp == null) { r.error = e.Message; r.networkError = true; }
				else using (resp) { r.error = (int)resp.StatusCode + " " + resp.StatusDescription; try { r.Read(resp); } catch (Exception) { } }
			}
			catch (Exception e) { r.error = e.Message; r.networkError = true; }
			return r;
		}
		void Read(HttpWebResponse resp)
		{
			code = (long)resp.StatusCode;
			var ms = new MemoryStream();
			using (var s = resp.GetResponseStream()) s.CopyTo(ms);
			bytes = ms.ToArray();
		}

		// Unity's URL escaping: space becomes '+', reserved and non-ASCII bytes %XX.
		public static string Escape(string s) { return Escape(s, Encoding.UTF8); }
		public static string Escape(string s, Encoding e)
		{
			var sb = new StringBuilder();
			foreach (byte b in e.GetBytes(s ?? ""))
			{
				if (b == ' ') sb.Append('+');
				else if (b > 0x20 && b < 0x7F && "@&;:<>=?\"'/\\!#%+$,{}|^[]`".IndexOf((char)b) < 0) sb.Append((char)b);
				else sb.Append('%').Append(b.ToString("X2"));
			}
			return sb.ToString();
		}
	}

	public class WWWForm
	{
		readonly StringBuilder fields = new StringBuilder();
		public Dictionary<string, string> headers { get { return new Dictionary<string, string> { { "Content-Type", "application/x-www-form-urlencoded" } }; } }
		public byte[] data { get { return Encoding.UTF8.GetBytes(fields.ToString()); } }
		public void AddField(string fieldName, string value) { AddField(fieldName, value, Encoding.UTF8); }
		public void AddField(string fieldName, string value, Encoding e)
		{
			if (fields.Length > 0) fields.Append('&');
			fields.Append(HttpResult.Escape(fieldName, e)).Append('=').Append(HttpResult.Escape(value, e));
		}
		public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
	}

	public class WWW : CustomYieldInstruction, IDisposable
	{
		readonly HttpResult result;
		public WWW(string url) { this.url = url; result = HttpResult.Send(url, null); }
		public WWW(string url, WWWForm form) { this.url = url; result = HttpResult.Send(url, form.data); }
		public string url { get; private set; }
		public override bool keepWaiting { get { return false; } }
		public bool isDone { get { return true; } }
		public float progress { get { return 1f; } }
		public string error { get { return result.error; } }
		public string text { get { return result.text; } }
		public byte[] bytes { get { return result.bytes; } }
		public void Dispose() { }
		public static string EscapeURL(string s) { return HttpResult.Escape(s); }
	}
}

namespace UnityEngine.Networking
{
	// src/ only names this namespace (using UnityEngine.Networking); nothing in it is called.
	public class UnityWebRequest { }
}
