/// <summary>Row of table "structureInfo". Tower of a battle map: model and stats. Heroes, units and monsters have the same fields and more.</summary>
public class structureInfo
{
	public long code;
	public long modelCode;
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
}
