/// <summary>Row of table "playerExpInfo": Player level (code) and the exp needed to reach the next one.</summary>
public class playerExpInfo
{
	public long code;
	public long exp;
}
