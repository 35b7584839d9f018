/// <summary>Row of table "rewardInfo": PVP win-count reward step.</summary>
public class rewardInfo
{
	public long code;
	public int winCount;
	public int gold;
}
