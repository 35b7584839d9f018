/*
 * Drives a hero management screen that shows one selected hero's stats, 3D model, equipped items
 * and a sortable list of owned equipment, alongside a sortable hero list. Opening the panel clears
 * the target hero and invalidates it; OnInvalidate then runs RefreshSetting, which resets the sort
 * menus, selects the first tab and calls SetHeroInfo to pick and display a hero. SetHeroInfo
 * stores the chosen hero in both m_SelectHero and m_TargetHero, and every later button, list
 * rebuild and child panel reads those fields. Sort choices and directions are stored in
 * OptionManager, so rebuilt lists always read the current option values rather than local state.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIPanel_HeroManage : UI_Panel
{
	/// <summary>
	/// Grid that shows equipment cells; each rebuild clears it, adds one cell per item with its
	/// position index, then refreshes all cells once.
	/// </summary>
	public UIReuseGrid m_WeaponGrid;

	public UISlot_HeroEquip m_Slot_Weapon;

	public UISlot_HeroEquip m_Slot_Defense;

	public UISlot_HeroEquip m_Slot_Accessory1;

	public UISlot_HeroEquip m_Slot_Accessory2;

	public UIPanel m_ScrollView;

	public GameObject m_Object_HeroList;

	public UIHeroManage_HeroList m_HeroList;

	/// <summary>
	/// Tab markers: index 0 goes with the hero info group, 1 with the skill group and 2 with the
	/// equipment group, and exactly one is set active by each tab button.
	/// </summary>
	public GameObject[] m_Button_Top;

	public GameObject m_Group_Sort;

	public GameObject m_Group_Sort_UP;

	public GameObject m_Group_Sort_Down;

	public GameObject[] m_Object_SortCheck;

	public GameObject m_Group_Hero_Sort;

	public GameObject m_Group_Hero_Sort_UP;

	public GameObject m_Group_Hero_Sort_Down;

	public GameObject[] m_Object_Hero_SortCheck;

	public GameObject m_Group_HeroInfo;

	public GameObject m_Group_HeroSkill;

	public GameObject m_Group_HeroItem;

	public UITooltip_HeroInfo m_HeroInfo;

	public UITooltip_DetailInfo m_DetailInfo;

	public GameObject m_Group_HotTime;

	public GameObject m_Group_Hero;

	public UILabel m_Label_Hero_Name;

	public UILabel m_Label_AttackType;

	public UILabel m_Label_DefenceType;

	public UILabel m_Label_Power;

	public UILabel m_Label_Enchant;

	public UILabel m_Label_Attack;

	public UILabel m_Label_Defence;

	public GameObject m_CheckBox_Weapon;

	public GameObject m_CheckBox_Defense;

	public GameObject m_CheckBox_Accessory;

	public UISprite m_Sprite_Weapon;

	public UISprite m_Sprite_Armor;

	public UILabel m_Label_Sort;

	public UILabel m_Label_Hero_Sort;

	/// <summary>
	/// Hero whose data fills the labels, slots and equipment sorting; resolved in SetHeroInfo,
	/// preferring the DataManager copy with the same code.
	/// </summary>
	private RecvHeroInfo m_SelectHero;

	/// <summary>
	/// Hero used by the detail and skill tooltips; cleared in OnEnable and set to the same object
	/// as m_SelectHero whenever SetHeroInfo runs.
	/// </summary>
	private RecvHeroInfo m_TargetHero;

	/// <summary>
	/// Gate for RefreshSetting: OnEnable clears it and only OnInvalidate sets it, so RefreshSetting
	/// does nothing until OnInvalidate has run.
	/// </summary>
	private bool m_isInvalidateState;

	/// <summary>
	/// Set when the equipment tab is opened; on close it decides whether the equipment new marks
	/// are cleared.
	/// </summary>
	private bool m_ViewEquipTab;

	protected override void OnAwake()
	{
		UI.AddPanel(this);
		// Fades in with no delay and out over 0.15 seconds.
		EnableFade(0f, 0.15f);
	}

	protected override void OnInvalidate()
	{
		m_isInvalidateState = true;
		// While hidden, only the flag is set, so the refresh waits until the panel is invalidated
		// again while visible.
		if (IsVisible())
		{
			RefreshSetting();
		}
	}

	public void SetEnableFade(float inDelay, float outDelay)
	{
		EnableFade(inDelay, outDelay);
	}

	private void OnEnable()
	{
		// Dropping the previous target makes RefreshSetting pass null to SetHeroInfo, which then
		// picks the default hero.
		m_TargetHero = null;
		m_isInvalidateState = false;
		Invalidate();
	}

	private void SetSort()
	{
		// Rebuilds the list for the first of tabs 0, 1, 2 that is active, checked in that order.
		for (int i = 0; i < m_Button_Top.Length; i++)
		{
			if (m_Button_Top[0].activeSelf)
			{
				SetData_Weapon();
			}
			else if (m_Button_Top[1].activeSelf)
			{
				SetData_Defense();
			}
			else if (m_Button_Top[2].activeSelf)
			{
				SetData_Accessory();
			}
		}
	}

	private void SetHeroSort()
	{
		// The arrow shown matches the current direction: UP shows the up group, otherwise the down
		// group.
		if (OptionManager.Sort_HeroManage_Hero_UP)
		{
			m_Group_Hero_Sort_UP.SetActive(true);
			m_Group_Hero_Sort_Down.SetActive(false);
		}
		else
		{
			m_Group_Hero_Sort_UP.SetActive(false);
			m_Group_Hero_Sort_Down.SetActive(true);
		}
		m_HeroList.SetData_Hero(false, OptionManager.Sort_HeroManage_Hero, OptionManager.Sort_HeroManage_Hero_UP);
	}

	private void RefreshSetting()
	{
		// Skips the full reset unless OnInvalidate has flagged it.
		if (!m_isInvalidateState)
		{
			return;
		}
		m_ViewEquipTab = false;
		if (UnityUtil.GetDisplayType() == UnityUtil.DisplayType.OLD)
		{
			// Older display types get a fixed offset for the hero group.
			m_Group_Hero.transform.localPosition = new Vector3(-30f, 20f, 0f);
		}
		// Closes both sort menus and re-applies the stored sort options; the equipment sort here
		// uses whatever m_SelectHero holds at this point, since SetHeroInfo runs afterwards.
		Reset_Sort();
		for (int i = 0; i < m_Button_Top.Length; i++)
		{
			// Activates only tab 0, the hero info tab.
			m_Button_Top[i].SetActive((!i.Equals(0)) ? false : true);
		}
		m_Slot_Weapon.SetSlotEquipItem();
		m_Slot_Defense.SetSlotEquipItem();
		m_Slot_Accessory1.SetSlotEquipItem();
		m_Slot_Accessory2.SetSlotEquipItem();
		// m_TargetHero is null after OnEnable, so this selects the tutorial hero or the first hero
		// in the list and rebuilds the hero list.
		SetHeroInfo(m_TargetHero, true);
		m_Group_HeroInfo.SetActive(true);
		m_Group_HeroSkill.SetActive(false);
		m_Group_HeroItem.SetActive(false);
		m_HeroInfo.SetData(m_SelectHero, false);
		// The hot time group is shown only when the check returns exactly 1.
		if (DataManager.Instance.m_HotTimeInfoData.CheckHotTime_EnchantEquipExp() == 1)
		{
			m_Group_HotTime.SetActive(true);
		}
		else
		{
			m_Group_HotTime.SetActive(false);
		}
		// If the PVP matching panel is open, it is told to leave its main-screen mode.
		UI.GetPanel<UIPanel_PVPBattleMatching>(delegate(UIPanel_PVPBattleMatching panel)
		{
			if (panel != null && panel.IsVisible())
			{
				panel.SetPanelChange_Main(false);
			}
		});
	}

	public bool GetButtonState()
	{
		// Returns false only while the equipment tab (index 2) is active.
		if (m_Button_Top[2].activeSelf)
		{
			return false;
		}
		return true;
	}

	private void Reset_Sort()
	{
		m_Group_Sort.SetActive(false);
		m_Group_Hero_Sort.SetActive(false);
		Refresh_Sort();
		Refresh_Hero_Sort();
	}

	public void SetTargetHero(RecvHeroInfo heroInfo)
	{
		m_TargetHero = heroInfo;
	}

	public long GetTargetHeroCode()
	{
		if (m_TargetHero != null)
		{
			return m_TargetHero.m_nCode;
		}
		// Returns 0 when no target hero is set.
		return 0L;
	}

	public void RefreshHeroInfo()
	{
		// Re-applies the current hero without rebuilding the hero list.
		SetHeroInfo(m_SelectHero, false, true);
	}

	public void SetHeroInfo(RecvHeroInfo heroInfo, bool refreshList, bool skillChange = false)
	{
		// Picks the hero to show: during a tutorial a null argument becomes a fixed hero built in
		// place; otherwise null means the first hero of the received list, and a given hero is
		// swapped for the stored copy with the same code, falling back to the argument when no
		// copy is found.
		if (TutorialManager.Get() != null && TutorialManager.Get().isPlay())
		{
			if (heroInfo == null)
			{
				m_SelectHero = new RecvHeroInfo(1002100L, true);
			}
			else
			{
				m_SelectHero = heroInfo;
			}
		}
		else if (heroInfo == null)
		{
			m_SelectHero = DataManager.Instance.m_RecvHeroData.GetListRecvHeroInfo(0);
		}
		else
		{
			m_SelectHero = DataManager.Instance.m_RecvHeroData.GetRecvHeroInfo(heroInfo.m_nCode);
			if (m_SelectHero == null)
			{
				m_SelectHero = heroInfo;
			}
		}
		// Loads the 3D model for the chosen hero before the labels are filled.
		UI_CharacterManager.Instance.OpenInventoryHero(m_SelectHero.GetData_ModelCodeName(), true, true, false);
		SetTargetHero(m_SelectHero);
		// Opens the hero list with the current hero code and the stored hero sort option and
		// direction.
		m_HeroList.OpenList(m_SelectHero.m_nCode, refreshList, OptionManager.Sort_HeroManage_Hero, OptionManager.Sort_HeroManage_Hero_UP);
		if (m_SelectHero == null)
		{
			return;
		}
		m_Label_Hero_Name.text = m_SelectHero.GetData_FullName();
		m_Label_AttackType.text = CommonDefine.UI.Hero.GetAttackType_Name(m_SelectHero.GetData_AtkType());
		m_Label_DefenceType.text = CommonDefine.UI.Hero.GetDefecneType_Name(m_SelectHero.GetData_DefType());
		// Power always shows the constant 1000, formatted with group separators as "1,000".
		m_Label_Power.text = string.Format("{0:#,###}", 1000);
		m_Label_Enchant.text = string.Format("{0}/{1}", m_SelectHero.GetData_Enchant(), CommonDefine.Hero.MaxEnchantLevel());
		// Attack shows the base value, then a colour tag and the sum of flat and percent equipment
		// bonuses; base 120 with bonuses 30 and 5 gives "120 [519d24]+35".
		m_Label_Attack.text = string.Format("{0} [519d24]+{1}", m_SelectHero.GetData_Attack(), m_SelectHero.GetEquipTotal_Attack() + m_SelectHero.GetEquipTotal_AttackPercent());
		m_Label_Defence.text = string.Format("{0} [519d24]+{1}", m_SelectHero.GetData_Defence(), m_SelectHero.GetEquipTotal_Defence());
		ViewHeroEquipInfo();
		if (m_Sprite_Weapon != null)
		{
			m_Sprite_Weapon.spriteName = CommonDefine.Equip.GetItemType_SpriteName(m_SelectHero.GetData_EnableWeapon_String());
		}
		if (m_Sprite_Armor != null)
		{
			m_Sprite_Armor.spriteName = CommonDefine.Equip.GetItemType_SpriteName(m_SelectHero.GetData_EnableArmor_String());
		}
		// Owned heroes refresh both tooltips and, if the equipment tab is open, rebuild the
		// equipment list with the scroll reset.
		if (m_SelectHero.m_Is_Have)
		{
			if (m_HeroInfo != null)
			{
				m_HeroInfo.SetData(m_SelectHero, false);
			}
			if (m_DetailInfo != null)
			{
				m_DetailInfo.SetData(m_SelectHero);
			}
			if (m_Group_HeroItem.activeSelf)
			{
				SetData_EquipList(true);
			}
		}
		else
		{
			// A hero not owned cannot stay on the equipment tab, since OnButton_Accessory refuses
			// it, so the view falls back to tab 0 and the info group.
			if (m_Group_HeroItem.activeSelf)
			{
				for (int i = 0; i < m_Button_Top.Length; i++)
				{
					m_Button_Top[i].SetActive((!i.Equals(0)) ? false : true);
				}
				m_Group_HeroInfo.SetActive(true);
				m_HeroInfo.ResetPos();
				m_Group_HeroSkill.SetActive(false);
				m_Group_HeroItem.SetActive(false);
				m_HeroInfo.SetData(m_SelectHero, false);
			}
			if (m_HeroInfo != null)
			{
				m_HeroInfo.SetData(m_SelectHero, false);
			}
			if (m_DetailInfo != null)
			{
				m_DetailInfo.SetData(m_SelectHero);
			}
		}
	}

	public RecvHeroInfo GetHeroInfo()
	{
		return m_SelectHero;
	}

	public void ViewHeroEquipInfo()
	{
		// Does nothing when no hero is selected.
		if (m_SelectHero != null)
		{
			// Reads the equipped item code for equipment types 1 to 4 and feeds each into its
			// slot, converting the type to a slot index first.
			long item_EquipCode = m_SelectHero.GetItemEquipCode(1);
			long item_EquipCode2 = m_SelectHero.GetItemEquipCode(2);
			long item_EquipCode3 = m_SelectHero.GetItemEquipCode(3);
			long item_EquipCode4 = m_SelectHero.GetItemEquipCode(4);
			m_Slot_Weapon.Refresh_EquipInfo(CommonDefine.Equip.ConvertTypeToSlot(1), item_EquipCode);
			m_Slot_Defense.Refresh_EquipInfo(CommonDefine.Equip.ConvertTypeToSlot(2), item_EquipCode2);
			m_Slot_Accessory1.Refresh_EquipInfo(CommonDefine.Equip.ConvertTypeToSlot(3), item_EquipCode3);
			m_Slot_Accessory2.Refresh_EquipInfo(CommonDefine.Equip.ConvertTypeToSlot(4), item_EquipCode4);
			// Rebuilds the equipment list without moving the scroll position.
			SetData_EquipList(false);
			m_HeroInfo.SetData(m_SelectHero, false);
		}
	}

	public void ResetPos()
	{
		// With no scroll view set, nothing moves.
		if (!(m_ScrollView == null))
		{
			SpringPanel component = m_ScrollView.GetComponent<SpringPanel>();
			if (component != null)
			{
				// Zero strength stops any running spring motion so it does not pull the view away
				// from the reset position.
				component.strength = 0f;
			}
			// Position and clip offset are both zeroed so the content and its clipped window line
			// up at the start.
			m_ScrollView.transform.localPosition = new Vector3(0f, 0f, 0f);
			m_ScrollView.clipOffset = new Vector2(0f, 0f);
		}
	}

	private void SetData_EquipList(bool resetList)
	{
		// resetList scrolls the view back to the start before rebuilding.
		if (resetList)
		{
			ResetPos();
		}
		// Builds a new combined list from each checked category, added in the order weapon,
		// defense, accessory; with no box checked the grid ends up empty.
		List<RecvEquipInfo> list = new List<RecvEquipInfo>();
		if (m_CheckBox_Weapon.activeSelf)
		{
			for (int i = 0; i < DataManager.Instance.m_RecvEquipData.m_ListRecvEquipInfo_Weapon.Count; i++)
			{
				list.Add(DataManager.Instance.m_RecvEquipData.m_ListRecvEquipInfo_Weapon[i]);
			}
		}
		if (m_CheckBox_Defense.activeSelf)
		{
			for (int j = 0; j < DataManager.Instance.m_RecvEquipData.m_ListRecvEquipInfo_Defense.Count; j++)
			{
				list.Add(DataManager.Instance.m_RecvEquipData.m_ListRecvEquipInfo_Defense[j]);
			}
		}
		if (m_CheckBox_Accessory.activeSelf)
		{
			for (int k = 0; k < DataManager.Instance.m_RecvEquipData.m_ListRecvEquipInfo_Accessory.Count; k++)
			{
				list.Add(DataManager.Instance.m_RecvEquipData.m_ListRecvEquipInfo_Accessory[k]);
			}
		}
		// In this list the arrow shown is the opposite of the direction: UP shows the down group,
		// otherwise the up group, so the visible button flips the direction when tapped.
		if (OptionManager.Sort_HeroManage_Equip_UP)
		{
			m_Group_Sort_UP.SetActive(false);
			m_Group_Sort_Down.SetActive(true);
		}
		else
		{
			m_Group_Sort_UP.SetActive(true);
			m_Group_Sort_Down.SetActive(false);
		}
		// Sort option 0 sorts by attack type, 1 by class, 2 by level and 3 by code; any other
		// value leaves the combined list unsorted, in category order.
		if (OptionManager.Sort_HeroManage_Equip.Equals(0))
		{
			list.Sort(new Sort.Sort_Equip(Sort.Type.AttackType, OptionManager.Sort_HeroManage_Equip_UP, m_SelectHero));
		}
		else if (OptionManager.Sort_HeroManage_Equip.Equals(1))
		{
			list.Sort(new Sort.Sort_Equip(Sort.Type.Class, OptionManager.Sort_HeroManage_Equip_UP, m_SelectHero));
		}
		else if (OptionManager.Sort_HeroManage_Equip.Equals(2))
		{
			list.Sort(new Sort.Sort_Equip(Sort.Type.Level, OptionManager.Sort_HeroManage_Equip_UP, m_SelectHero));
		}
		else if (OptionManager.Sort_HeroManage_Equip.Equals(3))
		{
			list.Sort(new Sort.Sort_Equip(Sort.Type.Code, OptionManager.Sort_HeroManage_Equip_UP, m_SelectHero));
		}
		// The grid is cleared, filled with one cell per item carrying its position, then updated
		// once after all cells are added.
		m_WeaponGrid.ClearItem(false);
		for (int l = 0; l < list.Count; l++)
		{
			RecvEquipInfo recv = list[l];
			UIListItem_EquipCellData pData = new UIListItem_EquipCellData(l, recv);
			m_WeaponGrid.AddItem(pData, false);
		}
		m_WeaponGrid.UpdateAllCellData();
	}

	/// <summary>
	/// Shows category 1 only, sorted in place inside the equipment data and then read back by
	/// index.
	/// </summary>
	private void SetData_Weapon()
	{
		ResetPos();
		// Unlike SetData_EquipList, here UP shows the up group.
		if (OptionManager.Sort_HeroManage_Equip_UP)
		{
			m_Group_Sort_UP.SetActive(true);
			m_Group_Sort_Down.SetActive(false);
		}
		else
		{
			m_Group_Sort_UP.SetActive(false);
			m_Group_Sort_Down.SetActive(true);
		}
		// Here option 0 sorts by type, 1 by attack, 2 by enchant and 3 by class, using category 1.
		if (OptionManager.Sort_HeroManage_Equip.Equals(0))
		{
			DataManager.Instance.m_RecvEquipData.SetSort_Type(1, OptionManager.Sort_HeroManage_Equip_UP, m_SelectHero);
		}
		else if (OptionManager.Sort_HeroManage_Equip.Equals(1))
		{
			DataManager.Instance.m_RecvEquipData.SetSort_Attack(1, OptionManager.Sort_HeroManage_Equip_UP, m_SelectHero);
		}
		else if (OptionManager.Sort_HeroManage_Equip.Equals(2))
		{
			DataManager.Instance.m_RecvEquipData.SetSort_Enchant(1, OptionManager.Sort_HeroManage_Equip_UP, m_SelectHero);
		}
		else if (OptionManager.Sort_HeroManage_Equip.Equals(3))
		{
			DataManager.Instance.m_RecvEquipData.SetSort_Class(1, OptionManager.Sort_HeroManage_Equip_UP, m_SelectHero);
		}
		m_WeaponGrid.ClearItem(false);
		for (int i = 0; i < DataManager.Instance.m_RecvEquipData.GetListRecvEquipInfoCount(1); i++)
		{
			RecvEquipInfo recvEquipInfo_Index = DataManager.Instance.m_RecvEquipData.GetRecvEquipInfo_Index(1, i);
			UIListItem_EquipCellData pData = new UIListItem_EquipCellData(i, recvEquipInfo_Index);
			m_WeaponGrid.AddItem(pData, false);
		}
		m_WeaponGrid.UpdateAllCellData();
	}

	/// <summary>
	/// Same steps as SetData_Weapon but for category 2.
	/// </summary>
	public void SetData_Defense()
	{
		ResetPos();
		if (OptionManager.Sort_HeroManage_Equip_UP)
		{
			m_Group_Sort_UP.SetActive(true);
			m_Group_Sort_Down.SetActive(false);
		}
		else
		{
			m_Group_Sort_UP.SetActive(false);
			m_Group_Sort_Down.SetActive(true);
		}
		if (OptionManager.Sort_HeroManage_Equip.Equals(0))
		{
			DataManager.Instance.m_RecvEquipData.SetSort_Type(2, OptionManager.Sort_HeroManage_Equip_UP, m_SelectHero);
		}
		else if (OptionManager.Sort_HeroManage_Equip.Equals(1))
		{
			DataManager.Instance.m_RecvEquipData.SetSort_Attack(2, OptionManager.Sort_HeroManage_Equip_UP, m_SelectHero);
		}
		else if (OptionManager.Sort_HeroManage_Equip.Equals(2))
		{
			DataManager.Instance.m_RecvEquipData.SetSort_Enchant(2, OptionManager.Sort_HeroManage_Equip_UP, m_SelectHero);
		}
		else if (OptionManager.Sort_HeroManage_Equip.Equals(3))
		{
			DataManager.Instance.m_RecvEquipData.SetSort_Class(2, OptionManager.Sort_HeroManage_Equip_UP, m_SelectHero);
		}
		m_WeaponGrid.ClearItem(false);
		for (int i = 0; i < DataManager.Instance.m_RecvEquipData.GetListRecvEquipInfoCount(2); i++)
		{
			RecvEquipInfo recvEquipInfo_Index = DataManager.Instance.m_RecvEquipData.GetRecvEquipInfo_Index(2, i);
			UIListItem_EquipCellData pData = new UIListItem_EquipCellData(i, recvEquipInfo_Index);
			m_WeaponGrid.AddItem(pData, false);
		}
		m_WeaponGrid.UpdateAllCellData();
	}

	/// <summary>
	/// Same steps as SetData_Weapon but for category 3.
	/// </summary>
	public void SetData_Accessory()
	{
		ResetPos();
		if (OptionManager.Sort_HeroManage_Equip_UP)
		{
			m_Group_Sort_UP.SetActive(true);
			m_Group_Sort_Down.SetActive(false);
		}
		else
		{
			m_Group_Sort_UP.SetActive(false);
			m_Group_Sort_Down.SetActive(true);
		}
		if (OptionManager.Sort_HeroManage_Equip.Equals(0))
		{
			DataManager.Instance.m_RecvEquipData.SetSort_Type(3, OptionManager.Sort_HeroManage_Equip_UP, m_SelectHero);
		}
		else if (OptionManager.Sort_HeroManage_Equip.Equals(1))
		{
			DataManager.Instance.m_RecvEquipData.SetSort_Attack(3, OptionManager.Sort_HeroManage_Equip_UP, m_SelectHero);
		}
		else if (OptionManager.Sort_HeroManage_Equip.Equals(2))
		{
			DataManager.Instance.m_RecvEquipData.SetSort_Enchant(3, OptionManager.Sort_HeroManage_Equip_UP, m_SelectHero);
		}
		else if (OptionManager.Sort_HeroManage_Equip.Equals(3))
		{
			DataManager.Instance.m_RecvEquipData.SetSort_Class(3, OptionManager.Sort_HeroManage_Equip_UP, m_SelectHero);
		}
		m_WeaponGrid.ClearItem(false);
		for (int i = 0; i < DataManager.Instance.m_RecvEquipData.GetListRecvEquipInfoCount(3); i++)
		{
			RecvEquipInfo recvEquipInfo_Index = DataManager.Instance.m_RecvEquipData.GetRecvEquipInfo_Index(3, i);
			UIListItem_EquipCellData pData = new UIListItem_EquipCellData(i, recvEquipInfo_Index);
			m_WeaponGrid.AddItem(pData, false);
		}
		m_WeaponGrid.UpdateAllCellData();
	}

	public void OnButton_Weapon()
	{
		SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_Touch);
		// Activates tab 0 only and shows the hero info group with its scroll reset.
		for (int i = 0; i < m_Button_Top.Length; i++)
		{
			m_Button_Top[i].SetActive((!i.Equals(0)) ? false : true);
		}
		m_Group_HeroInfo.SetActive(true);
		m_HeroInfo.ResetPos();
		m_Group_HeroSkill.SetActive(false);
		m_Group_HeroItem.SetActive(false);
		m_HeroInfo.SetData(m_SelectHero, false);
	}

	public void OnButton_Defense()
	{
		SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_Touch);
		// Activates tab 1 only and shows the skill group, refreshing the detail info for the
		// selected hero.
		for (int i = 0; i < m_Button_Top.Length; i++)
		{
			m_Button_Top[i].SetActive((!i.Equals(1)) ? false : true);
		}
		m_Group_HeroInfo.SetActive(false);
		m_Group_HeroSkill.SetActive(true);
		m_Group_HeroItem.SetActive(false);
		m_DetailInfo.SetData(m_SelectHero);
	}

	public void OnButton_Accessory()
	{
		SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_Touch);
		// The equipment tab needs a selected hero that is owned; otherwise a toast notice is shown
		// and the tab stays as it was.
		if (m_SelectHero == null)
		{
			return;
		}
		if (!m_SelectHero.m_Is_Have)
		{
			UI.OpenToastNotice(20066);
			return;
		}
		for (int i = 0; i < m_Button_Top.Length; i++)
		{
			m_Button_Top[i].SetActive((!i.Equals(2)) ? false : true);
		}
		// Marks the equipment tab as viewed so closing the panel clears new marks.
		m_ViewEquipTab = true;
		m_Group_HeroInfo.SetActive(false);
		m_Group_HeroSkill.SetActive(false);
		m_Group_HeroItem.SetActive(true);
		SetData_EquipList(true);
	}

	public void RefreshList(bool reset = false)
	{
		// With reset, the list is rebuilt for the first active tab; if none is active, the index
		// stays 0 and tab 0's list is used.
		if (reset)
		{
			int num = 0;
			for (int i = 0; i < m_Button_Top.Length; i++)
			{
				if (m_Button_Top[i].activeSelf)
				{
					num = i;
					break;
				}
			}
			if (num.Equals(0))
			{
				SetData_Weapon();
			}
			else if (num.Equals(1))
			{
				SetData_Defense();
			}
			else if (num.Equals(2))
			{
				SetData_Accessory();
			}
			else if (num.Equals(3))
			{
				SetData_Accessory();
			}
		}
		else
		{
			// Without reset, only the existing cells are refreshed.
			m_WeaponGrid.UpdateAllCellData();
		}
	}

	private void Refresh_Sort()
	{
		// Checks only the mark that matches the stored sort option and rebuilds the equipment list
		// for it; a value outside the mark range checks none and skips the rebuild.
		for (int i = 0; i < m_Object_SortCheck.Length; i++)
		{
			if (OptionManager.Sort_HeroManage_Equip.Equals(i))
			{
				m_Object_SortCheck[i].SetActive(true);
				SetData_EquipList(true);
			}
			else
			{
				m_Object_SortCheck[i].SetActive(false);
			}
		}
		// Sets the menu label from the text entry for the stored option.
		if (OptionManager.Sort_HeroManage_Equip.Equals(0))
		{
			m_Label_Sort.text = LocalizationManager.Instance.GetTextValue(115L);
		}
		else if (OptionManager.Sort_HeroManage_Equip.Equals(1))
		{
			m_Label_Sort.text = LocalizationManager.Instance.GetTextValue(116L);
		}
		else if (OptionManager.Sort_HeroManage_Equip.Equals(2))
		{
			m_Label_Sort.text = LocalizationManager.Instance.GetTextValue(113L);
		}
		else if (OptionManager.Sort_HeroManage_Equip.Equals(3))
		{
			m_Label_Sort.text = LocalizationManager.Instance.GetTextValue(111L);
		}
		// The sort menu is closed after refreshing.
		m_Group_Sort.SetActive(false);
	}

	public void OnButton_Sort_UP()
	{
		SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_Touch);
		// Acts only when the up group is visible, setting UP to true and rebuilding; with the
		// inverse display of SetData_EquipList, the down group then appears.
		if (m_Group_Sort_UP.activeSelf)
		{
			OptionManager.Sort_HeroManage_Equip_UP = true;
			SetData_EquipList(true);
		}
	}

	public void OnButton_Sort_Down()
	{
		SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_Touch);
		// Acts only when the down group is visible, setting UP to false and rebuilding.
		if (m_Group_Sort_Down.activeSelf)
		{
			OptionManager.Sort_HeroManage_Equip_UP = false;
			SetData_EquipList(true);
		}
	}

	public void OnButton_Sort()
	{
		SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_Touch);
		// Opens the equipment sort menu if closed, closes it if open.
		if (m_Group_Sort.activeSelf)
		{
			m_Group_Sort.SetActive(false);
		}
		else
		{
			m_Group_Sort.SetActive(true);
		}
	}

	public void OnButton_Sort_1()
	{
		SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_Touch);
		// Selecting option 0 stores it, checks it and rebuilds only when it differs from the
		// stored value; the other marks are always unchecked and the menu closed.
		for (int i = 0; i < m_Object_SortCheck.Length; i++)
		{
			if (i.Equals(0))
			{
				if (!OptionManager.Sort_HeroManage_Equip.Equals(i))
				{
					OptionManager.Sort_HeroManage_Equip = i;
					m_Object_SortCheck[i].SetActive(true);
					SetData_EquipList(true);
				}
			}
			else
			{
				m_Object_SortCheck[i].SetActive(false);
			}
		}
		m_Label_Sort.text = LocalizationManager.Instance.GetTextValue(115L);
		m_Group_Sort.SetActive(false);
	}

	public void OnButton_Sort_2()
	{
		SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_Touch);
		// Same as OnButton_Sort_1 but for option 1.
		for (int i = 0; i < m_Object_SortCheck.Length; i++)
		{
			if (i.Equals(1))
			{
				if (!OptionManager.Sort_HeroManage_Equip.Equals(i))
				{
					OptionManager.Sort_HeroManage_Equip = i;
					m_Object_SortCheck[i].SetActive(true);
					SetData_EquipList(true);
				}
			}
			else
			{
				m_Object_SortCheck[i].SetActive(false);
			}
		}
		m_Label_Sort.text = LocalizationManager.Instance.GetTextValue(116L);
		m_Group_Sort.SetActive(false);
	}

	public void OnButton_Sort_3()
	{
		SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_Touch);
		// Same as OnButton_Sort_1 but for option 2.
		for (int i = 0; i < m_Object_SortCheck.Length; i++)
		{
			if (i.Equals(2))
			{
				if (!OptionManager.Sort_HeroManage_Equip.Equals(i))
				{
					OptionManager.Sort_HeroManage_Equip = i;
					m_Object_SortCheck[i].SetActive(true);
					SetData_EquipList(true);
				}
			}
			else
			{
				m_Object_SortCheck[i].SetActive(false);
			}
		}
		m_Label_Sort.text = LocalizationManager.Instance.GetTextValue(113L);
		m_Group_Sort.SetActive(false);
	}

	public void OnButton_Sort_4()
	{
		SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_Touch);
		// Same as OnButton_Sort_1 but for option 3.
		for (int i = 0; i < m_Object_SortCheck.Length; i++)
		{
			if (i.Equals(3))
			{
				if (!OptionManager.Sort_HeroManage_Equip.Equals(i))
				{
					OptionManager.Sort_HeroManage_Equip = i;
					m_Object_SortCheck[i].SetActive(true);
					SetData_EquipList(true);
				}
			}
			else
			{
				m_Object_SortCheck[i].SetActive(false);
			}
		}
		m_Label_Sort.text = LocalizationManager.Instance.GetTextValue(111L);
		m_Group_Sort.SetActive(false);
	}

	public void Onbutton_Sort_Close()
	{
		SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_Touch);
		m_Group_Sort.SetActive(false);
	}

	private void Refresh_Hero_Sort()
	{
		// Checks the mark for the stored hero sort option and re-sorts the hero list; other marks
		// are unchecked.
		for (int i = 0; i < m_Object_Hero_SortCheck.Length; i++)
		{
			if (OptionManager.Sort_HeroManage_Hero.Equals(i))
			{
				m_Object_Hero_SortCheck[i].SetActive(true);
				SetHeroSort();
			}
			else
			{
				m_Object_Hero_SortCheck[i].SetActive(false);
			}
		}
		// Sets the hero sort label from the text entry for the stored option.
		if (OptionManager.Sort_HeroManage_Hero.Equals(0))
		{
			m_Label_Hero_Sort.text = LocalizationManager.Instance.GetTextValue(112L);
		}
		else if (OptionManager.Sort_HeroManage_Hero.Equals(1))
		{
			m_Label_Hero_Sort.text = LocalizationManager.Instance.GetTextValue(110L);
		}
		else if (OptionManager.Sort_HeroManage_Hero.Equals(2))
		{
			m_Label_Hero_Sort.text = LocalizationManager.Instance.GetTextValue(117L);
		}
		else if (OptionManager.Sort_HeroManage_Hero.Equals(3))
		{
			m_Label_Hero_Sort.text = LocalizationManager.Instance.GetTextValue(113L);
		}
		m_Group_Hero_Sort.SetActive(false);
	}

	public void OnButton_Hero_Sort_UP()
	{
		SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_Touch);
		// Acts only when the up arrow is shown, which SetHeroSort does when UP is true; it flips
		// UP to false so the down arrow appears.
		if (m_Group_Hero_Sort_UP.activeSelf)
		{
			OptionManager.Sort_HeroManage_Hero_UP = false;
			SetHeroSort();
		}
	}

	public void OnButton_Hero_Sort_Down()
	{
		SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_Touch);
		// Acts only when the down arrow is shown and flips UP back to true.
		if (m_Group_Hero_Sort_Down.activeSelf)
		{
			OptionManager.Sort_HeroManage_Hero_UP = true;
			SetHeroSort();
		}
	}

	public void OnButton_Hero_Sort()
	{
		SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_Touch);
		// Opens the hero sort menu if closed, closes it if open.
		if (m_Group_Hero_Sort.activeSelf)
		{
			m_Group_Hero_Sort.SetActive(false);
		}
		else
		{
			m_Group_Hero_Sort.SetActive(true);
		}
	}

	public void OnButton_Hero_Sort_1()
	{
		SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_Touch);
		// Selecting hero option 0 stores it, checks it and re-sorts only when it differs; other
		// marks are always unchecked and the menu closed.
		for (int i = 0; i < m_Object_Hero_SortCheck.Length; i++)
		{
			if (i.Equals(0))
			{
				if (!OptionManager.Sort_HeroManage_Hero.Equals(i))
				{
					OptionManager.Sort_HeroManage_Hero = i;
					m_Object_Hero_SortCheck[i].SetActive(true);
					SetHeroSort();
				}
			}
			else
			{
				m_Object_Hero_SortCheck[i].SetActive(false);
			}
		}
		m_Label_Hero_Sort.text = LocalizationManager.Instance.GetTextValue(112L);
		m_Group_Hero_Sort.SetActive(false);
	}

	public void OnButton_Hero_Sort_2()
	{
		SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_Touch);
		// Same as OnButton_Hero_Sort_1 but for option 1.
		for (int i = 0; i < m_Object_Hero_SortCheck.Length; i++)
		{
			if (i.Equals(1))
			{
				if (!OptionManager.Sort_HeroManage_Hero.Equals(i))
				{
					OptionManager.Sort_HeroManage_Hero = i;
					m_Object_Hero_SortCheck[i].SetActive(true);
					SetHeroSort();
				}
			}
			else
			{
				m_Object_Hero_SortCheck[i].SetActive(false);
			}
		}
		m_Label_Hero_Sort.text = LocalizationManager.Instance.GetTextValue(110L);
		m_Group_Hero_Sort.SetActive(false);
	}

	public void OnButton_Hero_Sort_3()
	{
		SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_Touch);
		// Same as OnButton_Hero_Sort_1 but for option 2.
		for (int i = 0; i < m_Object_Hero_SortCheck.Length; i++)
		{
			if (i.Equals(2))
			{
				if (!OptionManager.Sort_HeroManage_Hero.Equals(i))
				{
					OptionManager.Sort_HeroManage_Hero = i;
					m_Object_Hero_SortCheck[i].SetActive(true);
					SetHeroSort();
				}
			}
			else
			{
				m_Object_Hero_SortCheck[i].SetActive(false);
			}
		}
		m_Label_Hero_Sort.text = LocalizationManager.Instance.GetTextValue(117L);
		m_Group_Hero_Sort.SetActive(false);
	}

	public void OnButton_Hero_Sort_4()
	{
		SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_Touch);
		// Same as OnButton_Hero_Sort_1 but for option 3.
		for (int i = 0; i < m_Object_Hero_SortCheck.Length; i++)
		{
			if (i.Equals(3))
			{
				if (!OptionManager.Sort_HeroManage_Hero.Equals(i))
				{
					OptionManager.Sort_HeroManage_Hero = i;
					m_Object_Hero_SortCheck[i].SetActive(true);
					SetHeroSort();
				}
			}
			else
			{
				m_Object_Hero_SortCheck[i].SetActive(false);
			}
		}
		m_Label_Hero_Sort.text = LocalizationManager.Instance.GetTextValue(113L);
		m_Group_Hero_Sort.SetActive(false);
	}

	public void Onbutton_Hero_Sort_Close()
	{
		SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_Touch);
		m_Group_Hero_Sort.SetActive(false);
	}

	public void SetHeroList(bool state)
	{
		m_Object_HeroList.SetActive(state);
	}

	public void OnButton_HeroList()
	{
		SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_Touch);
		// Reopens the hero list for the selected hero with a full refresh and the stored sort
		// settings.
		m_HeroList.OpenList(m_SelectHero.m_nCode, true, OptionManager.Sort_HeroManage_Hero, OptionManager.Sort_HeroManage_Hero_UP);
	}

	public void OnButton_Devision(RecvEquipInfo item = null)
	{
		SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_Touch);
		// A null item does nothing beyond the sound.
		if (item != null)
		{
			// An item whose equip hero code is above 0 is worn by a hero, so a message box is
			// shown instead of opening the division panel.
			if (item.m_nEquipHeroCode > 0)
			{
				UI.OpenMessageBox(10000, 20067, true);
			}
			else
			{
				// The callback passes the item and the selected hero to the division panel once it
				// is available.
				UI.SetVisiblePanel<UIPanel_HeroEquipDivision>(true, delegate(UIPanel_HeroEquipDivision panel)
				{
					if (panel != null)
					{
						panel.SetInfo(item, m_SelectHero);
					}
				});
			}
		}
	}

	public void OnButton_Temper()
	{
		SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_Touch);
		// Opens the temper panel and hands it the selected hero.
		UI.SetVisiblePanel<UIPanel_HeroTemper>(true, delegate(UIPanel_HeroTemper panel)
		{
			if (panel != null)
			{
				panel.SetTargetHero(m_SelectHero);
			}
		});
	}

	public void OnButton_HeroDetail()
	{
		SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_Touch);
		// The detail tooltip opens only when a target hero is set.
		if (m_TargetHero != null)
		{
			UI.SetVisiblePanel<UIPanel_Tooltip_Hero>(true, delegate(UIPanel_Tooltip_Hero panel)
			{
				if (panel != null)
				{
					panel.SetData(m_TargetHero);
				}
			});
		}
	}

	public void OnButton_Skill()
	{
		SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_Touch);
		// The skill tooltip opens only when a target hero is set.
		if (m_TargetHero != null)
		{
			UI.SetVisiblePanel<UIPanel_Tooltip_SKill>(true, delegate(UIPanel_Tooltip_SKill panel)
			{
				if (panel != null)
				{
					panel.SetData(m_TargetHero);
				}
			});
		}
	}

	public override void OnButtonClose()
	{
		SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_Cancel);
		// Closes the hero model before the panel is hidden.
		UI_CharacterManager.Instance.CloseInventoryHero();
		// New marks are cleared only if the equipment tab was opened since the last
		// RefreshSetting.
		if (m_ViewEquipTab)
		{
			DataManager.Instance.m_RecvEquipData.ClearNewMark();
		}
		UI.SetVisiblePanel<UIPanel_MainUI>(true);
		SetVisible(false);
	}

	public void OnButton_Enchant()
	{
		SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_Touch);
		// Enchanting is blocked with a message box while the PVP matching panel is visible.
		if (UI.IsVisiblePanel<UIPanel_PVPBattleMatching>())
		{
			UI.OpenMessageBox(10000, 20098, true);
		}
		else
		{
			UI.SetVisiblePanel<UIPanel_HeroEnchant>(true, delegate(UIPanel_HeroEnchant panel)
			{
				if (panel != null)
				{
					// This panel hides itself only when the enchant panel was returned, after
					// passing it the selected hero.
					panel.SetSelectHero(m_SelectHero);
					SetVisible(false);
				}
			});
		}
	}

	public void OnButton_CheckBox_Weapon()
	{
		// Each checkbox toggles its category in the combined list and rebuilds it with the scroll
		// reset; unchecking every box leaves the list empty.
		if (m_CheckBox_Weapon.activeSelf)
		{
			m_CheckBox_Weapon.SetActive(false);
		}
		else
		{
			m_CheckBox_Weapon.SetActive(true);
		}
		SetData_EquipList(true);
	}

	public void OnButton_CheckBox_Defense()
	{
		// Toggles the defense category and rebuilds the combined list.
		if (m_CheckBox_Defense.activeSelf)
		{
			m_CheckBox_Defense.SetActive(false);
		}
		else
		{
			m_CheckBox_Defense.SetActive(true);
		}
		SetData_EquipList(true);
	}

	public void OnButton_CheckBox_Accessory()
	{
		// Toggles the accessory category and rebuilds the combined list.
		if (m_CheckBox_Accessory.activeSelf)
		{
			m_CheckBox_Accessory.SetActive(false);
		}
		else
		{
			m_CheckBox_Accessory.SetActive(true);
		}
		SetData_EquipList(true);
	}
}
