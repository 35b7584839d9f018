/// <summary>Row of table "uiUnitInfo": Unit list of the unit-manage screen (base unit codes in order).</summary>
public class uiUnitInfo
{
	public long code;
	public long baseUnitCode;
}
