/// <summary>A long code with an int count (rewards, costs, equipment) as the tables keep it.</summary>
public class longint
{
	public long lValue;
	public int nValue;
}
