/// <summary>Table "helpCategoryInfo": no code reads its rows, so they stay plain JSON (and it ships no file); see InfoTable.</summary>
public class helpCategoryInfoTable : InfoTable<LitJson.JsonData>
{
	public helpCategoryInfoTable() : base("helpCategoryInfo")
	{
	}
}
