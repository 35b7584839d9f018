/// <summary>
/// Which continuous skills an effect removes: all, buffs only or debuffs only.
/// </summary>
public enum CONTINUOUSETYPE
{
	ALL = 0,
	BUFF,
	DEBUFF,
}
