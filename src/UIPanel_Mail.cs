using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Mailbox: row 0 is the rewarded-ad row, then one UIListItem_Mail per mail of RecvMailData. A
/// row's button claims its mail; OnButton_RecvAll claims them all. The list is rebuilt when the
/// mailbox arrives (Recv_Mail_Info); after a claim ResetSetting asks for it again.
/// </summary>
public class UIPanel_Mail : UI_Panel
{
	public UIReuseGrid m_Grid;
	public GameObject m_Object_Empty;

	protected override void OnAwake()
	{
		UI.AddPanel(this);
		EnableFade(0.2f, 0.15f);
	}

	private void OnEnable()
	{
		Invalidate();
	}

	protected override void OnInvalidate()
	{
		if (IsVisible())
			RefreshSetting();
	}

	private void RefreshSetting()
	{
		List<RecvMailInfo> mails = DataManager.Instance.m_RecvMailData.m_Mail_List;

		m_Grid.ClearItem();
		m_Grid.AddItem(new UIListItem_MailCellData(0, null, true));
		for (int i = 0; i < mails.Count; ++i)
			m_Grid.AddItem(new UIListItem_MailCellData(i + 1, mails[i]));
		m_Grid.UpdateAllCellData();

		m_Object_Empty.SetActive(mails.Count == 0);
	}

	public void Recv_Mail_Info()
	{
		RefreshSetting();
	}

	/// <summary>After a claim: the mailbox is asked again, and its reply (Recv_Mail_Info) rebuilds the list.</summary>
	public void ResetSetting()
	{
		WebPacketManager.Instance.Send_Packet_Mail_Get();
	}

	public void OnButton_RecvAll()
	{
		SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_Touch, false);

		List<RecvMailInfo> mails = DataManager.Instance.m_RecvMailData.m_Mail_List;
		if (mails.Count == 0)
			return;

		List<int> ids = new List<int>();
		for (int i = 0; i < mails.Count; ++i)
			ids.Add(mails[i].m_Id);
		WebPacketManager.Instance.Send_Packet_Mail_RecvAll(ids);
	}

	public override void OnButtonClose()
	{
		SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_Cancel, false);
		SetVisible(false);
	}
}
