/// <summary>Row of table "equipInfo". Equipment: slot (1 weapon, 2 armor, 3 accessory), type (weapon: the attack type it suits, armor: a defence type, "accessory"), grade, level-1 stats, and binding (bindPickUp 1: binds to the first hero who wears it; bindHeroCode: only that hero).</summary>
public class equipInfo
{
	public long code;
	public string icon;
	public int slot;
	public string type;
	public int grade;
	public int maxLevel;
	public int maxEnchant;
	public int materialExp;
	public int bindPickUp;
	public long bindHeroCode;
	public int atk;
	public int atkPer;
	public int def;
	public int hp;
	public int hpPer;
	public int atkSpd;
	public int moveSpd;
	public int critChance;
	public int critMod;
}
