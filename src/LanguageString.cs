/// <summary>
/// Four text fields whose names match the LanguageDefine.StringType members one for one.
/// </summary>
public struct LanguageString
{
    public string name;
    public string desc;
    public string desc2;
    public string desc3;
}
