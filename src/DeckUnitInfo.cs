/// <summary>
/// One unit slot of a deck: the unit code and how many of it the deck takes.
/// </summary>
public class DeckUnitInfo
{
	public long unitCode;
	public int unitCount;

	public DeckUnitInfo(long code, int count)
	{
		SetData(code, count);
	}

	public void SetData(long code, int count)
	{
		unitCode = code;
		unitCount = count;
	}
}
