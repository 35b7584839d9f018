using System;

/// <summary>
/// One piece of equipment the account owns: q is its id (unique per account), c the table code,
/// l its level, x its experience and b the hero it is bound to (0 for none). Who wears it comes from
/// the heroes' slots (HeroInfo.e1..e4).
/// </summary>
[Serializable]
public struct EquipInfo
{
	public long q;
	public int c;
	public int l;
	public int x;
	public long b;
}
