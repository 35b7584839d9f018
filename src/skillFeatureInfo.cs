using System.Collections.Generic;

/// <summary>Row of table "skillFeatureInfo": Skill feature (extra effect applied to amounts).</summary>
public class skillFeatureInfo
{
	public long code;
	public string type;
	public string param0;
	public long param2;
	public List<long> activeConditionCode;
}
