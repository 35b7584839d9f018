using System;

/// <summary>
/// Request of hero/unequip: hero code and slot.
/// The field names are the JSON keys the server reads; sid and seq come from SID_Request.
/// </summary>
[Serializable]
public class Hero_Unequip : SID_Request
{
	public long code;
	public int slot;

	public static Hero_Unequip Create(long code, int slot)
	{
		Hero_Unequip request = new Hero_Unequip();
		request.SetSession();
		request.code = code;
		request.slot = slot;
		return request;
	}
}
