using System;
using GameServer;
using Xunit;

public class ServerLoginTests
{
	/// The game's own login request against the server stand-in run in-process: the reply's session
	/// reaches DataManager.
	[Fact]
	public void NewLoginReplyReachesDataManager()
	{
		string oldMap = Environment.GetEnvironmentVariable("UNITY_HOST_MAP");
		using (GameServerHost server = GameServerHost.Start(0))
		{
			try
			{
				Environment.SetEnvironmentVariable("UNITY_HOST_MAP", "*.example=127.0.0.1:" + server.Port);
				Frames.Boot();
				// The server entry as Patcher.CheckServerStart makes it, unless the boot chain made it already.
				if (DataManager.Instance.m_Server_List.servers.Count == 0)
					DataManager.Instance.m_Server_List.servers.Add(new Server_Info { name = "versus", cdn = "http://cdn.example", game = "https://game.example/login/" });
				DataManager.Instance.m_Select_Server = 0;

				WebPacketManager.Instance.Send_Packet_NewLogin(1, "h10-login", 0, "English,US", "test", "test");

				Assert.True(Frames.Until(() => !string.IsNullOrEmpty(DataManager.Instance.m_RecvLoginData.m_strSessionID)));
				Assert.True(DataManager.Instance.m_RecvLoginData.m_nUserID > 0);
			}
			finally
			{
				Environment.SetEnvironmentVariable("UNITY_HOST_MAP", oldMap);
			}
		}
	}
}
