/// <summary>
/// Hero constants. PLAYERTYPE names the sides with the values of ZALRANEXPlayerType.
/// </summary>
public class Hero
{
	public static class PLAYERTYPE
	{
		public const ZALRANEXPlayerType PLAYER1 = ZALRANEXPlayerType.Player1;
		public const ZALRANEXPlayerType PLAYER2 = ZALRANEXPlayerType.Player2;
	}
}
