using System.Collections.Generic;

/// <summary>Row of table "monsterInfo". Monster of the PVE stages: model, rank (above 1: a boss) and stats.</summary>
public class monsterInfo : structureInfo
{
	public string type;
	public string race;
	public int rank;
	public List<long> passiveSkill;
}
