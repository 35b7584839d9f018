using System.Collections.Generic;

/// <summary>Row of table "skillActiveInfo": Active skill: cooldown, effect, amounts and conditions.</summary>
public class skillActiveInfo
{
	public long code;
	public int cooldown;
	public List<long> activeConditionCode;
	public List<int> featureCodes;
	public List<string> activateEffectName;
	public string fontType;
	public string effectType;
	public string atkType;
	public int amount;
	public long atkMod;
}
