using System;

/// <summary>
/// Request of inven/add: item code, count and option.
/// The field names are the JSON keys the server reads; sid and seq come from SID_Request.
/// </summary>
[Serializable]
public class InvenAddItem : SID_Request
{
	public int itemCode;
	public int itemCount;
	public int itemOpt;

	public static InvenAddItem Create(int itemCode, int itemCount, int itemOpt)
	{
		InvenAddItem request = new InvenAddItem();
		request.SetSession();
		request.itemCode = itemCode;
		request.itemCount = itemCount;
		request.itemOpt = itemOpt;
		return request;
	}
}
