using System.Collections.Generic;

/// <summary>Row of table "aiDeckInfo": AI deck: the heroes (with their equipment) and units an AI player fights with.</summary>
public class aiDeckInfo
{
	public long code;
	public int difficulty;
	public long hero1;
	public List<longint> hero1Equip;
	public long hero2;
	public List<longint> hero2Equip;
	public long hero3;
	public List<longint> hero3Equip;
	public List<long> unit;
}
