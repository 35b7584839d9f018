using UnityEngine;

/// <summary>
/// Exchange of hero tokens into essence: a token picked in the list (UIListItem_HeroToken) puts
/// CommonDefine.Hero.TokenToEssence() of them into a slot; a tapped slot gives them back;
/// OnButton_Exchange sends hero/exchange for each filled slot.
/// </summary>
public class UIPanel_HeroOmnipotence_Change : UI_Panel
{
	public UISlotItem_HeroToken[] m_SlotItem;
	public UILabel m_Label_Essence;

	protected override void OnAwake()
	{
		UI.AddPanel(this);
		EnableFade(0.2f, 0.15f);
	}

	private void OnEnable()
	{
		for (int i = 0; i < m_SlotItem.Length; ++i)
			m_SlotItem[i].SetCreate(i);
		RefreshEssence();
	}

	private void RefreshEssence()
	{
		int tokens = 0;
		for (int i = 0; i < m_SlotItem.Length; ++i)
			tokens += m_SlotItem[i].GetItemCount();
		// The server gives for each token the essence that stands in for one token (EssenceToToken).
		m_Label_Essence.text = string.Format("X{0}", tokens * CommonDefine.Hero.EssenceToToken());
	}

	public void SetExchangeToken_Plus(RecvItemInfo token)
	{
		if (token == null)
			return;
		int need = CommonDefine.Hero.TokenToEssence();

		UISlotItem_HeroToken free = null;
		for (int i = 0; i < m_SlotItem.Length; ++i)
		{
			UISlotItem_HeroToken slot = m_SlotItem[i];
			if (slot.GetItemCode().Equals(token.m_nCode))
			{
				if (slot.GetItemCount() + need > token.m_nCount)
				{
					UI.OpenMessageBox(10000, 333, true, false, (UnityEngine.Events.UnityAction<bool>)null);
					return;
				}
				slot.AddItemCount(need);
				RefreshEssence();
				return;
			}
			if (free == null && slot.GetItemCode().Equals(0L))
				free = slot;
		}

		if (free == null)
		{
			UI.OpenMessageBox(10000, 332, true, false, (UnityEngine.Events.UnityAction<bool>)null);
			return;
		}
		free.SetData(token.m_nCode, need);
		RefreshEssence();
	}

	public void SetExchangeToken_Minus(int slotNumber)
	{
		for (int i = 0; i < m_SlotItem.Length; ++i)
		{
			if (m_SlotItem[i].GetSlotNumber().Equals(slotNumber))
				m_SlotItem[i].SetData(0L, 0);
		}
		RefreshEssence();
	}

	public void OnButton_Exchange()
	{
		SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_Touch, false);
		bool send = false;
		for (int i = 0; i < m_SlotItem.Length; ++i)
		{
			UISlotItem_HeroToken slot = m_SlotItem[i];
			if (slot.GetItemCode().Equals(0L) || slot.GetItemCount() <= 0)
				continue;
			WebPacketManager.Instance.Send_Packet_Hero_Exchange(slot.GetItemCode(), slot.GetItemCount());
			slot.SetData(0L, 0);
			send = true;
		}
		if (send == false)
			UI.OpenMessageBox(10000, 333, true, false, (UnityEngine.Events.UnityAction<bool>)null);
		RefreshEssence();
	}
}
