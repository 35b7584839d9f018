/// <summary>Row of table "equipExpInfo". Equipment level (code) and the exp needed to reach the next one.</summary>
public class equipExpInfo
{
	public long code;
	public int exp;
}
