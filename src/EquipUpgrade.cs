using System;
using System.Collections.Generic;

/// <summary>
/// Request of equip/upgrade: the equipment id, the material equipment ids and the fee.
/// The field names are the JSON keys the server reads; sid and seq come from SID_Request.
/// </summary>
[Serializable]
public class EquipUpgrade : SID_Request
{
	public long equipID;
	public List<long> materialIDs;
	public List<Fee> fee;

	public static EquipUpgrade Create(long equipID, List<long> materialIDs, List<Fee> fee)
	{
		EquipUpgrade request = new EquipUpgrade();
		request.SetSession();
		request.equipID = equipID;
		request.materialIDs = materialIDs;
		request.fee = fee;
		return request;
	}
}
