// Stand-in for the game server's request context: the posted JSON, its session's account and the reply helpers.
using LitJson;

namespace GameServer
{
	/// <summary>
	/// One API request as a route sees it. Body is the JSON the client posted (a *_Request of the game);
	/// Account is the account of its sid (null for routes marked NoSession before login).
	/// </summary>
	public class RouteRequest
	{
		public string Path;
		/// <summary>Path segments after "category/api" (e.g. the code of hero/get/{code}).</summary>
		public string[] Args;
		public string Body;
		public string Sid;
		public int Seq;
		public AccountStore Accounts;
		public Account Account;

		public RouteRequest(string path, string[] args, string body, AccountStore accounts)
		{
			Path = path;
			Args = args;
			Body = string.IsNullOrEmpty(body) ? "{}" : body;
			Accounts = accounts;
			try
			{
				JsonData data = JsonMapper.ToObject(Body);
				if (data.IsObject)
				{
					System.Collections.IDictionary dict = data;
					if (dict.Contains("sid") && data["sid"] != null && data["sid"].IsString)
						Sid = (string)data["sid"];
					if (dict.Contains("seq") && data["seq"] != null && data["seq"].IsInt)
						Seq = (int)data["seq"];
				}
			}
			catch (JsonException)
			{
				Body = "{}";
			}
		}

		/// <summary>The body as the game's request class (LitJson, by field name).</summary>
		public T Read<T>()
		{
			return JsonMapper.ToObject<T>(Body);
		}

		public RecvSystemInfo Sys()
		{
			return Reply.Sys(Seq);
		}

		public Recv_Error Error(int code, string message)
		{
			return Reply.Error(Seq, code, message);
		}
	}
}
