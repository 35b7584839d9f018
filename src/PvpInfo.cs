using System;

/// <summary>
/// The player's PVP record (pvp/lobby and the game over packet): league, rank, season and total
/// wins/losses, best score/rank, season end (slt, Unix seconds), honour, grade, win points, the
/// values before the last game (o*), the enemy's points before/after and grade, daily wins, bonus gold
/// and the hot time type.
/// </summary>
[Serializable]
public struct PvpInfo
{
	public string lg;
	public int rk;
	public int wsw;
	public int wsl;
	public int wlw;
	public int wll;
	public int bsr;
	public int brk;
	public long slt;
	public int hnr;
	public int grd;
	public int wp;
	public int hd;
	public int ohr;
	public int ogr;
	public int owp;
	public int oow;
	public int onw;
	public int ogd;
	public int daw;
	public int rwg;
	public int hottime;

	/// <summary>
	/// The record shown while the tutorial plays the PVP lobby, before any server data exists.
	/// </summary>
	public static PvpInfo SetTutorial()
	{
		PvpInfo info = new PvpInfo();
		info.lg = string.Empty;
		return info;
	}
}
