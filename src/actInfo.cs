using System.Collections.Generic;

/// <summary>Row of table "actInfo": an act of a chapter and its stages in order.</summary>
public class actInfo
{
	public long code;
	public int chapter;
	public List<long> stage;
}
