using System.Collections.Generic;

/// <summary>Row of table "talentInfo": Hero talent (temper) node.</summary>
public class talentInfo
{
	public long code;
	public int depth;
	public List<int> cost;
	public string icon;
	public string subIcon;
}
