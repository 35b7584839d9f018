using System;
using System.Collections.Generic;

/// <summary>
/// Request of equip/sell: the equipment ids sold.
/// The field names are the JSON keys the server reads; sid and seq come from SID_Request.
/// </summary>
[Serializable]
public class EquipSell : SID_Request
{
	public List<long> equips;

	public static EquipSell Create(List<long> equips)
	{
		EquipSell request = new EquipSell();
		request.SetSession();
		request.equips = equips;
		return request;
	}
}
