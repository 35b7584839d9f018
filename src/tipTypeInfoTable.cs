/// <summary>Table "tipTypeInfo": no code reads its rows, so they stay plain JSON (and it ships no file); see InfoTable.</summary>
public class tipTypeInfoTable : InfoTable<LitJson.JsonData>
{
	public tipTypeInfoTable() : base("tipTypeInfo")
	{
	}
}
