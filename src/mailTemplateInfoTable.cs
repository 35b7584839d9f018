/// <summary>Table "mailTemplateInfo" (Table/mailTemplateInfo.json), rows by code; see InfoTable.</summary>
public class mailTemplateInfoTable : InfoTable<mailTemplateInfo>
{
	public mailTemplateInfoTable() : base("mailTemplateInfo")
	{
	}
}
