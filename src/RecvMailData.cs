/*
 * Holds the mailbox as RecvMailInfo entries. SetData replaces the whole list, leaves it empty for
 * a null mailbox, and then sorts with Sort_Mail.
 */
using System.Collections.Generic;

/// <summary>
/// The mailbox, lowest mail id first.
/// </summary>
public class RecvMailData
{
	public List<RecvMailInfo> m_Mail_List;

	public RecvMailData()
	{
		m_Mail_List = new List<RecvMailInfo>();
	}

	public void SetData(List<Mail_Get> mailbox)
	{
		m_Mail_List.Clear();
		if (mailbox == null)
			return;
		for (int i = 0; i < mailbox.Count; ++i)
			m_Mail_List.Add(new RecvMailInfo(mailbox[i]));
		m_Mail_List.Sort(new Sort.Sort_Mail());
	}
}
