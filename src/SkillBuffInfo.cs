/// <summary>
/// How a skill acts over time. NONE: it acts once (its damage and heal may be critical);
/// otherwise it channels or toggles.
/// </summary>
public class SkillBuffInfo
{
	public enum ACTION_TYPE
	{
		NONE = 0,
		CHANNELING,
		TOGGLE,
	}
}
