/*
 * Runs the equipment level-up screen, where one piece of equipment is chosen as the target and up
 * to ten other pieces are fed to it as materials. Enabling the panel resets the invalidate gate
 * and invalidates it, and OnInvalidate then syncs the sort controls, the hot-time badge and the
 * candidate grid from OptionManager and DataManager. Selecting a target through SetEquip,
 * SetDragEquip or RefreshInfo clears the material list, and each material change recomputes the
 * preview in SetText: levels gained, experience bar, next stat values and gold cost. The
 * m_LevelUp_* fields keep the last preview for GetAddStatus, and OnButton_Upgrade sends the
 * target, the material ids and the gold and elixir fees to the server.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIPanel_HeroEquipLevelUP : UI_Panel
{
	/// <summary>
	/// Reusable grid holding one cell per candidate material; SetData_List refills it.
	/// </summary>
	public UIReuseGrid m_Equip_Grid;
	/// <summary>
	/// Scroll panel that ResetPos moves back to its origin before each refill.
	/// </summary>
	public UIPanel m_ScrollView;

	/// <summary>
	/// Shown when no target is selected; m_Group_Use is shown when one is. The code always toggles
	/// the two as a pair.
	/// </summary>
	public GameObject m_Group_Empty;
	public GameObject m_Group_Use;

	public UILabel m_Label_ItemCount;
	public UILabel m_Label_ItemLevel;
	public UILabel m_Label_ItemExp;
	public UISprite m_Sprite_ItemExp;

	// Status
	public UILabel m_Label_NowLevel;
	public UILabel m_Label_NextLevel;
	/// <summary>
	/// Per-row labels for the stat preview. SetText indexes m_Label_NowTitle, m_Label_NowValue,
	/// m_Label_NextValue and m_Object_Arrow with the same row counter, so all four arrays need the
	/// same length.
	/// </summary>
	public UILabel[] m_Label_NowTitle;
	public UILabel[] m_Label_NowValue;
	public UILabel[] m_Label_NextValue;
	public GameObject[] m_Object_Arrow;

	// Hot Time
	public GameObject m_Group_HotTime;
	
	// Sort
	public GameObject m_Group_Sort;

	/// <summary>
	/// Only one of the two sort-direction groups is visible at a time, and that visibility is what
	/// the sort-direction buttons test before they act.
	/// </summary>
	public GameObject m_Group_Sort_UP;
	public GameObject m_Group_Sort_Down;
	/// <summary>
	/// One check mark per sort type. Its position in the array matches the value stored in
	/// OptionManager.Sort_EquipLevelUP.
	/// </summary>
	public GameObject[] m_Object_SortCheck;
	public UILabel m_Label_Sort;

	public GameObject m_Group_NoItem;

	// Coin
	public UILabel m_Label_Coin;

	public UIMainUI_Topbar m_TopBar;


	/// <summary>
	/// Grade filter toggles. SetData_List reads each object's activeSelf as the filter state,
	/// matching grades 1 to 4 in order.
	/// </summary>
	public GameObject m_Check_Normal;
    public GameObject m_Check_Rare;
    public GameObject m_Check_Hero;
    public GameObject m_Check_Legend;

	/// <summary>
	/// Shown only while the material list is empty.
	/// </summary>
	public GameObject m_Disable_Button;



	// Equip
	public GameObject m_Prefab_HeroEquip;
	public Transform m_Transform_SlotItem;

	/// <summary>
	/// Created lazily from m_Prefab_HeroEquip the first time a target is shown.
	/// </summary>
	private UISlotItem_HeroEquip m_SlotItem_Equip;

	/// <summary>
	/// Current level-up target, or null when none is selected. SetEquip, SetDragEquip and
	/// RefreshInfo set it to null when the given equipment is already at its level cap.
	/// </summary>
	private RecvEquipInfo m_EquipInfo = null;

	/// <summary>
	/// Chosen materials, kept unique by m_nEquipID and capped at m_MaxCount by SetitemMaterial.
	/// </summary>
	private List<RecvEquipInfo> m_List_Material = new List<RecvEquipInfo>();

	/// <summary>
	/// Maximum number of materials; also the denominator shown in the material count label.
	/// </summary>
	private const int m_MaxCount = 10;

	/// <summary>
	/// Set by SetText when the queued experience would take the target to its cap. SetitemMaterial
	/// then refuses further materials.
	/// </summary>
	private bool m_MaxLevel = false;

	/// <summary>
	/// Preview results from the last SetText call with a target: level gain first, then the
	/// per-stat values that GetAddStatus hands out by index.
	/// </summary>
	private int m_LevelUp_Add = 0;
	private int m_LevelUp_AddStatus1 = 0;
	private int m_LevelUp_AddStatus2 = 0;
	private int m_LevelUp_AddStatus3 = 0;
	private int m_LevelUp_AddStatus4 = 0;
	private int m_LevelUp_AddStatus5 = 0;
	private int m_LevelUp_AddStatus6 = 0;
	private int m_LevelUp_AddStatus7 = 0;

	/// <summary>
	/// Hero passed to the sort comparer in SetData_List. It changes only when SetEquip receives a
	/// non-null hero.
	/// </summary>
	private RecvHeroInfo m_SelectHero = null;

	protected override void OnAwake()
	{
		UI.AddPanel(this);

		base.EnableFade(0.2f, 0.15f);
	}

	/// <summary>
	/// Raises the gate flag before RefreshSetting, which does nothing while the flag is false.
	/// </summary>
	protected override void OnInvalidate()
	{
		m_isInvalidateState = true;

		RefreshSetting();
	}

	/// <summary>
	/// Gate for RefreshSetting. OnEnable clears it, and only OnInvalidate sets it.
	/// </summary>
	private bool m_isInvalidateState = false;

	private void OnEnable()
	{
		// The grid stays hidden until SetData_List reactivates it during the refresh.
		m_Equip_Grid.gameObject.SetActive(false);

		m_isInvalidateState = false;

		Invalidate();
	}

	private void RefreshSetting()
	{
		// Skips the refresh unless OnInvalidate opened the gate.
		if (m_isInvalidateState == false)
			return;

		// Sort
		if (OptionManager.Sort_EquipLevelUP_UP == true)
		{
			m_Group_Sort_UP.SetActive(false);
			m_Group_Sort_Down.SetActive(true);
		}
		else
		{
			m_Group_Sort_UP.SetActive(true);
			m_Group_Sort_Down.SetActive(false);
		}

		// The sort-type dropdown always starts closed.
		m_Group_Sort.SetActive(false);

		for (int i = 0; i < m_Object_SortCheck.Length; i++)
		{
			if (i.Equals(OptionManager.Sort_EquipLevelUP) == true)
				m_Object_SortCheck[i].SetActive(true);
			else
				m_Object_SortCheck[i].SetActive(false);
		}

		// Only sort types 0, 1 and 2 have a label; any other value leaves the label text as it
		// was.
		if (OptionManager.Sort_EquipLevelUP.Equals(0) == true)
			m_Label_Sort.text = LocalizationManager.Instance.GetTextValue(110);
		else if (OptionManager.Sort_EquipLevelUP.Equals(1) == true)
			m_Label_Sort.text = LocalizationManager.Instance.GetTextValue(112);
		else if (OptionManager.Sort_EquipLevelUP.Equals(2) == true)
			m_Label_Sort.text = LocalizationManager.Instance.GetTextValue(116);

		// Exp
		if (DataManager.Instance.m_HotTimeInfoData.CheckHotTime_EnchantEquipExp().Equals(1) == true)
		{
			m_Group_HotTime.SetActive(true);
		}
		else
		{
			m_Group_HotTime.SetActive(false);
		}

		SetData_List();
	}

	/// <summary>
	/// Instantiates the slot prefab under m_Transform_SlotItem and resets its local scale and
	/// position so it sits exactly on the anchor. Calling it again is harmless once the slot
	/// exists.
	/// </summary>
	public void SetSlotEquipItem()
	{
		if (m_SlotItem_Equip == null)
		{
			GameObject obj = Instantiate(m_Prefab_HeroEquip, m_Transform_SlotItem);
			obj.transform.localScale = new Vector3(1f, 1f, 1f);
			obj.transform.localPosition = new Vector3(0f, 0f, 0f);

			m_SlotItem_Equip = obj.GetComponent<UISlotItem_HeroEquip>();
		}
	}

	/// <summary>
	/// Returns the scroll view to its top before the grid is refilled. Zeroing the SpringPanel
	/// strength stops a running spring from pulling the panel back to an old spot. The transform
	/// position and clipOffset are reset together so the content and the clip area stay aligned.
	/// </summary>
	public void ResetPos()
	{
		if (m_ScrollView == null)
			return;

		SpringPanel panel = m_ScrollView.GetComponent<SpringPanel>();
		if (panel != null)
		{
			panel.strength = 0f;
		}
		m_ScrollView.transform.localPosition = new Vector3(0f, 0f, 0f);
		m_ScrollView.clipOffset = new Vector2(0f, 0f);
	}

	/// <summary>
	/// Rebuilds the candidate grid from the full owned equipment list. The list is sorted by the
	/// stored sort type and direction, filtered by the grade toggles and, while a target is in the
	/// slot, stripped of equipment worn by a hero and of the target itself. With every grade toggle
	/// off, the grid is empty and the no-item group is shown.
	/// </summary>
	public void SetData_List()
	{
		ResetPos();

		m_Equip_Grid.gameObject.SetActive(true);

		m_Equip_Grid.ClearItem(false);

		List<RecvEquipInfo> list = DataManager.Instance.m_RecvEquipData.GetRecvEquipInfo_Total();

		// Sort Type
		if (OptionManager.Sort_EquipLevelUP.Equals(0) == true) // AttakType
			list.Sort(new Sort.Sort_Equip(Sort.Type.AttackType, OptionManager.Sort_EquipLevelUP_UP, m_SelectHero));
		else if (OptionManager.Sort_EquipLevelUP.Equals(1) == true) // Enchent
			list.Sort(new Sort.Sort_Equip(Sort.Type.Enchant, OptionManager.Sort_EquipLevelUP_UP, m_SelectHero));
		else if (OptionManager.Sort_EquipLevelUP.Equals(2) == true) // Grade
			list.Sort(new Sort.Sort_Equip(Sort.Type.Class, OptionManager.Sort_EquipLevelUP_UP, m_SelectHero));

		int nCount = 0;

		for (int i = 0; i < list.Count; ++i)
		{
			// Each grade toggle can only switch check on, so an item passes when any active toggle
			// matches its grade.
			RecvEquipInfo pItem = list[i];

			bool check = false;

			if (m_Check_Normal.activeSelf == true)
			{
                if (pItem.GetData_Grade().Equals(1) == true)
                {
                    check = true;
                }
            }
			if (m_Check_Rare.activeSelf == true)
			{
                if (pItem.GetData_Grade().Equals(2) == true)
                {
                    check = true;
                }
            }
			if (m_Check_Hero.activeSelf == true)
			{
                if (pItem.GetData_Grade().Equals(3) == true)
                {
                    check = true;
                }
            }
			if (m_Check_Legend.activeSelf == true)
			{
                if (pItem.GetData_Grade().Equals(4) == true)
				{
                    check = true;
                }
            }
			// These exclusions apply only while the slot holds item info. Without a target, worn
			// equipment is listed as well.
			if (m_SlotItem_Equip != null && m_SlotItem_Equip.m_ItemInfo != null)
			{
				if (pItem.m_nEquipHeroCode.Equals(0) == false)
                {
                    check = false;
                }
                if (m_EquipInfo.m_nEquipID.Equals(pItem.m_nEquipID) == true)
                {
                    check = false;
                }
            }
			
			if (check == true)
            {
                // The cell gets i, the item's index in the sorted list, not its position among the
                // shown items. After filtering, the indices can therefore have gaps.
                UIListItem_EquipCellData item = new UIListItem_EquipCellData(i, pItem);
                m_Equip_Grid.AddItem(item, false);
				++nCount;
			}
			
		}

		m_Equip_Grid.UpdateAllCellData();

		// nCount counts only the cells that passed the filters, so the no-item group reflects what
		// is actually shown.
		if (nCount.Equals(0) == true)
			m_Group_NoItem.SetActive(true);
		else
			m_Group_NoItem.SetActive(false);
	}

	/// <summary>
	/// Makes info the target, remembering heroInfo for sorting when it is given. It returns false
	/// after a message box when the equipment is already at or above its cap; in that case
	/// RefreshInfo(null) empties the slot and rebuilds the grid. On success it clears the materials
	/// and refreshes the preview through SetText, but does not rebuild the grid.
	/// </summary>
	public bool SetEquip(RecvEquipInfo info, RecvHeroInfo heroInfo = null)
	{
		m_TopBar.SetData();

		if (heroInfo != null)
		{
			m_SelectHero = heroInfo;
		}

		int nMaxLevel = info.m_Max_Level;
		if (info.m_nLevel >= nMaxLevel)
		{
			UI.OpenMessageBox(10000, 20047, true, false, null);
			m_EquipInfo = null;

			RefreshInfo(null);
			return false;
		}

		m_EquipInfo = info;
		m_List_Material.Clear();

		m_Group_Empty.SetActive(false);
		m_Group_Use.SetActive(true);

		if (m_SlotItem_Equip == null)
		{
			SetSlotEquipItem();
		}

		m_SlotItem_Equip.SetData(info.GetData_Slot(), info.m_nEquipID, false);

		SetText(info);

		return true;
	}

	/// <summary>
	/// Same target selection as SetEquip, used for drag input. It neither refreshes the top bar nor
	/// changes m_SelectHero.
	/// </summary>
	public bool SetDragEquip(RecvEquipInfo info)
	{
		int nMaxLevel = info.m_Max_Level;
		if (info.m_nLevel >= nMaxLevel)
		{
			UI.OpenMessageBox(10000, 20047, true, false, null);
			m_EquipInfo = null;

			RefreshInfo(null);
			return false;
		}

		m_EquipInfo = info;
		m_List_Material.Clear();

		m_Group_Empty.SetActive(false);
		m_Group_Use.SetActive(true);

		if (m_SlotItem_Equip == null)
		{
			SetSlotEquipItem();
		}

		m_SlotItem_Equip.SetData(info.GetData_Slot(), info.m_nEquipID, false);

		SetText(info);

		return true;
	}

	/// <summary>
	/// Makes info the target, or clears the target for null, then resets materials, the preview and
	/// the grid. An equipment already at its cap is treated like null, so the slot ends up empty.
	/// </summary>
	public void RefreshInfo(RecvEquipInfo info)
	{
		m_TopBar.SetData();
		m_EquipInfo = info;

		if (m_SlotItem_Equip == null)
		{
			SetSlotEquipItem();
		}

		if (m_EquipInfo != null && m_EquipInfo.m_nLevel >= m_EquipInfo.m_Max_Level)
		{
			m_EquipInfo = null;
		}
		
		// Materials chosen for an earlier target never carry over to the new state.
		m_List_Material.Clear();

		if (m_EquipInfo == null)
		{
			m_Group_Empty.SetActive(true);
			m_Group_Use.SetActive(false);

			m_SlotItem_Equip.SetData(0, 0, false);
		}
		else
		{
			m_Group_Empty.SetActive(false);
			m_Group_Use.SetActive(true);

			// In this branch m_EquipInfo is non-null, so it still equals info.
			m_SlotItem_Equip.SetData(info.GetData_Slot(), info.m_nEquipID, false);
		}

		SetText(m_EquipInfo);
		SetData_List();
	}

	/// <summary>
	/// Recomputes the whole preview from the target and the current materials. With a null target
	/// only the material count, the gold cost and the disable button are updated. Stat rows are
	/// cleared first and then filled from the top, one row per stat the target has. Callers rely on
	/// it to refresh m_MaxLevel and the m_LevelUp_* fields.
	/// </summary>
	private void SetText(RecvEquipInfo info)
	{
		if (info != null)
		{
			long nTotalExp = 0;
			m_MaxLevel = false;

			int nIndex = 0;

			for (int i = 0; i < m_Label_NowTitle.Length; i++)
			{
				m_Label_NowTitle[i].text = string.Empty;
				m_Label_NowValue[i].text = string.Empty;
				m_Label_NextValue[i].text = string.Empty;
				m_Object_Arrow[i].SetActive(false);
			}

			// Total experience the materials would give, summed as long.
			for (int i = 0; i < m_List_Material.Count; i++)
			{
				nTotalExp += m_List_Material[i].GetData_MaterialExp();
			}

			// During the hot-time event the total is replaced by GetHotTime_EnchantEquipExp's
			// adjusted value.
			if (DataManager.Instance.m_HotTimeInfoData.CheckHotTime_EnchantEquipExp().Equals(1) == true)
				nTotalExp = DataManager.Instance.m_HotTimeInfoData.GetHotTime_EnchantEquipExp(nTotalExp);

			int nAddLevel = 0;

			// GetData_MaxExp(n) is used as the experience threshold to pass level n. Example:
			// level 3, exp 50, materials 200, thresholds 100 for level 3 and 300 for level 4. Then
			// 250 is at least 100, so nAddLevel becomes 1; 250 is below 300, so the loop stops
			// with one level gained.
			while (info.m_nExp + nTotalExp >= info.GetData_MaxExp(info.m_nLevel + nAddLevel) == true)
			{
				++nAddLevel;

				// This cap compares the gain with the absolute cap m_Max_Level; the check right
				// after the loop limits the gain to the distance from the current level.
				if (nAddLevel >= info.m_Max_Level)
				{
					m_MaxLevel = true;
					nAddLevel = info.m_Max_Level;
					break;
				}
			}

			// At the cap, the bar is full, the experience label shows the cap text, and the gain
			// is clamped. For example, level 8 with cap 10 gives nAddLevel 2.
			if (info.m_nLevel + nAddLevel >= info.m_Max_Level)
			{
				m_MaxLevel = true;
				nAddLevel = info.m_Max_Level - info.m_nLevel;

				// The material count shown here is replaced by the real count after the status
				// rows are filled.
				m_Label_ItemCount.text = string.Format(LocalizationManager.Instance.GetTextValue(352), 0, m_MaxCount);
				m_Label_ItemLevel.text = string.Format("{0} : {1}", LocalizationManager.Instance.GetTextValue(357), info.m_Max_Level);
				m_Label_ItemExp.text = LocalizationManager.Instance.GetTextValue(348);
				m_Sprite_ItemExp.fillAmount = 1f;

				m_Label_NowLevel.text = string.Format("{0} ( +{1} )", info.m_nLevel, nAddLevel);
				if (nAddLevel > 0)
				{
					m_Label_NextLevel.text = string.Format("{0}", info.m_nLevel + nAddLevel);
				}
				else
				{
					m_Label_NextLevel.text = string.Format("{0}", 0);
				}
			}
			else
			{
				// The bar fills between the previous and the next threshold. With the figures
				// above: (250 - 100) / (300 - 100) = 0.75, and the label shows 250 / 300.
				long nMaxExp = info.GetData_MaxExp(info.m_nLevel + nAddLevel - 1);
				long nNextExp = info.GetData_MaxExp(info.m_nLevel + nAddLevel);
				float ratio = (float)(info.m_nExp + nTotalExp - nMaxExp) / (float)(nNextExp - nMaxExp);

				m_Label_ItemCount.text = string.Format(LocalizationManager.Instance.GetTextValue(352), 0, m_MaxCount);
				m_Label_ItemLevel.text = string.Format("{0} : {1}", LocalizationManager.Instance.GetTextValue(357), info.m_nLevel + nAddLevel);

				// When the stored experience already exceeds the current level's threshold, the
				// label shows that threshold on both sides instead of the sum.
				if (info.m_nExp > info.GetData_MaxExp(info.m_nLevel))
				{
					m_Label_ItemExp.text = string.Format("{0} / {1}", info.GetData_MaxExp(info.m_nLevel), info.GetData_MaxExp(info.m_nLevel));
				}
				else
				{
					m_Label_ItemExp.text = string.Format("{0} / {1}", info.m_nExp + nTotalExp, nNextExp);
				}

				m_Sprite_ItemExp.fillAmount = ratio;
				
				m_Label_NowLevel.text = string.Format("{0} ( +{1} )", info.m_nLevel, nAddLevel);
				if (nAddLevel > 0)
				{
					m_Label_NextLevel.text = string.Format("{0}", info.m_nLevel + nAddLevel);
				}
				else
				{
					m_Label_NextLevel.text = string.Format("{0}", 0);
				}
			}

			// Each stat row shows the current value and, after the arrow, the value at level +
			// nAddLevel. The preview is the original base value plus
			// GameWorldUtil.GetEquipItemLevelStatus for that level. The next value keeps the white
			// tag when it equals the current one and takes the other color tag when it changes.
			m_LevelUp_Add = nAddLevel;

			// Status
			if (info.GetData_Attack() != 0)
			{
				m_LevelUp_AddStatus1 = info.GetData_OriginalAttack() + GameWorldUtil.GetEquipItemLevelStatus(info.GetData_OriginalAttack(), info.m_nLevel + nAddLevel);

				m_Label_NowTitle[nIndex].text = LocalizationManager.Instance.GetTextValue(11);
				m_Label_NowValue[nIndex].text = info.GetData_Attack().ToString();

				if (m_LevelUp_AddStatus1.Equals(info.GetData_Attack()) == true)
				{
					m_Label_NextValue[nIndex].text = string.Format("[FFFFFFFF]{0}", info.GetData_Attack());
				}
				else
				{
					m_Label_NextValue[nIndex].text = string.Format("[519D24FF]{0}", m_LevelUp_AddStatus1);
				}
				m_Object_Arrow[nIndex].SetActive(true);
				
				++nIndex;
			}

			// Percent stats are stored scaled by 1000: 12345 is shown as 12.3%. This row writes
			// the same field as flat attack, so when both exist the field keeps this row's value.
			if (info.GetData_AttackPercent() != 0)
			{
				m_LevelUp_AddStatus1 = info.GetData_OriginalAttackPercent() + GameWorldUtil.GetEquipItemLevelStatus(info.GetData_OriginalAttackPercent(), info.m_nLevel + nAddLevel);

				m_Label_NowTitle[nIndex].text = LocalizationManager.Instance.GetTextValue(11);
				m_Label_NowValue[nIndex].text = string.Format("{0:F1}%", info.GetData_AttackPercent() * 0.001f);

				if (m_LevelUp_AddStatus1.Equals(info.GetData_AttackPercent()) == true)
				{
					m_Label_NextValue[nIndex].text = string.Format("[FFFFFFFF]{0:F1}%", info.GetData_AttackPercent() * 0.001f);
				}
				else
				{
					m_Label_NextValue[nIndex].text = string.Format("[519D24FF]{0:F1}%", m_LevelUp_AddStatus1 * 0.001f);
				}
				m_Object_Arrow[nIndex].SetActive(true);

				++nIndex;
			}

			if (info.GetData_Defense() != 0)
			{
				m_LevelUp_AddStatus2 = info.GetData_OriginalDefense() + GameWorldUtil.GetEquipItemLevelStatus(info.GetData_OriginalDefense(), info.m_nLevel + nAddLevel);

				m_Label_NowTitle[nIndex].text = LocalizationManager.Instance.GetTextValue(12);
				m_Label_NowValue[nIndex].text = info.GetData_Defense().ToString();

				if (m_LevelUp_AddStatus2.Equals(info.GetData_Defense()) == true)
				{
					m_Label_NextValue[nIndex].text = string.Format("[FFFFFFFF]{0}", info.GetData_Defense());
				}
				else
				{
					m_Label_NextValue[nIndex].text = string.Format("[519D24FF]{0}", m_LevelUp_AddStatus2);
				}
				m_Object_Arrow[nIndex].SetActive(true);

				++nIndex;
			}
			
			if (info.GetData_HP() != 0)
			{
				m_LevelUp_AddStatus3 = info.GetData_OriginalHP() + GameWorldUtil.GetEquipItemLevelStatus(info.GetData_OriginalHP(), info.m_nLevel + nAddLevel);

				m_Label_NowTitle[nIndex].text = LocalizationManager.Instance.GetTextValue(30);
				m_Label_NowValue[nIndex].text = info.GetData_HP().ToString();

				if (m_LevelUp_AddStatus3.Equals(info.GetData_HP()) == true)
				{
					m_Label_NextValue[nIndex].text = string.Format("[FFFFFFFF]{0}", info.GetData_HP());
				}
				else
				{
					m_Label_NextValue[nIndex].text = string.Format("[519D24FF]{0}", m_LevelUp_AddStatus3);
				}
				m_Object_Arrow[nIndex].SetActive(true);

				++nIndex;
			}

			// Shares m_LevelUp_AddStatus3 with flat HP in the same way as the attack pair above.
			if (info.GetData_HPPercent() != 0)
			{
				m_LevelUp_AddStatus3 = info.GetData_OriginalHPPercent() + GameWorldUtil.GetEquipItemLevelStatus(info.GetData_OriginalHPPercent(), info.m_nLevel + nAddLevel);

				m_Label_NowTitle[nIndex].text = LocalizationManager.Instance.GetTextValue(30);
				m_Label_NowValue[nIndex].text = string.Format("{0:F1}%", info.GetData_HPPercent() * 0.001f);

				if (m_LevelUp_AddStatus3.Equals(info.GetData_HPPercent()) == true)
				{
					m_Label_NextValue[nIndex].text = string.Format("[FFFFFFFF]{0:F1}%", info.GetData_HPPercent() * 0.001f);
				}
				else
				{
					m_Label_NextValue[nIndex].text = string.Format("[519D24FF]{0:F1}%", m_LevelUp_AddStatus3 * 0.001f);
				}
				m_Object_Arrow[nIndex].SetActive(true);

				++nIndex;
			}

			// For this stat and the three that follow, the stored field holds only the level
			// bonus, not base plus bonus. The shown value is the scaled stat plus 0.05, rounded to
			// one decimal: 1234 gives 1.234 + 0.05 = 1.284, shown as 1.3. The comparison uses
			// these rounded values, so a bonus too small to move the rounded figure keeps the
			// white tag.
			if (info.GetData_MoveSpeed() != 0)
			{
				m_LevelUp_AddStatus4 = GameWorldUtil.GetEquipItemLevelStatus(info.GetData_OriginalMoveSpeed(), info.m_nLevel + nAddLevel);

				double nValue = System.Math.Round((double)(info.GetData_MoveSpeed() * 0.001f + 0.05f), 1);
				double nLevelUpValue = System.Math.Round((double)((info.GetData_OriginalMoveSpeed() + m_LevelUp_AddStatus4) * 0.001f + 0.05f), 1);

				m_Label_NowTitle[nIndex].text = LocalizationManager.Instance.GetTextValue(31);
				m_Label_NowValue[nIndex].text = string.Format("{0:F1}%", nValue);

				if (nValue.Equals(nLevelUpValue) == true)
				{
					m_Label_NextValue[nIndex].text = string.Format("[FFFFFFFF]{0:F1}%", nValue);
				}
				else
				{
					m_Label_NextValue[nIndex].text = string.Format("[519D24FF]{0:F1}%", nLevelUpValue);
				}
				m_Object_Arrow[nIndex].SetActive(true);

				++nIndex;
			}

			if (info.GetData_AttackSpeed() != 0)
			{
				m_LevelUp_AddStatus5 = GameWorldUtil.GetEquipItemLevelStatus(info.GetData_OriginalAttackSpeed(), info.m_nLevel + nAddLevel);

				// Attack speed is scaled by -0.001 so that a negative stored value is shown as a
				// positive percentage: -1234 gives 1.3.
				double nValue = System.Math.Round((double)(info.GetData_AttackSpeed() * -0.001f + 0.05f), 1);
				double nLevelUpValue = System.Math.Round((double)((info.GetData_OriginalAttackSpeed() + m_LevelUp_AddStatus5) * -0.001f + 0.05f), 1);

				m_Label_NowTitle[nIndex].text = LocalizationManager.Instance.GetTextValue(32);
				m_Label_NowValue[nIndex].text = string.Format("{0:F1}%", nValue);

				if (nValue.Equals(nLevelUpValue) == true)
				{
					m_Label_NextValue[nIndex].text = string.Format("[FFFFFFFF]{0:F1}%", nValue);
				}
				else
				{
					m_Label_NextValue[nIndex].text = string.Format("[519D24FF]{0:F1}%", nLevelUpValue);
				}
				m_Object_Arrow[nIndex].SetActive(true);

				++nIndex;
			}

			if (info.GetData_CriticalChance() != 0)
			{
				m_LevelUp_AddStatus6 = GameWorldUtil.GetEquipItemLevelStatus(info.GetData_OriginalCriticalChance(), info.m_nLevel + nAddLevel);

				double nValue = System.Math.Round((double)(info.GetData_CriticalChance() * 0.001f + 0.05f), 1);
				double nLevelUpValue = System.Math.Round((double)((info.GetData_OriginalCriticalChance() + m_LevelUp_AddStatus6) * 0.001f + 0.05f), 1);

				m_Label_NowTitle[nIndex].text = LocalizationManager.Instance.GetTextValue(33);
				m_Label_NowValue[nIndex].text = string.Format("{0:F1}%", nValue);

				if (nValue.Equals(nLevelUpValue) == true)
				{
					m_Label_NextValue[nIndex].text = string.Format("[FFFFFFFF]{0:F1}%", nValue);
				}
				else
				{
					m_Label_NextValue[nIndex].text = string.Format("[519D24FF]{0:F1}%", nLevelUpValue);
				}
				m_Object_Arrow[nIndex].SetActive(true);

				++nIndex;
			}

			if (info.GetData_CriticalMod(0) != 0)
			{
				m_LevelUp_AddStatus7 = GameWorldUtil.GetEquipItemLevelStatus(info.GetData_OriginalCriticalMod(), info.m_nLevel + nAddLevel);

				double nValue = System.Math.Round((double)(info.GetData_CriticalMod(0) * 0.001f + 0.05f), 1);
				double nLevelUpValue = System.Math.Round((double)((info.GetData_OriginalCriticalMod() + m_LevelUp_AddStatus7) * 0.001f + 0.05f), 1);

				m_Label_NowTitle[nIndex].text = LocalizationManager.Instance.GetTextValue(25);
				m_Label_NowValue[nIndex].text = string.Format("{0:F1}%", nValue);

				if (nValue.Equals(nLevelUpValue) == true)
				{
					m_Label_NextValue[nIndex].text = string.Format("[FFFFFFFF]{0:F1}%", nValue);
				}
				else
				{
					m_Label_NextValue[nIndex].text = string.Format("[519D24FF]{0:F1}%", nLevelUpValue);
				}
				m_Object_Arrow[nIndex].SetActive(true);

				++nIndex;
			}
		}
		// Material
		m_Label_ItemCount.text = string.Format(LocalizationManager.Instance.GetTextValue(352), m_List_Material.Count, m_MaxCount);

		// Price
		int nPrice = 0;

		// Cost is the gold rate times each material's experience, truncated to int per material
		// and then summed. The hot-time bonus does not change it.
		for (int i = 0; i < m_List_Material.Count; i++)
		{
			nPrice += (int)(CommonDefine.EquipCommonInfo.GetLevelUpExpToGold() * m_List_Material[i].GetData_MaterialExp());
		}
		m_Label_Coin.text = string.Format("{0}", nPrice);

		// The cost is tinted red when it exceeds the player's gold.
		if (nPrice > DataManager.Instance.m_RecvUserData.m_nGold)
		{
			m_Label_Coin.color = new Color32(255, 27, 27, 255);
		}
		else
		{
			m_Label_Coin.color = new Color32(255, 255, 255, 255);
		}
		
		if (m_List_Material.Count == 0)
			m_Disable_Button.SetActive(true);
		else
			m_Disable_Button.SetActive(false);
	}

	/// <summary>
	/// Tries to add item as a material and refresh the preview. It rejects, with a message box, in
	/// this order: a full list, the target itself, a target that already reaches its cap with the
	/// current materials, and an item already in the list. A target must be set before this is
	/// called, because m_EquipInfo is read without a null check.
	/// </summary>
	public bool SetitemMaterial(RecvEquipInfo item)
	{
		if (m_List_Material == null)
		{
			m_List_Material = new List<RecvEquipInfo>();
		}

		// The cap is checked by equality; entries are only ever added here after this check.
		if (m_List_Material.Count.Equals(m_MaxCount) == true)
		{
			UI.OpenMessageBox(10000, 20030, true, false, null);

			return false;
		}

		if (m_EquipInfo.m_nEquipID.Equals(item.m_nEquipID) == true)
		{
			UI.OpenMessageBox(10000, 20031, true, false, null);

			return false;
		}

		if (m_MaxLevel == true)
		{
			UI.OpenMessageBox(10000, 20048, true, false, null);

			return false;
		}

		bool check = false;

		for (int i = 0; i < m_List_Material.Count; i++)
		{
			if (m_List_Material[i].m_nEquipID.Equals(item.m_nEquipID) == true)
			{
				check = true;
				break;
			}
		}

		if (check == true)
		{
			UI.OpenMessageBox(10000, 20001, true, false, null);

			return false;
		}
		
		m_List_Material.Add(item);

		m_Label_ItemCount.text = string.Format(LocalizationManager.Instance.GetTextValue(352), m_List_Material.Count, m_MaxCount);
		// SetText rewrites the coin label and its color right after this.
		m_Label_Coin.text = "0";

		SetText(m_EquipInfo);
		
		return true;
	}

	/// <summary>
	/// Compares ids only; returns false when no target is set.
	/// </summary>
	public bool CheckSelectEquip(RecvEquipInfo item)
	{
		if (m_EquipInfo == null)
			return false;

		return m_EquipInfo.m_nEquipID.Equals(item.m_nEquipID);
	}

	/// <summary>
	/// True when an entry with the same m_nEquipID is in the material list.
	/// </summary>
	public bool CheckMaterial(RecvEquipInfo item)
	{
		if (m_List_Material.Count.Equals(0) == true)
			return false;

		bool check = false;

		for (int i = 0; i < m_List_Material.Count; ++i)
		{
			if (m_List_Material[i].m_nEquipID.Equals(item.m_nEquipID) == true)
			{
				check = true;
			}
		}

		return check;
	}

	/// <summary>
	/// Removes the first material whose id matches item, then refreshes the grid and the preview.
	/// It returns true whenever the list was non-empty, whether or not a match was found.
	/// </summary>
	public bool DeleteMaterial(RecvEquipInfo item)
	{
		if (m_List_Material.Count.Equals(0) == true)
			return false;

		for (int i = 0; i < m_List_Material.Count; ++i)
		{
			if (m_List_Material[i].m_nEquipID.Equals(item.m_nEquipID) == true)
			{
				m_List_Material.RemoveAt(i);
				break;
			}
		}

		m_Label_ItemCount.text = string.Format(LocalizationManager.Instance.GetTextValue(352), m_List_Material.Count, m_MaxCount);
		
		// The coin label and color set here are overwritten by the SetText call at the end of this
		// method.
		int nPrice = 0;

		for (int i = 0; i < m_List_Material.Count; i++)
		{
			nPrice = (int)(CommonDefine.EquipCommonInfo.GetLevelUpExpToGold() * m_List_Material[i].GetData_MaterialExp());
		}
		m_Label_Coin.text = string.Format("{0}", nPrice);

		if (nPrice > DataManager.Instance.m_RecvUserData.m_nGold)
		{
			m_Label_Coin.color = new Color32(255, 27, 27, 255);
		}
		else
		{
			m_Label_Coin.color = new Color32(255, 255, 255, 255);
		}

		SetData_List();

		SetText(m_EquipInfo);

		return true;
	}

	/// <summary>
	/// Empties the slot and the material list. The preview is not recomputed through SetText; only
	/// the count, the cost and the grid are refreshed here.
	/// </summary>
	public void DeleteItem()
	{
		m_EquipInfo = null;

		m_SlotItem_Equip.SetData(0, 0, false);

		m_Group_Empty.SetActive(true);
		m_Group_Use.SetActive(false);

		m_List_Material.Clear();
		
		m_Label_ItemCount.text = string.Format(LocalizationManager.Instance.GetTextValue(352), m_List_Material.Count, m_MaxCount);
		
		// The list was just cleared, so the loop does not run and the cost shown is 0.
		int nPrice = 0;

		for (int i = 0; i < m_List_Material.Count; i++)
		{
			nPrice = (int)(CommonDefine.EquipCommonInfo.GetLevelUpExpToGold() * m_List_Material[i].GetData_MaterialExp());
		}
		m_Label_Coin.text = string.Format("{0}", nPrice);

		if (nPrice > DataManager.Instance.m_RecvUserData.m_nGold)
		{
			m_Label_Coin.color = new Color32(255, 27, 27, 255);
		}
		else
		{
			m_Label_Coin.color = new Color32(255, 255, 255, 255);
		}

		SetData_List();
	}

	/// <summary>
	/// Returns the current target, or null when the slot is empty.
	/// </summary>
	public RecvEquipInfo GetInsertItem()
	{
		return m_EquipInfo;
	}

	public void OnButton_DeleteItem()
	{
		SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_Touch);
		DeleteItem();
	}

	/// <summary>
	/// Opens the item tooltip for the current target; does nothing when the slot is empty.
	/// </summary>
	public void OnButton_ItemInfo()
	{
		SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_Touch);
		
		if (m_EquipInfo != null)
		{
			UI.SetVisiblePanel<UIPanel_Tooltip_Item>(true, delegate (UIPanel_Tooltip_Item panel)
			{
				if (panel != null)
				{
					panel.SetData(m_EquipInfo, true);
				}
			});
		}
	}

	/// <summary>
	/// Validates and sends the upgrade request. It needs at least one material and enough gold and
	/// elixir, both computed per material the same way SetText computes the cost. On success it
	/// sends the target id, the material ids and both fee totals; this method does not change the
	/// panel state.
	/// </summary>
	public void OnButton_Upgrade()
	{
		SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_Touch);
		// 장비의 군수품 장비의 필요 조건이 만족되었는지 확인
		if (m_List_Material.Count.Equals(0) == true)
		{
			UI.OpenMessageBox(10000, 20032, true, false, null);
			return;
		}

		// 가격이 충분하지 않음.
		int nGold = 0;
		int nElixir = 0;
		for (int i = 0; i < m_List_Material.Count; i++)
		{
			nGold += (int)(CommonDefine.EquipCommonInfo.GetLevelUpExpToGold() * m_List_Material[i].GetData_MaterialExp());
			nElixir += (int)(CommonDefine.EquipCommonInfo.GetLevelUpExpToElixir() * m_List_Material[i].GetData_MaterialExp());
		}

		if (DataManager.Instance.m_RecvUserData.m_nGold < nGold)
		{
			UI.OpenToastNotice(20045);
			return;
		}

		if (DataManager.Instance.m_RecvUserData.m_nElixir < nElixir)
		{
			UI.OpenToastNotice(20069);
			return;
		}

		List<long> list = new List<long>();
		for (int i = 0; i < m_List_Material.Count; ++i)
		{
			list.Add(m_List_Material[i].m_nEquipID);
		}

		// The fee list pairs the gold total with code 101 and the elixir total with code 102.
		List<Fee> listFee = new List<Fee>();
		listFee.Add(Fee.Create(101, nGold));
		listFee.Add(Fee.Create(102, nElixir));

		WebPacketManager.Instance.Send_Packet_EquipUpgrade(m_EquipInfo.m_nEquipID, list, listFee);
	}

	/// <summary>
	/// Hides this panel and shows the hero management panel on its equipment view.
	/// </summary>
	public override void OnButtonClose()
	{
		SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_Cancel);

		SetVisible(false);

		UI.SetVisiblePanel<UIPanel_HeroManage>(true, delegate (UIPanel_HeroManage panel) 
		{
			if (panel != null)
			{
				panel.ViewHeroEquipInfo();
			}
		});
	}

	/// <summary>
	/// Index 0 returns the previewed level gain; indices 1 to 6 return the matching preview field
	/// from the last SetText call; any other index returns 0.
	/// </summary>
	public int GetAddStatus(int index)
	{
		if (index.Equals(0) == true)
			return m_LevelUp_Add;
		if (index.Equals(1) == true)
			return m_LevelUp_AddStatus1;
		if (index.Equals(2) == true)
			return m_LevelUp_AddStatus2;
		if (index.Equals(3) == true)
			return m_LevelUp_AddStatus3;
		if (index.Equals(4) == true)
			return m_LevelUp_AddStatus4;
		if (index.Equals(5) == true)
			return m_LevelUp_AddStatus5;
		if (index.Equals(6) == true)
			return m_LevelUp_AddStatus6;

		return 0;
	}

	/// <summary>
	/// Acts only while the Up button is visible: it stores true as the direction, swaps the two
	/// buttons and re-sorts the grid. OnButton_Sort_Down mirrors it with false.
	/// </summary>
	public void OnButton_Sort_UP()
	{
		SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_Touch);

		if (m_Group_Sort_UP.activeSelf == true)
		{
			OptionManager.Sort_EquipLevelUP_UP = true;

			m_Group_Sort_UP.SetActive(false);
			m_Group_Sort_Down.SetActive(true);

			SetData_List();
		}
	}

	public void OnButton_Sort_Down()
	{
		SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_Touch);

		if (m_Group_Sort_Down.activeSelf == true)
		{
			OptionManager.Sort_EquipLevelUP_UP = false;

			m_Group_Sort_UP.SetActive(true);
			m_Group_Sort_Down.SetActive(false);

			SetData_List();
		}
	}

	/// <summary>
	/// Opens or closes the sort-type dropdown.
	/// </summary>
	public void OnButton_Sort()
	{
		SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_Touch);

		if (m_Group_Sort.activeSelf == true)
		{
			m_Group_Sort.SetActive(false);
		}
		else
		{
			m_Group_Sort.SetActive(true);
		}
	}

	/// <summary>
	/// Selects sort type 0 and clears the other check marks. The grid is rebuilt only when the type
	/// actually changes; the label is set and the dropdown closed either way. OnButton_Sort_2 and
	/// OnButton_Sort_3 do the same for types 1 and 2.
	/// </summary>
	public void OnButton_Sort_1()
	{
		SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_Touch);

		for (int i = 0; i < m_Object_SortCheck.Length; i++)
		{
			if (i.Equals(0) == true)
			{
				if (OptionManager.Sort_EquipLevelUP.Equals(i) == false)
				{
					OptionManager.Sort_EquipLevelUP = i;

					m_Object_SortCheck[i].SetActive(true);

					SetData_List();
				}
			}
			else
				m_Object_SortCheck[i].SetActive(false);
		}

		m_Label_Sort.text = LocalizationManager.Instance.GetTextValue(110);

		m_Group_Sort.SetActive(false);
	}

	public void OnButton_Sort_2()
	{
		SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_Touch);

		for (int i = 0; i < m_Object_SortCheck.Length; i++)
		{
			if (i.Equals(1) == true)
			{
				if (OptionManager.Sort_EquipLevelUP.Equals(i) == false)
				{
					OptionManager.Sort_EquipLevelUP = i;

					m_Object_SortCheck[i].SetActive(true);

					SetData_List();
				}
			}
			else
				m_Object_SortCheck[i].SetActive(false);
		}
		
		m_Label_Sort.text = LocalizationManager.Instance.GetTextValue(112);

		m_Group_Sort.SetActive(false);
	}

	public void OnButton_Sort_3()
	{
		SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_Touch);

		for (int i = 0; i < m_Object_SortCheck.Length; i++)
		{
			if (i.Equals(2) == true)
			{
				if (OptionManager.Sort_EquipLevelUP.Equals(i) == false)
				{
					OptionManager.Sort_EquipLevelUP = i;

					m_Object_SortCheck[i].SetActive(true);

					SetData_List();
				}
			}
			else
				m_Object_SortCheck[i].SetActive(false);
		}

		m_Label_Sort.text = LocalizationManager.Instance.GetTextValue(116);

		m_Group_Sort.SetActive(false);
	}

	/// <summary>
	/// Closes the sort-type dropdown without changing the sort.
	/// </summary>
	public void Onbutton_Sort_Close()
	{
		SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_Touch);

		m_Group_Sort.SetActive(false);
	}

	/// <summary>
	/// Flips the Normal grade filter and rebuilds the grid. The check object's active state is the
	/// filter state itself, and no sound is played.
	/// </summary>
	public void OnButton_CheckNormal()
    {
		if (m_Check_Normal.activeSelf == true)
        {
			m_Check_Normal.SetActive(false);
        }
		else
        {
			m_Check_Normal.SetActive(true);
		}

		SetData_List();
	}

	/// <summary>
	/// Flips the Rare grade filter and rebuilds the grid.
	/// </summary>
	public void OnButton_ChckRare()
    {
		if (m_Check_Rare.activeSelf == true)
		{
			m_Check_Rare.SetActive(false);
		}
		else
		{
			m_Check_Rare.SetActive(true);
		}

		SetData_List();
	}

	/// <summary>
	/// Flips the Hero grade filter and rebuilds the grid.
	/// </summary>
	public void OnButton_CheckHero()
	{
		if (m_Check_Hero.activeSelf == true)
		{
			m_Check_Hero.SetActive(false);
		}
		else
		{
			m_Check_Hero.SetActive(true);
		}
		
		SetData_List();
	}

	/// <summary>
	/// Flips the Legend grade filter and rebuilds the grid.
	/// </summary>
	public void OnButton_CheckLegend()
	{
		if (m_Check_Legend.activeSelf == true)
		{
			m_Check_Legend.SetActive(false);
		}
		else
		{
			m_Check_Legend.SetActive(true);
		}

		SetData_List();
	}
}
