/// <summary>Table "errorInfo": no code reads its rows, so they stay plain JSON (and it ships no file); see InfoTable.</summary>
public class errorInfoTable : InfoTable<LitJson.JsonData>
{
	public errorInfoTable() : base("errorInfo")
	{
	}
}
