/*
 * Shows the unit management screen: a sortable grid of every unit listed in the unit UI table, a
 * detail area for one selected unit, and that unit's upgrade state. Enabling the panel clears the
 * selection and calls Invalidate; OnInvalidate then sets the invalidate flag and runs
 * RefreshSetting. RefreshSetting fills the detail area through SetUnitInfo before SetData_Unit
 * builds the grid, because building the grid reads the selected unit's code. The chosen sort key
 * and direction live in OptionManager, so sort buttons change those values and rebuild the list.
 * OnUpdate redraws the upgrade progress bar about once per second while an upgrade is running.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIPanel_UnitManage : UI_Panel
{
	public UIReuseGrid m_UnitGrid = null;
	public UIMainUI_Topbar m_TopBar = null;
	public UIPanel m_ScrollView = null;

	public GameObject m_Group_Sort = null;
	public GameObject m_Group_Sort_UP = null;
	public GameObject m_Group_Sort_Down = null;
	/// <summary>
	/// Check marks for the sort menu, indexed by sort key: 0 level, 1 attack type, 2 cost, 3 race,
	/// matching the comparers chosen in SetData_Unit.
	/// </summary>
	public GameObject[] m_Object_SortCheck = null;
	public UILabel m_Label_Sort = null;

	public GameObject m_Group_Unit = null;
	public UILabel m_Label_Name = null;
	public UILabel m_Label_AttackType = null;
	public UILabel m_Label_DefenceType = null;
	public UILabel m_Label_Power = null;
	public UILabel m_Label_Point = null;
	public UILabel m_Label_Attack = null;
	public UILabel m_Label_Defence = null;

	public GameObject m_Group_Upgrade = null;
	public GameObject m_Group_Upgrade_Ing = null;
	public GameObject m_Group_Upgrade_Finish = null;
	public GameObject m_Group_Upgrade_Lock = null;
	public GameObject m_Group_HotTime = null;
	public UILabel m_Label_NeedPVPRank = null;

	public UISprite m_UISprite_Upgrade_Ing = null;
	public UILabel m_Label_Upgrade_Ing = null;
	/// <summary>
	/// Upgrade slot widgets; slot i is filled from index i of the received upgrade list on every
	/// SetUnitInfo call.
	/// </summary>
	public UIUnitManage_UnitUpgrade[] m_Upgrade_UnitInfo = null;

	public UISlider m_Slider_Percent = null;
	public UILabel m_Label_Upgrade_Ing_Percent = null;
	public UILabel m_Label_Upgrade_Ing_Time = null;

	public UILabel m_Label_Type = null;
	public UILabel m_Label_Racial = null;
	public UISprite m_Sprite_Racial_Icon = null;
	public UISprite m_Sprite_Type_Icon = null;
	public TweenPosition m_Tween_Button_Tooltip = null;
	public UITooltip_UnitInfo m_Tooltip_UnitInfo = null;

	public UILabel m_Label_Get = null;

	/// <summary>
	/// Unit whose details are shown. SetUnitInfo sets it to a non-null value before SetData_Unit
	/// reads its m_nCode, and selection events change it.
	/// </summary>
	private RecvUnitInfo m_SelectUnit = null;
	/// <summary>
	/// Upgrade record for the selected unit, or null when none exists; OnUpdate reads it to draw
	/// progress.
	/// </summary>
	private RecvUpgradeUnitInfo m_UpgradeUnit = null;
	//------------------------------------------------------------------------
	// 초기화 한다.
	//------------------------------------------------------------------------
	protected override void OnAwake()
	{
		// Registers the panel with UI so that UI.GetPanel and UI.SetVisiblePanel calls from other
		// panels can find it.
		UI.AddPanel(this);
		EnableFade(0f, 0.15f);

		// The grid stays hidden until RefreshSetting has real data for it.
		m_UnitGrid.gameObject.SetActive(false);
	}
	//------------------------------------------------------------------------
	// 화면 갱신.
	private bool m_isInvalidateState = false;
	/// <summary>
	/// The flag is set before RefreshSetting, because RefreshSetting does nothing while the flag is
	/// false.
	/// </summary>
	protected override void OnInvalidate()
	{
		m_isInvalidateState = true;
		RefreshSetting();
		SetMoveIn_ToolTipButton();
	}
	//------------------------------------------------------------------------
	// 활성화 처리
	private void OnEnable()
	{
		// Clearing the selection makes SetUnitInfo fall back to the first received unit when the
		// panel opens again.
		m_SelectUnit = null;
		m_UnitGrid.gameObject.SetActive(false);
		// Lowered here and raised again by OnInvalidate, so RefreshSetting only runs through the
		// invalidation path.
		m_isInvalidateState = false;
		Invalidate();
	}
	//------------------------------------------------------------------------
	// 해상도 확인.
	//------------------------------------------------------------------------
	public void RefreshSetting()
	{
		if(m_isInvalidateState == false)
			return;

		// On an iPhone-type display the unit detail group moves to a fixed local position. Other
		// displays keep their scene layout.
		if(UnityUtil.GetDisplayType() == UnityUtil.DisplayType.IPHONE)
		{
			m_Group_Unit.transform.localPosition = new Vector3(33f, 130f, 0f);
		}

		if(m_TopBar != null)
		{
			m_TopBar.SetData();
		}

		// The hot time badge shows only when the unit research price check returns exactly 1.
		if(DataManager.Instance.m_HotTimeInfoData.CheckHotTime_UnitResearchPrice() == 1)
		{
			m_Group_HotTime.SetActive(true);
		}
		else
		{
			m_Group_HotTime.SetActive(false);
		}

		m_Group_Sort.SetActive(false);

		// Marks sort option 0 for a moment; Reset_Sort below sets the marks again from the saved
		// sort key.
		for(int i = 0; i < m_Object_SortCheck.Length; i++)
		{
			if(i.Equals(0))
			{
				m_Object_SortCheck[i].SetActive(true);
			}
			else
			{
				m_Object_SortCheck[i].SetActive(false);
			}
		}

		m_UnitGrid.gameObject.SetActive(true);
		// Must come before SetData_Unit, because SetData_Unit compares each cell against
		// m_SelectUnit.m_nCode, which would be null right after OnEnable.
		SetUnitInfo(m_SelectUnit);
		Reset_Sort();
		SetData_Unit();

		// If the PVP matching panel is visible, it is told to leave its main-screen mode while
		// this panel is on screen.
		UI.GetPanel<UIPanel_PVPBattleMatching>((panel) =>
		{
			if(panel != null && panel.IsVisible() == true)
			{
				panel.SetPanelChange_Main(false);
			}
		});
	}
	//------------------------------------------------------------------------
	// 버튼 관련.
	//------------------------------------------------------------------------
	public void SetMoveIn_ToolTipButton()
	{
		// Slides the tooltip button 160 units to the right, from x -80 to x 80 at y 70, in half a
		// second. ResetToBeginning makes each call restart from the 'from' point even if a tween
		// is still running.
		m_Tween_Button_Tooltip.enabled = true;
        m_Tween_Button_Tooltip.delay = 0f;

        m_Tween_Button_Tooltip.from = new Vector3(-80f, 70f, 0f);
        m_Tween_Button_Tooltip.to = new Vector3(80f, 70f, 0f);

        m_Tween_Button_Tooltip.duration = 0.5f;
		m_Tween_Button_Tooltip.ResetToBeginning();
        m_Tween_Button_Tooltip.Play(true);
	}

	public void SetMoveOut_ToolTipButton()
	{
		// The reverse of SetMoveIn_ToolTipButton: slides from x 80 back to x -80 with the same
		// height and duration.
		m_Tween_Button_Tooltip.enabled = true;
        m_Tween_Button_Tooltip.delay = 0f;

        m_Tween_Button_Tooltip.from = new Vector3(80f, 70f, 0f);
        m_Tween_Button_Tooltip.to = new Vector3(-80f, 70f, 0f);

        m_Tween_Button_Tooltip.duration = 0.5f;
		m_Tween_Button_Tooltip.ResetToBeginning();
        m_Tween_Button_Tooltip.Play(true);
	}
	//------------------------------------------------------------------------
	// 정렬 초기화
	private void Reset_Sort()
	{
		// Only the check for the saved sort key is turned on, and only that index rebuilds the
		// list. A key outside the array leaves every check off.
		for(int i = 0; i < m_Object_SortCheck.Length; i++)
		{
			if(i.Equals(OptionManager.Sort_UnitManage_Unit))
			{
				m_Object_SortCheck[i].SetActive(true);
				SetData_Unit();
			}
			else
			{
				m_Object_SortCheck[i].SetActive(false);
			}
		}

		// The label text follows the same key-to-sort mapping as SetData_Unit; a key other than 0
		// to 3 leaves the label as it was.
		if(OptionManager.Sort_UnitManage_Unit.Equals(0))
		{
			m_Label_Sort.text = LocalizationManager.Instance.GetTextValue(113);
		}
		else if(OptionManager.Sort_UnitManage_Unit.Equals(1))
		{
			m_Label_Sort.text = LocalizationManager.Instance.GetTextValue(110);
		}
		else if(OptionManager.Sort_UnitManage_Unit.Equals(2))
		{
			m_Label_Sort.text = LocalizationManager.Instance.GetTextValue(114);
		}
		else if(OptionManager.Sort_UnitManage_Unit.Equals(3))
		{
			m_Label_Sort.text = LocalizationManager.Instance.GetTextValue(117);
		}

		m_Group_Sort.SetActive(false);
	}
	//------------------------------------------------------------------------
	// 스크롤 뷰 위치 초기화
	//------------------------------------------------------------------------
	public void ResetPos()
	{
		if(m_ScrollView == null)
			return;

		// Setting the spring strength to 0 stops any spring motion still moving the panel, so it
		// cannot drag the view away from the reset position set below.
		SpringPanel springpanel = m_ScrollView.GetComponent<SpringPanel>();
		if(springpanel != null)
		{
			springpanel.strength = 0f;
		}

		// Position and clip offset are both zeroed, so the visible window returns to the start of
		// the list and matches the content.
		m_ScrollView.transform.localPosition = new Vector3(0f, 0f, 0f);
		m_ScrollView.clipOffset = new Vector2(0f, 0f);
	}
	//------------------------------------------------------------------------
	// 리스트 아이템 셋팅
	//------------------------------------------------------------------------
	private void SetData_Unit(bool refreshList = true)
	{
		if(refreshList == true)
		{
			ResetPos();
		}

		DataManager.Instance.m_RecvUnitData.CheckIsUse();

		// Only one direction indicator is shown at a time; the sort buttons check which one is
		// active to decide which way to flip.
		if(OptionManager.Sort_UnitManage_Unit_UP == true)
		{
			m_Group_Sort_UP.SetActive(true);
			m_Group_Sort_Down.SetActive(false);
		}
		else
		{
			m_Group_Sort_UP.SetActive(false);
			m_Group_Sort_Down.SetActive(true);
		}

		List<RecvUnitInfo> li = new List<RecvUnitInfo>();
		// Table rows are looked up by index from 0 to Count-1, and any index where GetData returns
		// false is skipped. Every row becomes one cell, whether or not the player owns the unit.
		for(int i=0; i < TableManager.Get().m_UnitUiInfoTable.dataMap.Count; ++i)
		{
			uiUnitInfo unitInfo;
			if(TableManager.Get().m_UnitUiInfoTable.GetData(i, out unitInfo) == true)
			{
				// Owned units use the received record, marked as had. Unowned units get a new
				// record built from the base code with false, so they still appear in the grid.
				RecvUnitInfo data = DataManager.Instance.m_RecvUnitData.GetRecvUnitInfo_BaseCode(unitInfo.baseUnitCode);
				if(data != null)
				{
					data.SetIsHave(true);
					li.Add(data);
				}
				else
				{
					data = new RecvUnitInfo(unitInfo.baseUnitCode, false);
					li.Add(data);
				}
			}
		}

		// Key 0 sorts by level, 1 by attack type, 2 by cost and 3 by race, each in the direction
		// from Sort_UnitManage_Unit_UP. Any other key leaves the table order.
		if(OptionManager.Sort_UnitManage_Unit.Equals(0))
		{
			li.Sort(new Sort.Sort_Unit(Sort.Type.Level, OptionManager.Sort_UnitManage_Unit_UP));
		}
		else if(OptionManager.Sort_UnitManage_Unit.Equals(1))
		{
			li.Sort(new Sort.Sort_Unit(Sort.Type.AttackType, OptionManager.Sort_UnitManage_Unit_UP));
		}
		else if(OptionManager.Sort_UnitManage_Unit.Equals(2))
		{
			li.Sort(new Sort.Sort_Unit(Sort.Type.Cost, OptionManager.Sort_UnitManage_Unit_UP));
		}
		else if(OptionManager.Sort_UnitManage_Unit.Equals(3))
		{
			li.Sort(new Sort.Sort_Unit(Sort.Type.Race, OptionManager.Sort_UnitManage_Unit_UP));
		}

		// The grid is emptied before refilling, so repeated calls never duplicate cells.
		m_UnitGrid.ClearItem();
		for(int i = 0; i < li.Count; i++)
		{
			RecvUnitInfo info = li[i];
			// The highlight is matched by unit code, not by reference, so a rebuilt or refetched
			// record still shows as selected.
			bool isSelect = info.m_nCode.Equals(m_SelectUnit.m_nCode);

			// Each cell gets its position in the sorted list, the record, its selected flag and
			// the current sort key.
			UIListItem_UnitCellData revenueParam = new UIListItem_UnitCellData(i, info, isSelect, OptionManager.Sort_UnitManage_Unit);
			m_UnitGrid.AddItem(revenueParam);
		}
		m_UnitGrid.UpdateAllCellData();
	}
	//------------------------------------------------------------------------
	// 유닛 정보 셋팅
	//------------------------------------------------------------------------
	public void SetSelectUnit(RecvUnitInfo unitInfo)
	{
		m_SelectUnit = unitInfo;
	}

	public void SetChangeSelectUnit(RecvUnitInfo unitInfo, bool move)
	{
		// Picking the unit that is already selected does nothing, so the list is not rebuilt on
		// repeat taps.
		if(m_SelectUnit.m_nCode.Equals(unitInfo.m_nCode))
		{
			return;
		}

		m_SelectUnit = unitInfo;
		SetUnitInfo(m_SelectUnit);
		SetData_Unit(false);
	}

	/// <summary>
	/// Unlike the two-argument overload, this one always redraws, even when the same unit is chosen
	/// again.
	/// </summary>
	public void SetChangeSelectUnit(RecvUnitInfo unitInfo)
	{
		m_SelectUnit = unitInfo;
		SetUnitInfo(m_SelectUnit);
		SetData_Unit(false);

		// Runs after SetUnitInfo, so the upgrade group states describe the newly selected unit. A
		// unit with an upgrade in progress opens the upgrade panel aimed at it.
		if(m_Group_Upgrade_Ing.activeSelf == true)
		{
			UI.SetVisiblePanel<UIPanel_UnitUpgrade>(true, (uiPanel) =>
			{
				if(uiPanel != null)
				{
					uiPanel.SetTargetUnit(m_SelectUnit);
				}
			});
		}

		// While PVP matching is visible, no completion request is sent.
		if(UI.IsVisiblePanel<UIPanel_PVPBattleMatching>() == true)
		{
			return;
		}

		// A unit whose upgrade timer has run out is completed at once by sending the completion
		// packet for its code.
		if(m_Group_Upgrade_Finish.activeSelf == true && m_SelectUnit != null)
		{
			WebPacketManager.Instance.Send_Packet_Unit_CompleteUpgrade(m_SelectUnit.m_nCode);
		}
	}

	public void SetUnitInfo(RecvUnitInfo unitInfo)
	{
		// All four upgrade groups are hidden first, so only the branch chosen below shows its
		// group.
		m_Group_Upgrade.SetActive(false);
		m_Group_Upgrade_Ing.SetActive(false);
		m_Group_Upgrade_Finish.SetActive(false);
		m_Group_Upgrade_Lock.SetActive(false);

		// A null argument selects entry 0 of the received unit list. Otherwise the received record
		// with the same code replaces the argument, and the argument itself is kept only when no
		// such record exists, as for an unowned placeholder.
		if(unitInfo == null)
		{
			m_SelectUnit = DataManager.Instance.m_RecvUnitData.GetListRecvUnitInfo(0);
		}
		else
		{
			m_SelectUnit = DataManager.Instance.m_RecvUnitData.GetRecvUnitInfo(unitInfo.m_nCode);
			if(m_SelectUnit == null)
			{
				m_SelectUnit = unitInfo;
			}
		}

		UI_CharacterManager.Instance.OpenInventoryHero(m_SelectUnit.GetData_ModelCodeName());

		if(m_SelectUnit != null)
		{
			int nCurrPVPRank = DataManager.Instance.m_RecvUserData.m_nGrade;

			if(m_Tooltip_UnitInfo != null)
			{
				m_Tooltip_UnitInfo.SetData(m_SelectUnit);
			}

			if(m_Label_Type != null)
			{
				m_Label_Type.text = CommonDefine.UI.Hero.GetJobClass_Name(m_SelectUnit.GetData_Type());
			}
			if(m_Label_Racial != null)
			{
				m_Label_Racial.text = CommonDefine.UI.Hero.GetRacial_Name(m_SelectUnit.GetData_Race());
			}

			if(m_Sprite_Type_Icon != null)
			{
				m_Sprite_Type_Icon.spriteName = CommonDefine.UI.Hero.GetJobClass_Icon(m_SelectUnit.GetData_Type());
			}
			if(m_Sprite_Racial_Icon != null)
			{
				m_Sprite_Racial_Icon.spriteName = CommonDefine.UI.Hero.GetRacial_Icon(m_SelectUnit.GetData_Race());
			}

			if(m_Label_Name != null)
			{
				// The level is wrapped in an NGUI color tag; the closing [-] returns the name to
				// the label's normal color.
				m_Label_Name.text = string.Format("[f2d537]Lv.{0}[-] {1}", m_SelectUnit.GetData_Level(), m_SelectUnit.GetData_Name());
			}

			if(m_Label_AttackType != null)
			{
				m_Label_AttackType.text = CommonDefine.UI.Hero.GetAttackType_Name(m_SelectUnit.GetData_AtkType());
			}
			if(m_Label_DefenceType != null)
			{
				m_Label_DefenceType.text = CommonDefine.UI.Hero.GetDefecneType_Name(m_SelectUnit.GetData_DefType());
			}
			if(m_Label_Power != null)
			{
				m_Label_Power.text = string.Format("{0}", m_SelectUnit.GetData_Cost());
			}
			if(m_Label_Point != null)
			{
				m_Label_Point.text = string.Format("X{0}", m_SelectUnit.GetData_MaxCount());
			}
			if(m_Label_Attack != null)
			{
				// The bonus part is always written as +0.
				m_Label_Attack.text = string.Format("{0} [519d24]+{1}", m_SelectUnit.GetData_Atk(), 0);
			}
			if(m_Label_Defence != null)
			{
				m_Label_Defence.text = string.Format("{0} [519d24]+{1}", m_SelectUnit.GetData_HP(), 0);
			}

			for(int i = 0; i < m_Upgrade_UnitInfo.Length; i++)
			{
				RecvUpgradeUnitInfo upgradeUnitInfo = DataManager.Instance.m_RecvUnitData.GetListRecvUpgradeUnitInfo(i);
				m_Upgrade_UnitInfo[i].SetData(upgradeUnitInfo);
			}

			// A found record means an upgrade has started: a time above 0 shows the in-progress
			// group, and a time of 0 or less shows the finish group.
			m_UpgradeUnit = DataManager.Instance.m_RecvUnitData.GetRecvUpgradeUnitInfo(m_SelectUnit.m_nCode);

			if(m_UpgradeUnit != null)
			{
				// 진행중
				if(m_UpgradeUnit.m_nTime > 0d)
				{
					if(m_Group_Upgrade != null)
					{
						m_Group_Upgrade.SetActive(false);
					}
					if(m_Group_Upgrade_Ing  != null)
					{
						m_Group_Upgrade_Ing.SetActive(true);
					}
					if(m_Group_Upgrade_Finish != null)
					{
						m_Group_Upgrade_Finish.SetActive(false);
					}
				}

				// 완료
				else
				{
					if(m_Group_Upgrade != null)
					{
						m_Group_Upgrade.SetActive(false);
					}
					if(m_Group_Upgrade_Ing != null)
					{
						m_Group_Upgrade_Ing.SetActive(false);
					}
					if(m_Group_Upgrade_Finish != null)
					{
						m_Group_Upgrade_Finish.SetActive(true);
					}
					if(m_Group_Upgrade_Lock != null)
					{
						m_Group_Upgrade_Lock.SetActive(false);
					}
				}
			}
			// 업글 중이 아닐 때
			else
			{
				// 최대 레벨
				if(m_SelectUnit.GetData_Level() >= CommonDefine.CommonInfo.GetUpgradeUnitMaxLevel())
				{
					if(m_Group_Upgrade_Lock != null)
					{
						m_Group_Upgrade_Lock.SetActive(true);
					}
					if(m_Label_NeedPVPRank != null)
					{
						m_Label_NeedPVPRank.text = LocalizationManager.Instance.GetTextValue(1005);
					}
				}
				// 조건 충족 안됨
				else if(nCurrPVPRank < m_SelectUnit.GetData_UpgradePVPRank())
				{
					if(m_Group_Upgrade != null)
					{
						m_Group_Upgrade.SetActive(false);
					}
					if(m_Group_Upgrade_Ing != null)
					{
						m_Group_Upgrade_Ing.SetActive(false);
					}
					if(m_Group_Upgrade_Finish != null)
					{
						m_Group_Upgrade_Finish.SetActive(false);
					}
					if(m_Group_Upgrade_Lock != null)
					{
						m_Group_Upgrade_Lock.SetActive(true);
					}


					if(m_Label_NeedPVPRank != null)
					{
						// The lock label is filled from the rank grade for the unit's required
						// rank plus one.
						m_Label_NeedPVPRank.text = CommonDefine.UI.GetPVPRankingGrade(m_SelectUnit.GetData_UpgradePVPRank() + 1);
					}
				}
				// 조건 충족
				else
				{
					if(m_Group_Upgrade != null)
					{
						m_Group_Upgrade.SetActive(true);
					}
					if(m_Group_Upgrade_Ing != null)
					{
						m_Group_Upgrade_Ing.SetActive(false);
					}
					if(m_Group_Upgrade_Finish != null)
					{
						m_Group_Upgrade_Finish.SetActive(false);
					}
					if(m_Group_Upgrade_Lock != null)
					{
						m_Group_Upgrade_Lock.SetActive(false);
					}
				}
				
			}

			// An unowned unit always ends locked, whatever branch ran above: the rank text is
			// cleared, the upgrade group is hidden and the label shows how to obtain the unit.
			if(m_SelectUnit.m_Is_Have == true)
			{
				m_Label_Get.gameObject.SetActive(false);
			}
			else
			{
				m_Label_NeedPVPRank.text = string.Empty;

				m_Group_Upgrade.SetActive(false);
				m_Group_Upgrade_Lock.SetActive(true);
				m_Label_Get.gameObject.SetActive(true);
				m_Label_Get.text = m_SelectUnit.GetData_Get();
			}
		}
	}
	//------------------------------------------------------------------------
	// 버튼 처리.
	//------------------------------------------------------------------------
	public override void OnButtonClose()
	{
		SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_Cancel);

		// The 3D hero model opened by SetUnitInfo is closed and new-unit marks are cleared before
		// the panel leaves.
		UI_CharacterManager.Instance.CloseInventoryHero();
		DataManager.Instance.m_RecvUnitData.ClearNewMark();

		// This panel hides itself only after the main UI panel is reported as shown, inside the
		// callback.
		UI.SetVisiblePanel<UIPanel_MainUI>(true, (panel) =>
		{
			if(panel != null)
			{
				this.SetVisible(false);
			}
		});
	}

	public void OnButton_Sort_UP()
	{
		SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_Touch);

		// The up indicator is active while sorting is set to up, so pressing it switches the
		// direction to down and rebuilds the list with the scroll reset. If the indicator is
		// hidden, the press is ignored.
		if(m_Group_Sort_UP.activeSelf == true)
		{
			OptionManager.Sort_UnitManage_Unit_UP = false;
			SetData_Unit();
		}
	}

	public void OnButton_Sort_Down()
	{
		SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_Touch);

		// The mirror of OnButton_Sort_Up: pressing the visible down indicator switches the
		// direction to up.
		if(m_Group_Sort_Down.activeSelf == true)
		{
			OptionManager.Sort_UnitManage_Unit_UP = true;
			SetData_Unit();
		}
	}

	public void OnButton_Sort()
	{
		SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_Touch);

		// Opens or closes the sort menu.
		if(m_Group_Sort.activeSelf == true)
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

		// Chooses sort key 0. The list is rebuilt only when the key changes. Choosing the current
		// key again clears the other checks, leaves its own check as it was, and still resets the
		// label and closes the menu.
		for(int i = 0; i < m_Object_SortCheck.Length; i++)
		{
			if(i.Equals(0))
			{
				if(OptionManager.Sort_UnitManage_Unit.Equals(i) == false)
				{
					OptionManager.Sort_UnitManage_Unit = i;
					m_Object_SortCheck[i].SetActive(true);

					SetData_Unit();
				}
			}
			else
			{
				m_Object_SortCheck[i].SetActive(false);
			}
		}

		m_Label_Sort.text = LocalizationManager.Instance.GetTextValue(113);
		m_Group_Sort.SetActive(false);
	}

	public void OnButton_Sort_2()
	{
		SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_Touch);

		// Same as OnButton_Sort_1, for sort key 1.
		for(int i = 0; i < m_Object_SortCheck.Length; i++)
		{
			if(i.Equals(1))
			{
				if(OptionManager.Sort_UnitManage_Unit.Equals(i) == false)
				{
					OptionManager.Sort_UnitManage_Unit = i;
					m_Object_SortCheck[i].SetActive(true);
					SetData_Unit();
				}
			}
			else
			{
				m_Object_SortCheck[i].SetActive(false);
			}
		}

		m_Label_Sort.text = LocalizationManager.Instance.GetTextValue(110);
		m_Group_Sort.SetActive(false);
	}

	public void OnButton_Sort_3()
	{
		SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_Touch);

		// Same as OnButton_Sort_1, for sort key 2.
		for(int i = 0; i < m_Object_SortCheck.Length; i++)
		{
			if(i.Equals(2))
			{
				if(OptionManager.Sort_UnitManage_Unit.Equals(i) == false)
				{
					OptionManager.Sort_UnitManage_Unit = i;
					m_Object_SortCheck[i].SetActive(true);
					SetData_Unit();
				}
			}
			else
			{
				m_Object_SortCheck[i].SetActive(false);
			}
		}

		m_Label_Sort.text = LocalizationManager.Instance.GetTextValue(114);
		m_Group_Sort.SetActive(false);
	}

	public void OnButton_Sort_4()
	{
		SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_Touch);

		// Same as OnButton_Sort_1, for sort key 3.
		for(int i = 0; i < m_Object_SortCheck.Length; i++)
		{
			if(i.Equals(3))
			{
				if(OptionManager.Sort_UnitManage_Unit.Equals(i) == false)
				{
					OptionManager.Sort_UnitManage_Unit = i;
					m_Object_SortCheck[i].SetActive(true);
					SetData_Unit();
				}
			}
			else
			{
				m_Object_SortCheck[i].SetActive(false);
			}
		}

		m_Label_Sort.text = LocalizationManager.Instance.GetTextValue(117);
		m_Group_Sort.SetActive(false);
	}

	public void Onbutton_Sort_Close()
	{
		SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_Touch);

		// Closes the sort menu without changing the sort key or the list.
		m_Group_Sort.SetActive(false);
	}

	public void OnButton_UnitDetail()
	{
		SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_Touch);

		if(m_SelectUnit != null)
		{
			// The tooltip panel gets the selected unit and true; nothing opens when no unit is
			// selected.
			UI.SetVisiblePanel<UIPanel_Tooltip_Unit>(true, (uiPanel) =>
			{
				if(uiPanel != null)
				{
					uiPanel.SetData(m_SelectUnit, true);
				}
			});
		}
	}

	public void OnButton_Upgrade()
	{
		SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_Touch);

		if(m_SelectUnit != null)
		{
			// Opens the upgrade panel aimed at the selected unit, only when one is selected.
			UI.SetVisiblePanel<UIPanel_UnitUpgrade>(true, (uiPanel) =>
			{
				if(uiPanel != null)
				{
					uiPanel.SetTargetUnit(m_SelectUnit);
				}
			});
		}
	}

	public void OnButton_JustComplete()
	{
		SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_Touch);

		// Opens the same upgrade panel as OnButton_Upgrade, without the null check on the selected
		// unit.
		UI.SetVisiblePanel<UIPanel_UnitUpgrade>(true, (uiPanel) =>
		{
			if(uiPanel != null)
			{
				uiPanel.SetTargetUnit(m_SelectUnit);
			}
		});
	}

	public void OnButton_UpgradeComplete()
	{
		SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_Touch);

		// During PVP matching, completion is refused with a message box and no packet is sent.
		if(UI.IsVisiblePanel<UIPanel_PVPBattleMatching>() == true)
		{
			UI.OpenMessageBox(10000, 20098);
			return;
		}

		if(m_SelectUnit != null)
		{
			WebPacketManager.Instance.Send_Packet_Unit_CompleteUpgrade(m_SelectUnit.m_nCode);
		}
	}

	public void OnButton_ChangeJab()
	{
		// Plays the touch sound and nothing else.
		SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_Touch);
	}
	//------------------------------------------------------------------------
	private float currTime = 0f;
	/// <summary>
	/// Works only while the in-progress group is active. The timer adds deltaTime and redraws once
	/// it reaches a second, then resets to 0, so leftover fractions are dropped.
	/// </summary>
	protected override void OnUpdate()
	{
		// 업글 중.
		if(m_Group_Upgrade_Ing.activeSelf == true)
		{
			if(m_UpgradeUnit != null)
			{
				// m_nTime is only read here, so the view switches to the finish group once the
				// record's time is 0 or below.
				if(m_UpgradeUnit.m_nTime > 0d)
				{
					currTime += Time.deltaTime;

					if(currTime >= 1f)
					{
						currTime = 0f;

						if(m_Group_Upgrade != null)
						{
							m_Group_Upgrade.SetActive(false);
						}
						if(m_Group_Upgrade_Ing  != null)
						{
							m_Group_Upgrade_Ing.SetActive(true);
						}
						if(m_Group_Upgrade_Finish != null)
						{
							m_Group_Upgrade_Finish.SetActive(false);
						}

						// The bar shows 1 minus GetPercent. For example, GetPercent of 0.25 gives
						// a fill of 0.75 and the label "75.0%" with one decimal.
						double percent = 1d - m_UpgradeUnit.GetPercent();

						if(m_UISprite_Upgrade_Ing != null)
						{
							m_UISprite_Upgrade_Ing.fillAmount = (float)(percent);
						}

						double per = (percent * 100);
						if(m_Label_Upgrade_Ing != null)
						{
							m_Label_Upgrade_Ing.text = string.Format("{0}%", per.ToString("F1"));
						}
					}
				}
				else
				{
					if(m_Group_Upgrade != null)
					{
						m_Group_Upgrade.SetActive(false);
					}
					if(m_Group_Upgrade_Ing != null)
					{
						m_Group_Upgrade_Ing.SetActive(false);
					}
					if(m_Group_Upgrade_Finish != null)
					{
						m_Group_Upgrade_Finish.SetActive(true);
					}
				}
			}
			else
			{
				// With no upgrade record for the selected unit, the in-progress view falls back to
				// the upgrade group. Hiding the in-progress group also stops these per-frame
				// checks.
				if(m_Group_Upgrade != null)
				{
					m_Group_Upgrade.SetActive(true);
				}
				if(m_Group_Upgrade_Ing != null)
				{
					m_Group_Upgrade_Ing.SetActive(false);
				}
				if(m_Group_Upgrade_Finish != null)
				{
					m_Group_Upgrade_Finish.SetActive(false);
				}
			}
		}
	}
}
