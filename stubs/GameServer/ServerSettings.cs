// Stand-in for the game server's configuration: what metainfo answers (status, CDN, resource version).
namespace GameServer
{
	/// <summary>
	/// Settings of the stand-in, set from the command line (Program) or by a test before its requests.
	/// </summary>
	public static class ServerSettings
	{
		/// <summary>metainfo status: 0 goes on, 1 offers an update, 10 forces one.</summary>
		public static int MetaStatus = 0;

		/// <summary>Text of the forced-update message (metainfo "message").</summary>
		public static string MetaMessage = "1.0.1";

		/// <summary>The store page metainfo names for an update.</summary>
		public static string StoreUrl = "https://store.example/game";

		/// <summary>CDN address metainfo gives; its host is mapped to this server by UNITY_HOST_MAP.</summary>
		public static string Cdn = "http://cdn.example";

		/// <summary>Game address the server list (servers.json) gives.</summary>
		public static string GameUrl = "https://game.example/login/";

		/// <summary>Table version: tables are served under {cdn}/Table/{ResourceVersion}/.</summary>
		public static int ResourceVersion = 1;

		public static void Reset()
		{
			MetaStatus = 0;
			MetaMessage = "1.0.1";
			StoreUrl = "https://store.example/game";
			Cdn = "http://cdn.example";
			GameUrl = "https://game.example/login/";
			ResourceVersion = 1;
		}
	}
}
