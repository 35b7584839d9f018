// Stand-in for the game server's error codes: the numbers a refused request carries in error.c.
namespace GameServer
{
	public static class ServerError
	{
		public const int BadRequest = 100;
		public const int NoSession = 101;
		public const int UnknownApi = 102;
		public const int UnknownCode = 200;
		public const int BadName = 201;
		public const int NotEnoughGold = 300;
		public const int NotEnoughElixir = 301;
		public const int NotEnoughDiamond = 302;
		public const int NotEnoughItem = 303;
		public const int ServerFault = 500;
	}
}
