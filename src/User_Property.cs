using System;

/// <summary>
/// The account's resources after a request. A negative value means "unchanged" (SetUserProperty
/// skips it).
/// </summary>
[Serializable]
public struct User_Property
{
	public int gold;
	public int elx;
	public int dia;
	public int hnr;
	public int ess;
}
