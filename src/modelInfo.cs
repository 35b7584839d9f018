/// <summary>Row of table "modelInfo": Model (sprite / prefab name) of a hero, unit or monster.</summary>
public class modelInfo
{
	public long code;
	public string modelCodeName;
}
