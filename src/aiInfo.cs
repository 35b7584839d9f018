using System.Collections.Generic;

/// <summary>Row of table "aiInfo": AI player: name, grade, mana rules and the heroes/units it uses.</summary>
public class aiInfo
{
	public long code;
	public string nickname;
	public int grade;
	public List<int> manaTrigger;
	public List<int> maxMana;
	public List<long> useHero;
	public List<long> useUnit;
}
