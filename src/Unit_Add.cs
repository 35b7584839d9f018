using System;

/// <summary>
/// Request of unit/add and hero/add (cheats): the code to add.
/// The field names are the JSON keys the server reads; sid and seq come from SID_Request.
/// </summary>
[Serializable]
public class Unit_Add : SID_Request
{
	public long code;

	public static Unit_Add Create(long code)
	{
		Unit_Add request = new Unit_Add();
		request.SetSession();
		request.code = code;
		return request;
	}
}
