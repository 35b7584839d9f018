/*
 * Enhances one equipment item by consuming another: SetEquip picks the target, SetEquipMaterial
 * then picks a different, unequipped item as material, and OnButton_Enchant sends both IDs. The
 * target and material live in two fields that RefreshSetting turns into labels and list rows.
 * SetRefresh takes the server's reply and resets the material. The target must be set before a
 * material is accepted.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Equipment enhance: the first item picked (or the one its tooltip opened) is the target, one more
/// item is the material; OnButton_Enchant sends equip/enhance. The list shows the unequipped items;
/// its cells mark the target and the material.
/// </summary>
public class UIPanel_HeroEquipEnchant : UI_Panel
{
	public UIReuseGrid m_Equip_Grid;
	public GameObject m_Group_Empty;
	public GameObject m_Group_Use;
	public GameObject m_Group_NoItem;
	public UILabel m_Label_ItemName;
	public UILabel m_Label_ItemLevel;
	public UILabel m_Label_MaterialName;

	private RecvEquipInfo m_EquipInfo = null;
	private RecvEquipInfo m_MaterialEquip = null;
	private RecvHeroInfo m_SelectHero = null;

	protected override void OnAwake()
	{
		UI.AddPanel(this);
		EnableFade(0.2f, 0.15f);
	}

	private void OnEnable()
	{
		// Reopening the panel starts with no selection; the redraw only happens while the panel is
		// visible.
		m_EquipInfo = null;
		m_MaterialEquip = null;
		Invalidate();
	}

	protected override void OnInvalidate()
	{
		if (IsVisible())
			RefreshSetting();
	}

	private void RefreshSetting()
	{
		m_Group_Empty.SetActive(m_EquipInfo == null);
		m_Group_Use.SetActive(m_EquipInfo != null);
		if (m_EquipInfo != null)
		{
			m_Label_ItemName.text = m_EquipInfo.GetData_Name();
			// Shown as current level over enhance cap, e.g. level 3 of a cap of 10 gives "3/10".
			m_Label_ItemLevel.text = string.Format("{0}/{1}", m_EquipInfo.m_nLevel, m_EquipInfo.GetData_MaxEnchant());
		}
		m_Label_MaterialName.text = m_MaterialEquip != null ? m_MaterialEquip.GetData_Name() : string.Empty;
		SetData_List();
	}

	public void SetData_List()
	{
		// Passing false keeps the scroll index, so rebuilding after a pick does not jump back to
		// the top.
		m_Equip_Grid.ClearItem(false);
		List<RecvEquipInfo> list = DataManager.Instance.m_RecvEquipData.GetRecvEquipInfo_Total();
		int nCount = 0;
		for (int i = 0; i < list.Count; ++i)
		{
			// Items worn by a hero are skipped unless they are the current target, so an equipped
			// target stays visible in the list.
			if (list[i].m_nEquipHeroCode.Equals(0) == false && CheckSelectEquip(list[i]) == false)
				continue;
			// The index is the item's position in the full list, so shown rows can have gaps in
			// their indices.
			m_Equip_Grid.AddItem(new UIListItem_EquipCellData(i, list[i]), false);
			++nCount;
		}
		m_Equip_Grid.UpdateAllCellData();
		m_Group_NoItem.SetActive(nCount == 0);
	}

	/// <summary>
	/// 2: the item became the target; 1: it cannot be enhanced further; 0: a target is already set
	/// (the caller then tries it as material).
	/// </summary>
	public int SetEquip(RecvEquipInfo info, RecvHeroInfo heroInfo = null)
	{
		if (heroInfo != null)
			m_SelectHero = heroInfo;
		if (info == null)
			return 0;
		// Picking the same ID again passes through, reloads the target and drops the material.
		if (m_EquipInfo != null && m_EquipInfo.m_nEquipID.Equals(info.m_nEquipID) == false)
			return 0;
		// An item at its cap, e.g. level 10 of 10, is refused without touching the current target.
		if (info.m_nLevel >= info.GetData_MaxEnchant())
			return 1;

		m_EquipInfo = info;
		m_MaterialEquip = null;
		RefreshSetting();
		return 2;
	}

	public bool SetEquipMaterial(RecvEquipInfo info)
	{
		if (m_EquipInfo == null || info == null)
			return false;
		if (m_EquipInfo.m_nEquipID.Equals(info.m_nEquipID))
		{
			UI.OpenMessageBox(10000, 20031, true, false, null);
			return false;
		}
		if (info.m_nEquipHeroCode.Equals(0) == false)
		{
			UI.OpenMessageBox(10000, 20067, true);
			return false;
		}
		m_MaterialEquip = info;
		// Only the label is updated here; the list cells are redrawn on the next RefreshSetting.
		m_Label_MaterialName.text = info.GetData_Name();
		return true;
	}

	public bool CheckSelectEquip(RecvEquipInfo info)
	{
		return m_EquipInfo != null && info != null && m_EquipInfo.m_nEquipID.Equals(info.m_nEquipID);
	}

	public bool CheckMaterialEquip(RecvEquipInfo info)
	{
		return m_MaterialEquip != null && info != null && m_MaterialEquip.m_nEquipID.Equals(info.m_nEquipID);
	}

	public void OnButton_Delete_MaterialEquip()
	{
		m_MaterialEquip = null;
		m_Label_MaterialName.text = string.Empty;
	}

	public void OnButton_Enchant()
	{
		SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_Touch);
		if (m_EquipInfo == null || m_MaterialEquip == null)
		{
			UI.OpenMessageBox(10000, 20032, true, false, null);
			return;
		}
		List<long> materials = new List<long>();
		materials.Add(m_MaterialEquip.m_nEquipID);
		// The selection stays as it is until the reply reaches SetRefresh.
		WebPacketManager.Instance.Send_Packet_EquipEnhance(m_EquipInfo.m_nEquipID, materials);
	}

	/// <summary>
	/// The enhance reply: the target as it is now; the material is gone.
	/// </summary>
	public void SetRefresh(RecvEquipInfo info)
	{
		m_EquipInfo = info;
		m_MaterialEquip = null;
		// A target that has reached its cap is dropped, so the panel shows its empty state.
		if (info != null && info.m_nLevel >= info.GetData_MaxEnchant())
			m_EquipInfo = null;
		RefreshSetting();
	}

	public override void OnButtonClose()
	{
		SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_Cancel);
		SetVisible(false);
		// After hiding, the hero management panel is shown and told to show the hero's equipment.
		UI.SetVisiblePanel<UIPanel_HeroManage>(true, delegate (UIPanel_HeroManage panel)
		{
			if (panel != null)
				panel.ViewHeroEquipInfo();
		});
	}
}
