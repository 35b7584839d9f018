using System.Collections.Generic;

/// <summary>Row of table "unitInfo". Unit: class (type), race, stats, skills and research (upgrade) costs. Each upgrade level of a unit is its own row (code); baseUnitCode is shared by its levels.</summary>
public class unitInfo : structureInfo
{
	public long baseUnitCode;
	public string type;
	public string race;
	public int upgraded;
	public List<long> passiveSkill;
	public int upgGold;
	public int upgInstDia;
	public int upgTime;
	public int upgPVPRank;
}
