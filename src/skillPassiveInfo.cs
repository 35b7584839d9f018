using System.Collections.Generic;

/// <summary>Row of table "skillPassiveInfo": Passive skill.</summary>
public class skillPassiveInfo
{
	public long code;
	public string passiveType;
	public string param0;
	public string param1;
	public int param2;
	public long param3;
	public List<long> activeConditionCode;
}
