using System;
using System.Collections.Generic;

/// <summary>
/// Request of equip/disassemble: the equipment ids taken apart.
/// The field names are the JSON keys the server reads; sid and seq come from SID_Request.
/// </summary>
[Serializable]
public class EquipDisassemble : SID_Request
{
	public List<long> ids;

	public static EquipDisassemble Create(List<long> ids)
	{
		EquipDisassemble request = new EquipDisassemble();
		request.SetSession();
		request.ids = ids;
		return request;
	}
}
