/// <summary>Row of table "skillConditionInfo": Skill condition (name, criteria and params).</summary>
public class skillConditionInfo
{
	public long code;
	public string name;
	public string criteriaType;
	public string param0;
	public long param1;
	public long param2;
	public string param3;
}
