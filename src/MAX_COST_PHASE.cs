/// <summary>
/// Maximum-cost phases of the four-way PVP mode.
/// </summary>
public enum MAX_COST_PHASE
{
	MANA_1 = 0,
	MANA_2,
	MANA_3,
	MAX_COUNT
}
