/// <summary>
/// Mana phases of the two-way PVP mode: each has its own regen time and maximum.
/// </summary>
public enum MANA_SYSTEM_PHASE
{
	PHASE_1 = 0,
	PHASE_2,
	PHASE_3,
	MAX_COUNT
}
