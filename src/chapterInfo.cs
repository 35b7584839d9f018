using System.Collections.Generic;

/// <summary>Row of table "chapterInfo": World-map chapter: where its name sits on the map.</summary>
public class chapterInfo
{
	public long code;
	public List<int> stageLocation;
}
