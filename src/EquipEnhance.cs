using System;
using System.Collections.Generic;

/// <summary>
/// Request of equip/enhance: the equipment id and the material equipment ids.
/// The field names are the JSON keys the server reads; sid and seq come from SID_Request.
/// </summary>
[Serializable]
public class EquipEnhance : SID_Request
{
	public long equipID;
	public List<long> materialIDs;

	public static EquipEnhance Create(long equipID, List<long> materialIDs)
	{
		EquipEnhance request = new EquipEnhance();
		request.SetSession();
		request.equipID = equipID;
		request.materialIDs = materialIDs;
		return request;
	}
}
