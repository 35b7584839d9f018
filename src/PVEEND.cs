/// <summary>
/// How a PVE battle ended; NONE while it is still running.
/// </summary>
public enum PVEEND
{
	NONE = 0,
	VICTORY,
	DEFEAT,
}
