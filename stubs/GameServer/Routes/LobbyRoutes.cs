// Stand-in for the game server's lobby area: what game/lobby answers when the main menu opens.
using System.Collections.Generic;

namespace GameServer
{
	public static class LobbyRoutes
	{
		/// <summary>Main lobby (Recv_Packet_MainLobby): no attendance entry, no new season, ads available now.</summary>
		[Route("game/lobby")]
		static object Lobby(RouteRequest req)
		{
			return new Recv_MainLobby
			{
				rs = ResultCode.Success,
				sys = req.Sys(),
				newssgrade = 0,
				adv = new AdsView { nt = (int)Reply.Now(), vc = 0 },
				attends = new List<AttendanceInfo>(),
			};
		}
	}
}
