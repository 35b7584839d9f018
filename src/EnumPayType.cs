/// <summary>
/// What a price is paid in; the value is the resource code that Fee carries.
/// </summary>
public enum EnumPayType
{
	Gold = 101,
}
