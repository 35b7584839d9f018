/// <summary>A pair of ints (id and value) as the tables and callers use it.</summary>
public class intint
{
	public int nID;
	public int nValue;
}
