using System.Collections.Generic;

/// <summary>Row of table "dailyMissionInfo": Daily mission. Season and achievement missions have the same fields.</summary>
public class dailyMissionInfo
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
