/// <summary>Row of table "heroListInfo": Hero supply: reward item code and how long it takes (seconds).</summary>
public class heroListInfo
{
	public long code;
	public long reward;
	public double duration;
}
