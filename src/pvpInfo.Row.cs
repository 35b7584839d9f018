/// <summary>Row of table "pvpInfo": PVP grade (code): win-point range, honor and the towers of the battle map.</summary>
public class pvpInfo
{
	public long code;
	public int minWp;
	public int maxWp;
	public int honorWin;
	public int honorLose;
	public int HonorMax;
	public long blueTower;
	public long redTower;
}
