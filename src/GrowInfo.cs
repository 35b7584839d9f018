using System;

/// <summary>
/// Idle income: gold stored, gained per period, cap, period length (gdr) and the Unix time of the
/// last count (gup); elixir stored, gained and cap. SetData_Grow applies it only when gmx is above 0.
/// </summary>
[Serializable]
public struct GrowInfo
{
	public int gdr;
	public int gold;
	public int ggn;
	public int gmx;
	public long gup;
	public int elx;
	public int egn;
	public int emx;
}
