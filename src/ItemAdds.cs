using System;
using System.Collections.Generic;

/// <summary>
/// Request of item/adds (cheat): item codes and their counts.
/// The field names are the JSON keys the server reads; sid and seq come from SID_Request.
/// </summary>
[Serializable]
public class ItemAdds : SID_Request
{
	public List<int> codes;
	public List<int> counts;

	public static ItemAdds Create(List<int> codes, List<int> counts)
	{
		ItemAdds request = new ItemAdds();
		request.SetSession();
		request.codes = codes;
		request.counts = counts;
		return request;
	}
}
