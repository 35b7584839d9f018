/// <summary>Row of table "attackRangeInfo": the name shown for attack range values in [min, max].</summary>
public class attackRangeInfo
{
	public long code;
	public int min;
	public int max;
	public string name;
}
