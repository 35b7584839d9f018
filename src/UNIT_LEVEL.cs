/// <summary>
/// Hero respawn steps of the two-way PVP mode (common table rows 50.., one per hero death count).
/// </summary>
public enum UNIT_LEVEL
{
	LEVEL_1 = 0,
	LEVEL_2,
	LEVEL_3,
	MAX_COUNT
}
