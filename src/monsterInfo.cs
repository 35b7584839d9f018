using System.Collections.Generic;

/// <summary>Row of table "monsterInfo". Monster of the PVE stages: model, rank (above 1: a boss) and stats.</summary>
public class monsterInfo
{
	public long code;
	public long modelCode;
	public string type;
	public string race;
	public int rank;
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
}
