/*
 * Lets the player pick up to ten unequipped items and send them to be sold or disassembled. The
 * picks live in m_List_Division and are matched by equip ID, not by reference. Every change
 * rebuilds the grid of all unequipped items from DataManager and updates the picks/max counter.
 * SetInfo seeds the picks with the item the panel was opened from when that item is unequipped,
 * and RefreshInfo empties them after the server replies. Sell and disassemble both send only the
 * picked IDs and refuse an empty pick.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Sell or disassemble equipment: the items picked from the list of unequipped items (the one its
/// opener chose first) are sold (equip/sell) or disassembled into items (equip/disassemble).
/// </summary>
public class UIPanel_HeroEquipDivision : UI_Panel
{
	public UIReuseGrid m_Equip_Grid;
	public GameObject m_Group_NoItem;
	public UILabel m_Label_ItemCount;

	private List<RecvEquipInfo> m_List_Division = new List<RecvEquipInfo>();
	private RecvHeroInfo m_SelectHero = null;

	private const int m_MaxCount = 10;

	protected override void OnAwake()
	{
		UI.AddPanel(this);
		EnableFade(0.2f, 0.15f);
	}

	public void SetInfo(RecvEquipInfo item, RecvHeroInfo heroInfo)
	{
		m_SelectHero = heroInfo;
		m_List_Division.Clear();
		if (item != null && item.m_nEquipHeroCode.Equals(0))
			m_List_Division.Add(item);
		RefreshList();
	}

	private void RefreshList()
	{
		m_Equip_Grid.ClearItem(false);
		List<RecvEquipInfo> list = DataManager.Instance.m_RecvEquipData.GetRecvEquipInfo_Total();
		int nCount = 0;
		for (int i = 0; i < list.Count; ++i)
		{
			if (list[i].m_nEquipHeroCode.Equals(0) == false)
				continue;
			// The cell keeps i, the index in the full equipment list, not its position among the
			// unequipped cells.
			m_Equip_Grid.AddItem(new UIListItem_EquipCellData(i, list[i]), false);
			++nCount;
		}
		m_Equip_Grid.UpdateAllCellData();
		m_Group_NoItem.SetActive(nCount == 0);
		// The counter shows picks, not grid size: three picks give 3/10.
		m_Label_ItemCount.text = string.Format("{0}/{1}", m_List_Division.Count, m_MaxCount);
	}

	/// <summary>
	/// The sell or disassemble reply: the picked items are gone.
	/// </summary>
	public void RefreshInfo()
	{
		m_List_Division.Clear();
		RefreshList();
	}

	public bool CheckDivision(RecvEquipInfo info)
	{
		return IndexOf(info) >= 0;
	}

	private int IndexOf(RecvEquipInfo info)
	{
		if (info == null)
			return -1;
		for (int i = 0; i < m_List_Division.Count; ++i)
		{
			// Compared by m_nEquipID so a fresh info object for the same item, from a refreshed
			// list, still matches.
			if (m_List_Division[i].m_nEquipID.Equals(info.m_nEquipID))
				return i;
		}
		return -1;
	}

	public bool SetItemDevision(RecvEquipInfo info)
	{
		// Returns false without a message for null or already picked items.
		if (info == null || CheckDivision(info))
			return false;
		// Equipped items, those with a nonzero hero code, are turned away with a notice before the
		// limit is checked.
		if (info.m_nEquipHeroCode > 0)
		{
			UI.OpenMessageBox(10000, 20067, true);
			return false;
		}
		if (m_List_Division.Count >= m_MaxCount)
		{
			UI.OpenMessageBox(10000, 20030, true, false, null);
			return false;
		}
		m_List_Division.Add(info);
		RefreshList();
		return true;
	}

	public bool DeleteDivision(RecvEquipInfo info)
	{
		int index = IndexOf(info);
		if (index < 0)
			return false;
		m_List_Division.RemoveAt(index);
		RefreshList();
		return true;
	}

	private List<long> GetDivisionIDs()
	{
		List<long> ids = new List<long>();
		for (int i = 0; i < m_List_Division.Count; ++i)
			ids.Add(m_List_Division[i].m_nEquipID);
		return ids;
	}

	public void OnButton_Sell()
	{
		SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_Touch);
		if (m_List_Division.Count == 0)
		{
			UI.OpenMessageBox(10000, 20032, true, false, null);
			return;
		}
		WebPacketManager.Instance.Send_Packet_EquipSell(GetDivisionIDs());
	}

	public void OnButton_Disassemble()
	{
		SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_Touch);
		if (m_List_Division.Count == 0)
		{
			UI.OpenMessageBox(10000, 20032, true, false, null);
			return;
		}
		WebPacketManager.Instance.Send_Packet_EquipDisassemble(GetDivisionIDs());
	}

	public override void OnButtonClose()
	{
		SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_Cancel);
		SetVisible(false);
		// Closing reopens the hero manage panel on its equipment view.
		UI.SetVisiblePanel<UIPanel_HeroManage>(true, delegate (UIPanel_HeroManage panel)
		{
			if (panel != null)
				panel.ViewHeroEquipInfo();
		});
	}
}
