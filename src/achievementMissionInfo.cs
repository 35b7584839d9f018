using System.Collections.Generic;

/// <summary>Row of table "achievementMissionInfo": Achievement mission.</summary>
public class achievementMissionInfo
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
