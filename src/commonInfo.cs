/// <summary>Row of table "commonInfo": One common value (param) looked up by code.</summary>
public class commonInfo
{
	public long code;
	public long param;
}
