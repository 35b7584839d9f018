using System;
using System.Collections.Generic;

/// <summary>
/// Request of equip/adds (cheat): the equipment codes to add.
/// The field names are the JSON keys the server reads; sid and seq come from SID_Request.
/// </summary>
[Serializable]
public class EquipAdds : SID_Request
{
	public List<int> codes;

	public static EquipAdds Create(List<int> codes)
	{
		EquipAdds request = new EquipAdds();
		request.SetSession();
		request.codes = codes;
		return request;
	}
}
