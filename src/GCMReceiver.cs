using System.Globalization;

/// <summary>
/// Push message receiver (Google Cloud Messaging); the login reports the device's country code.
/// </summary>
public class GCMReceiver
{
	public static string CountryCode = GetCountryCode();

	private static string GetCountryCode()
	{
		try
		{
			return RegionInfo.CurrentRegion.TwoLetterISORegionName;
		}
		catch (System.Exception)
		{
			return "US";
		}
	}
}
