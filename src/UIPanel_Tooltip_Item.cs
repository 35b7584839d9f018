/*
 * Fills a tooltip panel for a piece of equipment or a plain item and handles its buttons. The
 * equipment SetData stores the RecvEquipInfo, lays out the panel and lists the nonzero stats. It
 * then picks which equip, unequip and enchant buttons show, using the hero from UIPanel_HeroManage
 * when that panel is visible, and draws the experience gauge. The button handlers read the stored
 * equipment, so SetData must run before any of them. RefreshData replays SetData with that
 * equipment, both flags false and slotItem back to false. Upgrade, equip and unequip are refused
 * with message 20098 while UIPanel_PVPBattleMatching is visible.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIPanel_Tooltip_Item : UI_Panel
{
	public UILabel m_Label_Name;
	public UILabel m_Label_Level;
	public UILabel m_Label_Rare;
	public UILabel m_Label_ItemType;
	public UILabel m_Label_Hero_Reversion;
	public UISprite m_Sprite_ItemType;
	public UILabel[] m_Label_Status;
	public UILabel m_Label_Info;

	public UISprite m_Sprite_Level;
	public UILabel  m_Label_Exp;

	public UITooltip_EquipIcon m_EquipIcon;

	public GameObject m_Group_Max;
	public GameObject m_Group_Label;

	public GameObject m_Button_Enchant;
	public GameObject m_Button_Enchant_Max;
	public GameObject m_Button_Equip;
	public GameObject m_Button_Unequip;
	public GameObject m_Button_Equip_Disable;

	public GameObject m_Group_HotTime;

	public UISprite		m_Sprite_BG;
	public GameObject	m_Group_Button;

	public Transform	m_Trans_Center;

	public Transform	m_Transform_Button_Equip;

	/// <summary>
	/// Equipment from the last equipment SetData call; RefreshData and every button handler read
	/// it, so they act on what the tooltip shows.
	/// </summary>
	RecvEquipInfo		m_Equip_Info		= null;

	/// <summary>
	/// Copied from SetData's slotItem; OnButton_Unequip closes the tooltip after sending the
	/// unequip packet only when this is true.
	/// </summary>
	bool				m_SlotItem			= false;

	/// <summary>
	/// Registers the panel with UI and turns on its fade with the two given values.
	/// </summary>
	protected override void OnAwake()
	{
		UI.AddPanel(this);
		EnableFade(0.2f, 0.15f);
	}

	/// <summary>
	/// Passes infoOnly and unequip as false and leaves slotItem at its default false, so the button
	/// group comes back and m_SlotItem is cleared.
	/// </summary>
	public void RefreshData()
	{
		SetData(this.m_Equip_Info, false, false);
	}

	/// <summary>
	/// infoOnly hides the button group, unequip shows Unequip in place of Equip, and slotItem is
	/// kept in m_SlotItem for OnButton_Unequip.
	/// </summary>
	public void SetData(RecvEquipInfo info, bool infoOnly = false, bool unequip = false, bool slotItem = false)
	{
		m_SlotItem = slotItem;

		m_Equip_Info = info;
		
		m_Group_Label.SetActive(true);
		m_Label_Exp.gameObject.SetActive(true);
		
		// Info-only layout uses a shorter background (472 instead of 520) with the buttons hidden
		// and the centre moved down 50 into the freed space.
		if (infoOnly == true)
		{
			m_Sprite_BG.height = 472;
			
			m_Group_Button.SetActive(false);
			
			m_Trans_Center.localPosition = new Vector3(0, -50.0f, 0);
		}
		else
		{
			m_Sprite_BG.height = 520;
			
			m_Group_Button.SetActive(true);
			
			m_Trans_Center.localPosition = Vector3.zero;
		}

		// Clears all status lines first, because the stat block below fills only as many lines as
		// the item has nonzero stats and would otherwise leave text from the previous item.
		for (int i = 0; i < m_Label_Status.Length; i++)
		{
			m_Label_Status[i].text = string.Empty;
		}

		m_Label_Name.text = info.GetData_Name();

		// The text is assigned in both branches; an empty description only hides the label.
		if (info.GetData_Desc().Equals(string.Empty) == true)
		{
			m_Label_Info.gameObject.SetActive(false);
			
			m_Label_Info.text = info.GetData_Desc();
		}
		else
		{
			m_Label_Info.gameObject.SetActive(true);
			
			m_Label_Info.text = info.GetData_Desc();
		}

		m_Label_Level.text = string.Format("{0} : +{1}", LocalizationManager.Instance.GetTextValue(357), info.m_nLevel);
		m_Label_Rare.text = string.Format(LocalizationManager.Instance.GetTextValue(419), CommonDefine.Equip.GetItemGradeColor(info.GetData_Grade()) + CommonDefine.Equip.GetItemGrade(info.GetData_Grade()));

		m_Label_ItemType.text = string.Format(LocalizationManager.Instance.GetTextValue(426), CommonDefine.Equip.GetItemType(info.GetData_EquipType()));
		m_Sprite_ItemType.spriteName = CommonDefine.Equip.GetItemType_SpriteName(info.GetData_EquipType());

		// Next free status line: each nonzero stat takes the next line, so zero stats leave no
		// gaps. The array needs at least as many labels as there are nonzero stats, up to nine.
		int nLabel_Status_Index = 0;
		
		if (info.GetData_Attack() != 0)
		{
			m_Label_Status[nLabel_Status_Index].text = string.Format("{0} +{1}", LocalizationManager.Instance.GetTextValue(11), info.GetData_Attack());

			nLabel_Status_Index++;
		}

		// Percent stats are kept in thousandths of a percent: a stored 1500 times 0.001 shows as
		// "+1.5%" with one decimal.
		if (info.GetData_AttackPercent() != 0)
		{
			m_Label_Status[nLabel_Status_Index].text = string.Format("{0} +{1:F1}%", LocalizationManager.Instance.GetTextValue(11), (float)info.GetData_AttackPercent() * 0.001f);

			nLabel_Status_Index++;
		}
		
		if (info.GetData_Defense() != 0)
		{
			m_Label_Status[nLabel_Status_Index].text = string.Format("{0} +{1}", LocalizationManager.Instance.GetTextValue(12), info.GetData_Defense());
			
			nLabel_Status_Index++;
		}
		
		if (info.GetData_HP() != 0)
		{
			m_Label_Status[nLabel_Status_Index].text = string.Format("{0} +{1}", LocalizationManager.Instance.GetTextValue(30), info.GetData_HP());
			
			nLabel_Status_Index++;
		}

		if (info.GetData_HPPercent() != 0)
		{
			m_Label_Status[nLabel_Status_Index].text = string.Format("{0} +{1:F1}%", LocalizationManager.Instance.GetTextValue(30), (float)info.GetData_HPPercent() * 0.001f);

			nLabel_Status_Index++;
		}

		if (info.GetData_MoveSpeed() != 0)
		{
			m_Label_Status[nLabel_Status_Index].text = string.Format("{0} +{1:F1}%", LocalizationManager.Instance.GetTextValue(31), (float)info.GetData_MoveSpeed() * 0.001f);
			
			nLabel_Status_Index++;
		}
		
		// Attack speed is scaled by -0.001, so a stored -200 shows as "+0.2%".
		if (info.GetData_AttackSpeed() != 0)
		{
			m_Label_Status[nLabel_Status_Index].text = string.Format("{0} +{1:F1}%", LocalizationManager.Instance.GetTextValue(32), (float)info.GetData_AttackSpeed() * -0.001f);
			
			nLabel_Status_Index++;
		}
		
		if (info.GetData_CriticalChance() != 0)
		{
			m_Label_Status[nLabel_Status_Index].text = string.Format("{0} +{1:F1}%", LocalizationManager.Instance.GetTextValue(33), (float)info.GetData_CriticalChance() * 0.001f);
			
			nLabel_Status_Index++;
		}
		
		if (info.GetData_CriticalMod(0) != 0)
		{
			m_Label_Status[nLabel_Status_Index].text = string.Format("{0} +{1:F1}%", LocalizationManager.Instance.GetTextValue(25), (float)info.GetData_CriticalMod(0) * 0.001f);

			nLabel_Status_Index++;
		}

		// Default before the binding checks: Equip hidden, disabled Equip shown.
		m_Button_Equip.SetActive(false);
		m_Button_Equip_Disable.SetActive(true);

		// Bound to a hero: shows that hero's name, and with the hero management panel open,
		// enables Equip only when the managed hero has the bound code.
		if (info.m_nBindHeroCode != 0)
		{
			m_Label_Hero_Reversion.gameObject.SetActive(true);
			m_Label_Hero_Reversion.text = string.Format(LocalizationManager.Instance.GetTextValue(9910312), info.GetData_BindHeroCode_Name());

			if (UI.IsVisiblePanel<UIPanel_HeroManage>() == true)
			{
				RecvHeroInfo heroInfo = UI.GetPanel<UIPanel_HeroManage>().GetHeroInfo();

				if (heroInfo.GetData_PrtCode().Equals(info.m_nBindHeroCode) == true)
				{
					m_Button_Equip.SetActive(true);
					m_Button_Equip_Disable.SetActive(false);
				}

				// A worn item hides the disabled button only when the wearer is the managed hero;
				// an unworn item falls back to comparing the bind code.
				if (m_Equip_Info.m_nEquipHeroCode != 0)
				{
					if (m_Equip_Info.m_nEquipHeroCode.Equals(heroInfo.m_nCode) == true)
					{
						m_Button_Equip_Disable.SetActive(false);
					}
					else
					{
						m_Button_Equip_Disable.SetActive(true);
					}
				}
				else if (m_Equip_Info.m_nBindHeroCode == heroInfo.GetData_PrtCode())
				{
					m_Button_Equip_Disable.SetActive(false);
				}
				else
				{
					m_Button_Equip_Disable.SetActive(true);
				}
			}
		}
		else
		{
			// Not bound yet: the bind hero from the item data, the pick-up bind flag and the
			// hero's weapon or armor lists decide the buttons.
			m_Label_Hero_Reversion.gameObject.SetActive(false);

			if (UI.IsVisiblePanel<UIPanel_HeroManage>() == true)
			{
				RecvHeroInfo heroInfo = UI.GetPanel<UIPanel_HeroManage>().GetHeroInfo();

				// Item data names a bind hero: show it, and enable Equip only when the managed
				// hero has that code.
				if (info.GetData_BindHero_Code() != 0)
				{
					m_Label_Hero_Reversion.gameObject.SetActive(true);
					m_Label_Hero_Reversion.text = string.Format(LocalizationManager.Instance.GetTextValue(9910312), info.GetData_BindHero_Name());

					if (heroInfo.GetData_PrtCode().Equals(info.GetData_BindHero_Code()) == true)
					{
						m_Button_Equip.SetActive(true);
						m_Button_Equip_Disable.SetActive(false);
					}
				}
				else
				{
					m_Button_Equip_Disable.SetActive(true);

					// BindPickUP 1 shows text 9910311 here; OnButton_Equip asks for confirmation
					// 9910313 before equipping such an item.
					if (info.GetData_BindPickUP() == 1)
					{
						m_Label_Hero_Reversion.gameObject.SetActive(true);
						m_Label_Hero_Reversion.text = LocalizationManager.Instance.GetTextValue(9910311);
					}

					// Weapons and armor are enabled only if GeData_UseHero accepts the hero's
					// enabled list; any other equipment type is always enabled.
					if (m_Equip_Info.GetData_Weapon() == true)
					{
						List<string> listEnableWeapon = heroInfo.GetData_EnableWeapon();

						if (m_Equip_Info.GeData_UseHero(listEnableWeapon) == true)
						{
							m_Button_Equip.SetActive(true);
							m_Button_Equip_Disable.SetActive(false);
						}
					}
					else if (m_Equip_Info.GetData_Armor() == true)
					{
						List<string> listEnableArmor = heroInfo.GetData_EnableArmor();

						if (m_Equip_Info.GeData_UseHero(listEnableArmor) == true)
						{
							m_Button_Equip.SetActive(true);
							m_Button_Equip_Disable.SetActive(false);
						}
					}
					else
					{
						m_Button_Equip.SetActive(true);
						m_Button_Equip_Disable.SetActive(false);
					}
				}
			}
		}

		// This block sets m_Button_Equip again in both branches, so afterwards the binding checks
		// above only affect m_Button_Equip_Disable. With the level-up panel open, all four action
		// buttons are hidden.
		if (UI.IsVisiblePanel<UIPanel_HeroEquipLevelUP>() == true)
		{
			m_Button_Enchant.SetActive(false);
			m_Button_Enchant_Max.SetActive(false);
			m_Button_Equip.SetActive(false);
			m_Button_Unequip.SetActive(false);
		}
		else
		{
			m_Button_Enchant_Max.SetActive(false);
			m_Button_Enchant.SetActive(true);
			
			if (unequip == true)
			{
				m_Button_Equip.SetActive(false);
				m_Button_Unequip.SetActive(true);
			}
			else
			{
				m_Button_Equip.SetActive(true);
				m_Button_Unequip.SetActive(false);
			}
		}

		// At or above max level the enchant button hides, Equip moves to x -287 (-177 otherwise),
		// and the gauge shows full with text 348.
		if (info.m_nLevel >= info.m_Max_Level)
		{
			m_Button_Enchant.SetActive(false);
			m_Transform_Button_Equip.localPosition = new Vector3(-287, -195.0f, 0);

			m_Group_Max.SetActive(true);

			m_Sprite_Level.fillAmount = 1.0f;
			m_Label_Exp.text = LocalizationManager.Instance.GetTextValue(348);
		}
		else
		{
			// The hot-time marker shows only when the enchant-exp check returns 1; it is set only
			// below max level, so at max level it keeps its previous state.
			if (DataManager.Instance.m_HotTimeInfoData.CheckHotTime_EnchantEquipExp() == 1)
			{
				m_Group_HotTime.SetActive(true);
			}
			else
			{
				m_Group_HotTime.SetActive(false);
			}

			m_Button_Enchant.SetActive(true);
			m_Transform_Button_Equip.localPosition = new Vector3(-177, -195.0f, 0);

			// Level 0 is treated as 1 so GetData_MaxExp is never asked for level -1.
			int nLevel = info.m_nLevel;
			if (nLevel <= 0)
				nLevel = 1;

			long nLevelMaxExp	= info.GetData_MaxExp(nLevel-1);
			long nLevelUpExp	= info.GetData_MaxExp(nLevel);

			// Progress within the current level: at level 3 with GetData_MaxExp(2)=200,
			// GetData_MaxExp(3)=500 and m_nExp=350, fill is (350-200)/(500-200)=0.5 and the label
			// reads "350 / 500".
			float fFillAmount = (float)(info.m_nExp - nLevelMaxExp) / (float)(nLevelUpExp - nLevelMaxExp);
			
			m_Group_Max.SetActive(false);
			
			m_Sprite_Level.fillAmount = fFillAmount;
			m_Label_Exp.text = string.Format("{0} / {1}", info.m_nExp, nLevelUpExp);
		}

		// The icon is optional and is only filled when assigned.
		if (m_EquipIcon != null)
		{
			m_EquipIcon.SetData(info);
		}
	}

	/// <summary>
	/// Plain items get no buttons and no level or exp line, the short background, and the centre
	/// moved down 100. m_Equip_Info is left as it was.
	/// </summary>
	public void SetData(RecvItemInfo info)
	{
		m_Sprite_BG.height = 472;
		
		m_Group_Button.SetActive(false);
		
		m_Trans_Center.localPosition = new Vector3(0, -100.0f, 0);
		
		m_Group_Label.SetActive(false);
		
		m_Label_Exp.gameObject.SetActive(false);

		for (int i = 0; i < m_Label_Status.Length; i++)
		{
			m_Label_Status[i].text = string.Empty;
		}

		m_Label_Name.text = info.GetData_Name();
		
		m_Label_Info.gameObject.SetActive(true);
		m_Label_Info.text = info.GetData_Desc();
	}

	/// <summary>
	/// Opens the equipment level-up panel for the stored equipment, then closes the tooltip.
	/// </summary>
	public void OnButton_Upgrade()
	{
		SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_Touch);
		
		if (UI.IsVisiblePanel<UIPanel_PVPBattleMatching>() == true)
		{	
			UI.OpenMessageBox(10000, 20098, true, false, null);
			return;
		}
		
		UI.SetVisiblePanel<UIPanel_HeroEquipLevelUP>(true);
		
		// The managed hero is passed when UIPanel_HeroManage is visible, otherwise null.
		if (m_Equip_Info != null)
		{
			UI.GetPanel<UIPanel_HeroEquipLevelUP>(delegate(UIPanel_HeroEquipLevelUP panel) {
				
				if (panel != null)
				{
					RecvHeroInfo prtHeroInfo = null;
					
					if (UI.IsVisiblePanel<UIPanel_HeroManage>() == true)
					{
						prtHeroInfo = UI.GetPanel<UIPanel_HeroManage>().GetHeroInfo();
					}
					
					panel.SetEquip(m_Equip_Info, prtHeroInfo);
				}
			});
		}
		
		this.OnButtonClose();
	}

	/// <summary>
	/// Without stored equipment this only closes the tooltip.
	/// </summary>
	public void OnButton_Enchant()
	{
		if (m_Equip_Info != null)
		{
			// Level equal to GetData_MaxEnchant shows message 20034 and returns with the tooltip
			// still open.
			if (m_Equip_Info.GetData_MaxEnchant().Equals(m_Equip_Info.m_nLevel) == true)
			{
				//	Max  
				UI.OpenMessageBox(10000, 20034, true, false, null);
				return;
			}
			else
			{
				// The enchant panel gets the equipment and the managed hero, or null when
				// UIPanel_HeroManage is hidden.
				UI.SetVisiblePanel<UIPanel_HeroEquipEnchant>(true, delegate(UIPanel_HeroEquipEnchant uiPanel) {
					
					if (uiPanel != null)
					{
						RecvHeroInfo prtHeroInfo = null;
						
						if (UI.IsVisiblePanel<UIPanel_HeroManage>() == true)
						{
							prtHeroInfo = UI.GetPanel<UIPanel_HeroManage>().GetHeroInfo();
						}
						
						uiPanel.SetEquip(m_Equip_Info, prtHeroInfo);
					}
				});
			}
		}
		
		this.OnButtonClose();
	}

	/// <summary>
	/// Forwards the stored equipment to UIPanel_HeroManage.OnButton_Devision and closes the
	/// tooltip.
	/// </summary>
	public void OnButton_Devision()
	{
		UI.GetPanel<UIPanel_HeroManage>(delegate (UIPanel_HeroManage panel)
		                                {
											if (panel != null)
											{
												panel.OnButton_Devision(m_Equip_Info);
											}
										});
		
		this.OnButtonClose();
	}

	/// <summary>
	/// Sends the equip request for the hero in UIPanel_HeroManage. It shows message 20054 when
	/// GetEquipCheck is true for the item, and 20055 when m_nEquipHeroCode is already set.
	/// </summary>
	public void OnButton_Equip()
	{
		SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_Touch);
		
		if (UI.IsVisiblePanel<UIPanel_PVPBattleMatching>() == true)
		{	
			UI.OpenMessageBox(10000, 20098, true, false, null);
			return;
		}
		
		UI.GetPanel<UIPanel_HeroManage>(delegate (UIPanel_HeroManage panel)
		                                {
											if (panel != null && m_Equip_Info != null)
											{
												RecvHeroInfo heroInfo = panel.GetHeroInfo();

												if (heroInfo != null)
												{
													if (heroInfo.GetEquipCheck(m_Equip_Info.m_nEquipID) == true)
													{
														UI.OpenMessageBox(10000, 20054, true, false, null);
													}
													else
													{
														if (m_Equip_Info.m_nEquipHeroCode.Equals(0) == true)
														{
															// An unbound pick-up-bind item (both bind codes 0,
															// BindPickUP 1) first needs a yes to message
															// 9910313, then runs the same slot logic as below.
															if (m_Equip_Info.GetData_BindHero_Code() == 0 && m_Equip_Info.m_nBindHeroCode == 0 && m_Equip_Info.GetData_BindPickUP() == 1)
															{
																UI.OpenMessageBox(10000, 9910313, false, true, delegate(bool state)
																{
																	if (state == true)
																	{
																		long prtHeroCode = heroInfo.m_nCode;
																		int nSlot = m_Equip_Info.GetData_Slot();

																		if (m_Equip_Info.GetData_Weapon() == true)
																		{
																			List<string> listEnableWeapon = panel.GetHeroInfo().GetData_EnableWeapon();

																			if (m_Equip_Info.GeData_UseHero(listEnableWeapon) == true)
																			{
																				WebPacketManager.Instance.Send_Packet_Hero_SetEquip(prtHeroCode, nSlot, m_Equip_Info.m_nEquipID);

																				this.OnButtonClose();
																			}
																			else
																			{
																				UI.OpenMessageBox(10000, 20035, true, false, null);
																			}
																		}
																		else if (m_Equip_Info.GetData_Armor() == true)
																		{
																			List<string> listEnableArmor = panel.GetHeroInfo().GetData_EnableArmor();

																			if (m_Equip_Info.GeData_UseHero(listEnableArmor) == true)
																			{
																				WebPacketManager.Instance.Send_Packet_Hero_SetEquip(prtHeroCode, nSlot, m_Equip_Info.m_nEquipID);

																				this.OnButtonClose();
																			}
																			else
																			{
																				UI.OpenMessageBox(10000, 20035, true, false, null);
																			}
																		}
																		else
																		{
																			// Other equipment uses slots 3 and 4: slot 4 when 3
																			// is filled and 4 empty, else slot 3. Codes 0/0 or
																			// 0/x go to 3, x/0 goes to 4, x/y goes to 3.
																			long nItem_Code_01 = panel.GetHeroInfo().GetItemEquipCode(3);
																			long nItem_Code_02 = panel.GetHeroInfo().GetItemEquipCode(4);

																			if (nItem_Code_01.Equals(0) == false && nItem_Code_02.Equals(0) == true)
																			{
																				WebPacketManager.Instance.Send_Packet_Hero_SetEquip(prtHeroCode, 4, m_Equip_Info.m_nEquipID);
																			}
																			else
																			{
																				WebPacketManager.Instance.Send_Packet_Hero_SetEquip(prtHeroCode, 3, m_Equip_Info.m_nEquipID);
																			}
																		}

																		// Reached on every path once the user accepts,
																		// including after message 20035.
																		this.OnButtonClose();
																	}
																});
															}
															else
															{
																// Same checks and slot choice as the confirmed path,
																// run without asking.
																long prtHeroCode = heroInfo.m_nCode;
																int nSlot = m_Equip_Info.GetData_Slot();
																
																if (m_Equip_Info.GetData_Weapon() == true)
																{
																	List<string> listEnableWeapon = panel.GetHeroInfo().GetData_EnableWeapon();
																	
																	if (m_Equip_Info.GeData_UseHero(listEnableWeapon) == true)
																	{
																		WebPacketManager.Instance.Send_Packet_Hero_SetEquip(prtHeroCode, nSlot, m_Equip_Info.m_nEquipID);
																		
																		this.OnButtonClose();
																	}
																	else
																	{
																		UI.OpenMessageBox(10000, 20035, true, false, null);
																	}
																}
																else if (m_Equip_Info.GetData_Armor() == true)
																{
																	List<string> listEnableArmor = panel.GetHeroInfo().GetData_EnableArmor();
																	
																	if (m_Equip_Info.GeData_UseHero(listEnableArmor) == true)
																	{
																		WebPacketManager.Instance.Send_Packet_Hero_SetEquip(prtHeroCode, nSlot, m_Equip_Info.m_nEquipID);

																		this.OnButtonClose();
																	}
																	else
																	{
																		UI.OpenMessageBox(10000, 20035, true, false, null);
																	}
																}
																else
																{
																	long nItem_Code_01 = panel.GetHeroInfo().GetItemEquipCode(3);
																	long nItem_Code_02 = panel.GetHeroInfo().GetItemEquipCode(4);

																	if (nItem_Code_01.Equals(0) == false && nItem_Code_02.Equals(0) == true)
																	{
																		WebPacketManager.Instance.Send_Packet_Hero_SetEquip(prtHeroCode, 4, m_Equip_Info.m_nEquipID);
																	}
																	else
																	{
																		WebPacketManager.Instance.Send_Packet_Hero_SetEquip(prtHeroCode, 3, m_Equip_Info.m_nEquipID);
																	}
																}

																// Reached on every path here, including after
																// message 20035.
																this.OnButtonClose();
															}
														}
														else
														{
															UI.OpenMessageBox(10000, 20055, true, false, null);
														}
													}
												}
											}
										});
	}

	/// <summary>
	/// Sends the unequip packet for the wearer and slot the item records. This happens only when
	/// the hero management panel is visible and m_nEquipSlot is not 0. The tooltip closes
	/// afterwards only when m_SlotItem is true.
	/// </summary>
	public void OnButton_Unequip()
	{
		if (UI.IsVisiblePanel<UIPanel_PVPBattleMatching>() == true)
		{	
			UI.OpenMessageBox(10000, 20098, true, false, null);
			return;
		}
		
		UI.GetPanel<UIPanel_HeroManage>(delegate(UIPanel_HeroManage panel) {
			
			if (panel.IsVisible() == true)
			{
				if (m_Equip_Info.m_nEquipSlot.Equals(0) == false)
				{
					WebPacketManager.Instance.Send_Packet_Hero_Unequip(m_Equip_Info.m_nEquipHeroCode, m_Equip_Info.m_nEquipSlot);

					if (m_SlotItem == true)
					{
						this.OnButtonClose();
					}
				}
			}
		});
	}
}
