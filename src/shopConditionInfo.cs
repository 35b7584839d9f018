/// <summary>Row of table "shopConditionInfo": Condition of a shop good (type and its parameter).</summary>
public class shopConditionInfo
{
	public long code;
	public string type;
	public long parameter1;
}
