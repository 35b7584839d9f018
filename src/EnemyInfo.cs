/// <summary>
/// One enemy shown in a stage's enemy list: its icon name (empty to use the code's model) and
/// the monster code.
/// </summary>
public class EnemyInfo
{
	public string m_Icon;
	public long m_Code;

	public EnemyInfo(string icon, long code)
	{
		m_Icon = icon;
		m_Code = code;
	}
}
