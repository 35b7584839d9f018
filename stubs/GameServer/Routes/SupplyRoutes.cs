// Stand-in for the game server's supply area: the account's supply slots.
namespace GameServer
{
	public static class SupplyRoutes
	{
		/// <summary>The account's supply slots (Recv_Packet_Supply_Info).</summary>
		[Route("supply/get")]
		static object Get(RouteRequest req)
		{
			return new Recv_Supply_Get { rs = ResultCode.Success, sys = req.Sys(), slots = req.Account.SupplySlots };
		}
	}
}
