/// <summary>Row of table "attackSpeedInfo": the name shown for attack speed values in [min, max].</summary>
public class attackSpeedInfo
{
	public long code;
	public int min;
	public int max;
	public string name;
}
