// Stand-in for the game server: HTTP on 127.0.0.1 for the game API (category/api) and the CDN files.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;

namespace GameServer
{
	/// <summary>
	/// GameServerHost.Start(port) listens on http://127.0.0.1:port/ (port 0 takes a free one) until Stop()
	/// or Dispose(). GET paths are the CDN (Cdn); any other request is an API call: the path's segments,
	/// slashes merged and a leading "login" (the game base path) dropped, start with "category/api", answered
	/// by the [Route] method of that name with its reply as JSON. Requests are handled one at a time.
	/// Start also starts the PVP match server (MatchServer) on port + 100 (a free port for 0).
	/// </summary>
	public sealed class GameServerHost : IDisposable
	{
		static Dictionary<string, RouteEntry> s_Routes;

		sealed class RouteEntry
		{
			public MethodInfo Method;
			public bool NoSession;
		}

		readonly HttpListener m_Listener = new HttpListener();
		readonly object m_Gate = new object();
		MatchServer m_Match;

		public int Port { get; private set; }
		public AccountStore Accounts { get; } = new AccountStore();
		/// <summary>Called with one line per request (Program prints them).</summary>
		public Action<string> Log;

		public static GameServerHost Start(int port)
		{
			GameServerHost host = new GameServerHost();
			host.Port = port > 0 ? port : FreePort();
			host.m_Listener.Prefixes.Add("http://127.0.0.1:" + host.Port + "/");
			host.m_Listener.Start();
			host.m_Match = MatchServer.Start(host.Accounts, port > 0 ? port + 100 : 0, line => host.Log?.Invoke(line));
			Task.Run(host.Loop);
			return host;
		}

		static int FreePort()
		{
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			return port;
		}

		public void Stop()
		{
			m_Match.Stop();
			if (m_Listener.IsListening)
				m_Listener.Stop();
			m_Listener.Close();
		}

		public void Dispose()
		{
			Stop();
		}

		async Task Loop()
		{
			while (m_Listener.IsListening)
			{
				HttpListenerContext context;
				try
				{
					context = await m_Listener.GetContextAsync();
				}
				catch (Exception)
				{
					return;
				}
				_ = Task.Run(() => Handle(context));
			}
		}

		void Handle(HttpListenerContext context)
		{
			int status = 200;
			byte[] body;
			string contentType = "application/json";
			string path = context.Request.Url.AbsolutePath;
			string[] segments = path.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
			try
			{
				if (context.Request.HttpMethod == "GET" && Cdn.TryServe(segments, out body, out contentType))
				{
				}
				else
				{
					string text;
					using (StreamReader reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
						text = reader.ReadToEnd();
					string reply;
					lock (m_Gate)
						status = Call(segments, text, out reply);
					body = Encoding.UTF8.GetBytes(reply);
					contentType = "application/json";
				}
			}
			catch (Exception e)
			{
				status = 500;
				body = Encoding.UTF8.GetBytes(Reply.ToJson(Reply.Error(0, ServerError.ServerFault, e.Message)));
				Console.Error.WriteLine(e);
			}

			Log?.Invoke(context.Request.HttpMethod + " " + path + " -> " + status);
			try
			{
				context.Response.StatusCode = status;
				context.Response.ContentType = contentType;
				context.Response.ContentLength64 = body.Length;
				context.Response.OutputStream.Write(body, 0, body.Length);
				context.Response.OutputStream.Close();
			}
			catch (Exception)
			{
				// the client went away
			}
		}

		/// <summary>Runs one API call; returns the HTTP status (404 for a path no route answers).</summary>
		int Call(string[] segments, string text, out string reply)
		{
			int start = segments.Length > 0 && segments[0] == "login" ? 1 : 0;
			string key = segments.Length >= start + 2 ? segments[start] + "/" + segments[start + 1] : string.Join("/", segments);
			string[] args = segments.Length > start + 2 ? segments[(start + 2)..] : new string[0];

			RouteRequest request = new RouteRequest(key, args, text, Accounts);
			RouteEntry route;
			if (!Routes().TryGetValue(key, out route))
			{
				reply = Reply.ToJson(request.Error(ServerError.UnknownApi, "no route " + key));
				return 404;
			}
			request.Account = Accounts.FindBySession(request.Sid);
			if (request.Account == null && !route.NoSession)
			{
				reply = Reply.ToJson(request.Error(ServerError.NoSession, "unknown session"));
				return 200;
			}
			reply = Reply.ToJson(route.Method.Invoke(null, new object[] { request }));
			return 200;
		}

		/// <summary>Every static method marked [Route] in this assembly.</summary>
		static Dictionary<string, RouteEntry> Routes()
		{
			if (s_Routes != null)
				return s_Routes;
			Dictionary<string, RouteEntry> routes = new Dictionary<string, RouteEntry>();
			foreach (Type type in typeof(GameServerHost).Assembly.GetTypes())
			{
				foreach (MethodInfo method in type.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static))
				{
					foreach (RouteAttribute attr in method.GetCustomAttributes<RouteAttribute>())
					{
						if (routes.ContainsKey(attr.Path))
							throw new InvalidOperationException("two routes for " + attr.Path);
						routes[attr.Path] = new RouteEntry { Method = method, NoSession = attr.NoSession };
					}
				}
			}
			s_Routes = routes;
			return routes;
		}
	}
}
