/// <summary>Row of table "mailTemplateInfo": Mail template: title and message text codes.</summary>
public class mailTemplateInfo
{
	public long code;
	public long langCode1;
	public long langCode2;
}
