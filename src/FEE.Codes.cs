// File name differs from the class only because Fee.cs exists and MSBuild compares item names without case.
/// <summary>
/// Resource codes of a shop price (the same codes as Fee: 103 diamond, 104 honour).
/// </summary>
public enum FEE
{
	DIAMON = 103,
	HONOR = 104,
}
