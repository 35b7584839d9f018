using System.Collections.Generic;

/// <summary>Row of table "unitInfo". Unit: class (type), race, stats, skills and research (upgrade) costs. Each upgrade level of a unit is its own row (code); baseUnitCode is shared by its levels.</summary>
public class unitInfo
{
	public long code;
	public long baseUnitCode;
	public long modelCode;
	public string type;
	public string race;
	public int upgraded;
	public int hp;
	public int atk;
	public int def;
	public string atkType;
	public string defType;
	public int atkDelay;
	public int atkSpd;
	public int moveSpd;
	public int minAtkRange;
	public int maxAtkRange;
	public int critChance;
	public int critMod;
	public int dodgeChance;
	public int multiAtkChance;
	public int multiAtkDelay;
	public int collisionSize;
	public int deployTime;
	public int cost;
	public int quantity;
	public long attackSkill;
	public List<long> passiveSkill;
	public int upgGold;
	public int upgInstDia;
	public int upgTime;
	public int upgPVPRank;
}
