/*
 * Serializable value structs made only of int fields, grouped by region. EnemyHeroInfo nests four
 * EnemyEquipInfo values. Because they are structs, assigning one copies all of its fields, nested
 * ones included.
 */
using System;

#region HeroInfo
[Serializable]
public struct EnemyEquipInfo
{
	public int c;
	public int b;
	public int a;
}

[Serializable]
public struct EnemyHeroInfo
{
	public int c;
	public EnemyEquipInfo e1;
	public EnemyEquipInfo e2;
	public EnemyEquipInfo e3;
	public EnemyEquipInfo e4;
	public int t;
}
#endregion //HeroInfo

#region Attendance
[Serializable]
public struct AttendanceInfo
{
	public int c;
	public int o;
	public int r;
}
#endregion

#region AdsView
[Serializable]
public struct AdsView
{
	public int nt;
	public int vc;
}
#endregion

#region AddMonster
[Serializable]
public struct AddMonsterInfo
{
	public int tm;
	public int mp;
}
#endregion
