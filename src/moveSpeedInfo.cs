/// <summary>Row of table "moveSpeedInfo": the name shown for move speed values in [min, max].</summary>
public class moveSpeedInfo
{
	public long code;
	public int min;
	public int max;
	public string name;
}
