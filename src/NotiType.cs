/// <summary>
/// Kinds of GAME_POP_MESSAGE posted by the in-game guide; UIInGame switches on the int value:
/// 2 hides the text code in param2, 3 shows the NotiData in param2, 4 hides whatever is showing.
/// </summary>
public enum NotiType
{
	PUSH = 2,
	POP = 3,
	POP_DEAD = 4,
}
