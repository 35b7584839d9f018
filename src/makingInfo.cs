using System.Collections.Generic;

/// <summary>Row of table "makingInfo". Supply (making) rules: slots, costs and instant-finish tickets; one row (code 1).</summary>
public class makingInfo
{
	public long code;
	public int defaultSupplySlot;
	public int normalNeedGold;
	public int normalNeedElixir;
	public int normalImmediateTicket;
	public int heroNeedGold;
	public int heroNeedElixir;
	public int heroImmediateTicket;
	public List<int> slotExtendDia;
}
