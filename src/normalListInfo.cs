/// <summary>Row of table "normalListInfo": Normal supply: reward item code and how long it takes (seconds).</summary>
public class normalListInfo
{
	public long code;
	public long reward;
	public double duration;
}
