using System;

/// <summary>
/// A unit upgrade under way: unit code, the code it becomes and the seconds left.
/// </summary>
[Serializable]
public struct UnitUpgrade
{
	public long c;
	public long n;
	public long r;
}
