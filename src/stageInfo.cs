using System.Collections.Generic;

/// <summary>Row of table "stageInfo": PVE stage: monsters and equipment rewards shown before the battle.</summary>
public class stageInfo
{
	public long code;
	public List<long> monsterUI;
	public List<long> rewardEquipUI;
}
