using System.Collections.Generic;

/// <summary>Row of table "skillContInfo": Continuous (buff / debuff) skill.</summary>
public class skillContInfo
{
	public long code;
	public int cooldown;
	public int duration;
	public List<long> activeConditionCode;
	public List<long> contOnEvent;
	public List<long> stateEffectCode;
	public string groupType;
	public bool unique;
	public bool coverable;
	public bool stackable;
	public int initStack;
	public int maxStack;
	public bool isDispel;
}
