using System;

/// <summary>
/// Request of hero/setequip: hero code, slot and equipment id.
/// The field names are the JSON keys the server reads; sid and seq come from SID_Request.
/// </summary>
[Serializable]
public class Hero_SetEquip : SID_Request
{
	public long code;
	public int slot;
	public long equipID;

	public static Hero_SetEquip Create(long code, int slot, long equipID)
	{
		Hero_SetEquip request = new Hero_SetEquip();
		request.SetSession();
		request.code = code;
		request.slot = slot;
		request.equipID = equipID;
		return request;
	}
}
