using System.Collections.Generic;

/// <summary>
/// The inventory of the inven/get reply (slot id, item code, count, option); inven/add adds to or
/// replaces a slot.
/// </summary>
public class RecvInvenData
{
	public List<InvenInfo> m_ListInvenInfo;

	public RecvInvenData()
	{
		m_ListInvenInfo = new List<InvenInfo>();
	}

	public void SetData(List<InvenInfo> invens)
	{
		m_ListInvenInfo = invens != null ? new List<InvenInfo>(invens) : new List<InvenInfo>();
	}

	public void SetInvenAddItem(InvenInfo inven)
	{
		int index = m_ListInvenInfo.FindIndex(x => x.iid == inven.iid);
		if (index >= 0)
			m_ListInvenInfo[index] = inven;
		else
			m_ListInvenInfo.Add(inven);
	}
}
