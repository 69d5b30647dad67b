// Stand-in for the game's server: serves the files under www/ on 127.0.0.1 (GET, by path; the query is printed, not used)
// and answers POSTs with 200, printing their form fields (the body is the file at that path if there is one, else "OK").
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;

namespace GameServerStub
{
	public class GameServer
	{
		/// <summary>Every line printed (one a request), for tests that run the server in-process.</summary>
		public readonly List<string> Log = new List<string>();
		public string Www { get; private set; }
		public int Port { get; private set; }
		HttpListener listener;
		Thread thread;

		public GameServer(string www = null)
		{
			Www = Path.GetFullPath(www ?? FindWww()).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
		}

		/// <summary>The www folder: walks up from the program's folder to one holding www/ (or stubs/GameServer/www/).</summary>
		public static string FindWww()
		{
			for (var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory); dir != null; dir = dir.Parent)
			{
				foreach (var sub in new[] { "www", Path.Combine("stubs", "GameServer", "www") })
				{
					if (Directory.Exists(Path.Combine(dir.FullName, sub))) return Path.Combine(dir.FullName, sub);
				}
			}
			throw new DirectoryNotFoundException("www folder of the game server not found");
		}

		public static int FreePort()
		{
			var probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			return port;
		}

		public void Start(int port)
		{
			Port = port;
			listener = new HttpListener();
			listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
			listener.Prefixes.Add("http://localhost:" + port + "/");
			listener.Start();
			thread = new Thread(Serve) { IsBackground = true, Name = "GameServer" };
			thread.Start();
		}

		public void Stop()
		{
			if (listener == null) return;
			listener.Close();
			thread.Join(2000);
			listener = null;
		}

		void Serve()
		{
			var l = listener;
			while (l.IsListening)
			{
				HttpListenerContext ctx;
				try { ctx = l.GetContext(); }
				catch (Exception) { return; }	// closed by Stop
				try { Handle(ctx); }
				catch (Exception e) { Print("error " + e.Message); }
			}
		}

		void Handle(HttpListenerContext ctx)
		{
			string path = ctx.Request.Url.AbsolutePath;
			string file = Path.GetFullPath(Path.Combine(Www, Uri.UnescapeDataString(path).TrimStart('/')));
			bool found = file.StartsWith(Www) && File.Exists(file);
			byte[] body;
			if (ctx.Request.HttpMethod == "POST")
			{
				string form;
				using (var reader = new StreamReader(ctx.Request.InputStream, Encoding.UTF8)) form = reader.ReadToEnd();
				Print("post " + path + Fields(form));
				body = found ? File.ReadAllBytes(file) : Encoding.UTF8.GetBytes("OK");
			}
			else
			{
				Print("get " + path + (found ? " 200" : " 404") + Fields(ctx.Request.Url.Query.TrimStart('?')));
				ctx.Response.StatusCode = found ? 200 : 404;
				body = found ? File.ReadAllBytes(file) : Encoding.UTF8.GetBytes("Not Found");
			}
			string text = Encoding.UTF8.GetString(body).TrimStart('\uFEFF');
			ctx.Response.ContentType = (text.StartsWith("<?xml") ? "text/xml" : text.StartsWith("<") ? "text/html" : "text/plain") + "; charset=utf-8";
			ctx.Response.ContentLength64 = body.Length;
			ctx.Response.OutputStream.Write(body, 0, body.Length);
			ctx.Response.Close();
		}

		/// <summary>" key=value ..." of a url-encoded form, decoded.</summary>
		static string Fields(string form)
		{
			var sb = new StringBuilder();
			foreach (var pair in form.Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries))
			{
				sb.Append(' ').Append(Uri.UnescapeDataString(pair.Replace('+', ' ')));
			}
			return sb.ToString();
		}

		void Print(string line)
		{
			lock (Log) Log.Add(line);
			Console.WriteLine(line);
		}

		[DllImport("libc")]
		static extern int readlink(string path, byte[] buf, int size);

		/// <summary>stdin is /dev/null (a job started with '&' from a script): then only Ctrl-C or a kill stops the server.</summary>
		static bool StdinIsNull()
		{
			try { var buf = new byte[64]; int n = readlink("/proc/self/fd/0", buf, buf.Length); return n > 0 && Encoding.ASCII.GetString(buf, 0, n) == "/dev/null"; }
			catch (Exception) { return false; }
		}

		/// <summary>GameServer.exe [port (8080)] [www folder]: serves until stdin closes or Ctrl-C.</summary>
		public static int Main(string[] args)
		{
			int port = args.Length > 0 ? int.Parse(args[0]) : 8080;
			var server = new GameServer(args.Length > 1 ? args[1] : null);
			server.Start(port);
			Console.WriteLine("game server: http://127.0.0.1:" + port + "/ serving " + server.Www);
			var quit = new ManualResetEvent(false);
			Console.CancelKeyPress += (s, e) => { e.Cancel = true; quit.Set(); };
			// A terminal is not read: a background job reading it would be stopped by the shell.
			if (Console.IsInputRedirected && !StdinIsNull())
			{
				new Thread(() => { while (Console.In.ReadLine() != null) { } quit.Set(); }) { IsBackground = true }.Start();
			}
			quit.WaitOne();
			server.Stop();
			return 0;
		}
	}
}
