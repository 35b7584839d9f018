/// <summary>Row of table "countryInfo": Nation flag a player can pick.</summary>
public class countryInfo
{
	public long code;
	public string icon;
}
