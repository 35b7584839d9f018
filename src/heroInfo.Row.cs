using System.Collections.Generic;

/// <summary>Row of table "heroInfo". Hero: class (type), race, stats, skills, equipment it may wear, enchant level and tokens. Each enchant level of a hero is its own row (code); prtHeroCode is the code of its first level, tokenCode the hero token item; tokenAmount, enhanceGold and enhanceElixir pay for the next enchant level, makeTokenAmount for making the hero.</summary>
public class heroInfo : structureInfo
{
	public long baseHeroCode;
	public long prtHeroCode;
	public string type;
	public string race;
	public int enhanced;
	public long tokenCode;
	public int tokenAmount;
	public int makeTokenAmount;
	public int enhanceGold;
	public int enhanceElixir;
	public List<long> activeSkill;
	public List<long> passiveSkill;
	public List<long> deckSkill;
	public List<string> enableWeapon;
	public List<string> enableArmor;
}
