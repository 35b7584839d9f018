using System.Collections.Generic;

/// <summary>Row of table "seasonMissionInfo": Season mission.</summary>
public class seasonMissionInfo
{
	public long code;
	public string type;
	public int conditionValue;
	public int totalStep;
	public int presentStep;
	public int rewardGold;
	public int rewardElixir;
	public List<longint> rewardItem;
}
