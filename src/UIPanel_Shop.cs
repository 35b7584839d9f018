/*
 * Drives the shop screen: showing the panel resets its state and sends a shop-info request, and
 * once Recv_Packet_Shop_Info is called it fills the event-category tabs and opens whichever fixed
 * tab was requested earlier. Each tab is rebuilt by walking one shop table and filtering rows by
 * display flag, rank grade and purchase-limit checks on the shared user data. Rows that pass are
 * added as numbered cells to the reusable grid. The select-button groups serve as tab highlights:
 * indexes 0, 1 and 2 mark the diamond, resource and honor tabs, and 3 to 8 mark event slots 0 to
 * 5, whose category codes live in m_EventShopCode. Closing returns to the PVP lobby, to a queued
 * panel or to the main UI.
 */
using System.Collections.Generic;
using UnityEngine;

//------------------------------------------------------------------------------
public class UIPanel_Shop : UI_Panel
{
	public UIPanel m_ScrollView;
	/// <summary>
	/// Reusable grid that every SetInfo_* method clears, fills with numbered cells and refreshes.
	/// </summary>
	public UIReuseGrid m_Shop_Grid;
	/// <summary>
	/// These three objects double as tab state. The Open*Shop methods deactivate all of them, Set_*
	/// and OnButton_* rebuild a tab only while its object is inactive, and RefreshSettring rebuilds
	/// the tab whose object is active.
	/// </summary>
	public GameObject m_Button_Resource;
	public GameObject m_Button_Diamond;
	public GameObject m_Button_Honor;

	public UIMainUI_Topbar m_TopBar;

	/// <summary>
	/// Tab highlight groups: index 1 marks the resource tab, 0 diamond, 2 honor, and 3 to 8 event
	/// slots 0 to 5. The OnButton_PackageShop methods index up to 8, so the array needs at least
	/// nine entries.
	/// </summary>
	public GameObject[] m_Group_SelectButton;
	/// <summary>
	/// One label per event slot, filled in order by CheckCategory. m_Label_EventShop_Select gets
	/// the same text at the same index, so it must be at least as long.
	/// </summary>
	public UILabel[] m_Label_EventShop;
	public UILabel[] m_Label_EventShop_Select;

	/// <summary>
	/// Stays false from RefreshSetting until Recv_Packet_Shop_Info runs. While it is false, the
	/// Open*Shop methods only record the requested tab and leave the grid untouched.
	/// </summary>
	private bool m_IsOpen = false;
	/// <summary>
	/// Requested tab. Each Open*Shop method sets exactly one of these three, and
	/// Recv_Packet_Shop_Info opens the first true one in the order gold, diamond, honor.
	/// </summary>
	private bool m_Open_Gold;
	private bool m_Open_Diamond;
	private bool m_Open_Honor;
	/// <summary>
	/// Category code shown in each event slot, written by CheckCategory. There are six slots,
	/// matching OnButton_PackageShop_1 to _6.
	/// </summary>
	private long[] m_EventShopCode = new long[6];

	public GameObject m_KoreaShopButton;
	public GameObject m_KoreaShopBg;

	/// <summary>
	/// Set by OpenHonorShop and cleared in OnEnable, so it survives only when OpenHonorShop is
	/// called after the panel has become active. It decides where OnButtonClose returns.
	/// </summary>
	private bool m_Back_PVPLobby = false;

	//------------------------------------------------------------------------------
	protected override void OnAwake()
	{
		UI.AddPanel(this);
		// The extra button and background appear only for Korean, and only when both references
		// are assigned.
		if ((SystemLanguage)OptionManager.Language == SystemLanguage.Korean)
		{
			if (m_KoreaShopButton != null && m_KoreaShopBg != null)
			{
				m_KoreaShopBg.SetActive(true);
				m_KoreaShopButton.SetActive(true);
			}
		}
		else
		{
			if (m_KoreaShopButton != null && m_KoreaShopBg != null)
			{
				m_KoreaShopBg.SetActive(false);
				m_KoreaShopButton.SetActive(false);
			}
		}

		EnableFade(0.0f, 0.15f);
	}

	//------------------------------------------------------------------------------
	protected override void OnInvalidate()
	{
		// Only a visible panel re-requests shop data; invalidating a hidden panel does nothing
		// here.
		if (IsVisible())
			RefreshSetting();
	}

	//------------------------------------------------------------------------------
	void OnEnable()
	{
		// Showing the panel forgets any earlier PVP-lobby return and starts a fresh data request
		// through Invalidate.
		m_Back_PVPLobby = false;
		Invalidate();
	}

	//------------------------------------------------------------------------------
	public void ResetPos()
	{
		// Puts the list back at its origin before a tab is rebuilt. Returns without effect when no
		// scroll view is assigned.
		if (m_ScrollView == null)
			return;

		SpringPanel panel = m_ScrollView.GetComponent<SpringPanel>();
		if (panel != null)
			panel.strength = 0.0f;

		// Position and clip offset are reset together so the clipped area lines up with the moved
		// panel again.
		m_ScrollView.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
		m_ScrollView.clipOffset = new Vector2(0, 0);
	}

	//------------------------------------------------------------------------------
	private void RefreshSetting()
	{
		if (m_TopBar != null)
			m_TopBar.SetData();

		UI.GetPanel<UIPanel_PVPBattleMatching>(delegate (UIPanel_PVPBattleMatching panel)
		{
			if (panel != null && panel.IsVisible())
				panel.SetPanelChange_Main(false);
		});

		// Marks the data stale before asking the server again, so Open*Shop calls made before the
		// reply only record their tab. The event labels stay hidden until CheckCategory runs.
		m_IsOpen = false;
		WebPacketManager.Instance.Send_Packet_Shop_Info();

		for (int i = 0; i < m_Label_EventShop.Length; ++i)
		{
			m_Label_EventShop[i].gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Returns true as soon as one event-shop row in the given category qualifies. A row with no
	/// condition counts at once, whatever its limit. A PVPRankOver row counts when the user's grade
	/// reaches parameter1 and CheckLimitShop on the row is false. A buy row counts when the row
	/// named by parameter1 exists and CheckLimitShop on that row is false. showCondition is not
	/// consulted, and rows with a missing condition or another type never count.
	/// </summary>
	bool CheckEventShopCategory(long categoryCode)
	{
		bool isActivateCondict = false;

		foreach (KeyValuePair<long, sShopInfo> item in TableManager.Get().m_EventShopInfo.dataMap)
		{
			long code = item.Key;
			sShopInfo cInfo = null;
			if (TableManager.Get().m_EventShopInfo.GetData(code, out cInfo))
			{
				if (cInfo.categoryInfo == categoryCode)
				{
					if (cInfo.condition[0].Equals(0) == false)
					{
						shopConditionInfo swInfo = null;
						if (TableManager.Get().m_ShopConditionInfoTable.GetData(cInfo.condition[0], out swInfo))
						{
							if (swInfo.type.Equals("PVPRankOver"))
							{
								if (DataManager.Instance.m_RecvUserData.m_nGrade >= swInfo.parameter1 && DataManager.Instance.m_RecvUserData.CheckLimitShop(cInfo.code, cInfo.limit) == false)
								{
									isActivateCondict = true;
									break;
								}
							}
							else if (swInfo.type.Equals("buy"))
							{
								sShopInfo conditionInfo = null;
								if (TableManager.Get().m_EventShopInfo.GetData(swInfo.parameter1, out conditionInfo) && DataManager.Instance.m_RecvUserData.CheckLimitShop(conditionInfo.code, conditionInfo.limit) == false)
								{
									isActivateCondict = true;
									break;
								}
							}
						}
					}
					else
					{
						if (cInfo.limit == 0)
						{
							isActivateCondict = true;
							break;
						}
						else
						{
							isActivateCondict = true;
							break;
						}
					}
				}
			}
		}

		return isActivateCondict;
	}

	/// <summary>
	/// Rebuilds the event tabs and the current grid in place, without a server request. The tab is
	/// the first active one of resource, diamond and honor, and otherwise the highlighted event
	/// group.
	/// </summary>
	public void RefreshSettring()
	{
		if (m_TopBar != null)
		{
			m_TopBar.SetData();
		}

		CheckCategory();

		if (m_Button_Resource.activeSelf)
		{
			SetInfo_Resource();
		}
		else if (m_Button_Diamond.activeSelf)
		{
			SetInfo_Diamond();
		}
		else if (m_Button_Honor.activeSelf)
		{
			SetInfo_Honor();
		}
		else
		{
			// Event group i maps to slot i - 3; for example, group 5 rebuilds the list for
			// m_EventShopCode[2]. Every active group from 3 on is rebuilt, and the last one wins.
			for (int i = 3; i < m_Group_SelectButton.Length; ++i)
			{
				if (m_Group_SelectButton[i].activeSelf)
				{
					SetInfo_EventShop(m_EventShopCode[i - 3]);
				}
			}
		}
	}

	/// <summary>
	/// Labels are hidden first and then refilled in table order, so the slots stay packed: if only
	/// the first and third categories pass, they take slots 0 and 1. The number of passing
	/// categories must not exceed the label arrays or the six code slots. Codes in slots past the
	/// last filled one keep their values from earlier calls.
	/// </summary>
	public void CheckCategory()
	{
		for (int i = 0; i < m_Label_EventShop.Length; ++i)
		{
			m_Label_EventShop[i].gameObject.SetActive(false);
		}

		int index = 0;
		foreach (KeyValuePair<long, categoryConditioninfo> item in TableManager.Get().m_ShopCategoryConditionInfoTable.dataMap)
		{
			long code = item.Key;
			categoryConditioninfo categoryInfo = null;
			if (TableManager.Get().m_ShopCategoryConditionInfoTable.GetData(code, out categoryInfo))
			{
				if (CheckEventShopCategory(code))
				{
					m_Label_EventShop[index].gameObject.SetActive(true);
					m_Label_EventShop[index].text = LocalizationManager.Instance.GetTextValue(code, LanguageDefine.Type.Shop, LanguageDefine.StringType.name);
					m_Label_EventShop_Select[index].text = LocalizationManager.Instance.GetTextValue(code, LanguageDefine.Type.Shop, LanguageDefine.StringType.name);
					m_EventShopCode[index] = code;
					index++;
				}
			}
		}
	}

	//------------------------------------------------------------------------------
	public void Recv_Packet_Shop_Info()
	{
		// Marks the data ready, fills the event tabs, then opens the tab recorded by the last
		// Open*Shop call. With no tab recorded, only the event labels change.
		m_IsOpen = true;

		CheckCategory();

		if (m_Open_Gold == true)
		{
			Set_Resource();
		}
		else if (m_Open_Diamond == true)
		{
			Set_Diamond();
		}
		else if (m_Open_Honor == true)
		{
			Set_Honor();
		}
	}

	//------------------------------------------------------------------------------
	private void RandomText()
	{
		// The int overload of Random.Range excludes its upper bound, so random is 1 or 2 and
		// ChangeText's cases 3 and 4 are not chosen from here.
		int random = UnityEngine.Random.Range(1, 3);

		ChangeText(random);
	}

	//------------------------------------------------------------------------------
	public void ChangeText(int type)
	{
		// Types 1 to 4 map to localization keys; any other value leaves text empty.
		string text = string.Empty;
		if (type.Equals(1))
		{
			text = LocalizationManager.Instance.GetTextValue(735, LanguageDefine.Type.Common, LanguageDefine.StringType.name);
		}
		else if (type.Equals(2))
		{
			text = LocalizationManager.Instance.GetTextValue(736, LanguageDefine.Type.Common, LanguageDefine.StringType.name);
		}
		else if (type.Equals(3))
		{
			text = LocalizationManager.Instance.GetTextValue(737, LanguageDefine.Type.Common, LanguageDefine.StringType.name);
		}
		else if (type.Equals(4))
		{
			text = LocalizationManager.Instance.GetTextValue(738, LanguageDefine.Type.Common, LanguageDefine.StringType.name);
		}
	}

	//------------------------------------------------------------------------------
	public void OpenResourceShop()
	{
		// Deactivating all three tab objects lets the Set_* guard pass. The grid is filled now
		// only if shop data has already arrived; otherwise Recv_Packet_Shop_Info fills it.
		m_Button_Resource.SetActive(false);
		m_Button_Diamond.SetActive(false);
		m_Button_Honor.SetActive(false);

		m_Open_Gold = true;
		m_Open_Diamond = false;
		m_Open_Honor = false;

		if (m_IsOpen == true)
		{
			Set_Resource();
		}
	}

	//------------------------------------------------------------------------------
	public void OpenDiamondShop()
	{
		m_Button_Resource.SetActive(false);
		m_Button_Diamond.SetActive(false);
		m_Button_Honor.SetActive(false);

		m_Open_Gold = false;
		m_Open_Diamond = true;
		m_Open_Honor = false;

		if (m_IsOpen == true)
		{
			Set_Diamond();
		}
	}

	//------------------------------------------------------------------------------
	public void OpenHonorShop(bool pvpLobby)
	{
		SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_Touch);

		m_Back_PVPLobby = pvpLobby;

		m_Button_Resource.SetActive(false);
		m_Button_Diamond.SetActive(false);
		m_Button_Honor.SetActive(false);

		m_Open_Gold = false;
		m_Open_Diamond = false;
		m_Open_Honor = true;

		if (m_IsOpen == true)
		{
			Set_Honor();
		}
	}

	//------------------------------------------------------------------------------
	private void SetInfo_Resource()
	{
		// Of the four list builders, only this one plays the touch sound itself.
		SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_Touch);

		ResetPos();

		// Cells are added without an immediate refresh, and the whole grid is updated once at the
		// end. index counts only rows actually added, so the cells are numbered 0, 1, 2 with no
		// gaps.
		m_Shop_Grid.ClearItem(false);
		int index = 0;
		// The resource tab is built from m_DiamondShopInfoTable.
		foreach (KeyValuePair<long, dShopInfo> item in TableManager.Get().m_DiamondShopInfoTable.dataMap)
		{
			long tableCode = item.Key;
			// Key 0 is skipped in every table walked by the list builders.
			if (tableCode == 0)
			{
				continue;
			}

			dShopInfo itemInfo = null;
			if (TableManager.Get().m_DiamondShopInfoTable.GetData(tableCode, out itemInfo))
			{
				// A row flagged showCondition is listed without further checks; all other rows go
				// through the condition checks below.
				if (itemInfo.showCondition)
				{
					UIListItem_ShopCellData.ShopItemInfo data = new UIListItem_ShopCellData.ShopItemInfo(itemInfo);
					UIListItem_ShopCellData cellData = new UIListItem_ShopCellData(index, data);
					m_Shop_Grid.AddItem(cellData, false);
					index++;
				}
				else
				{
					// A nonzero first condition is looked up in m_ShopConditionInfoTable. A
					// missing entry, or a type other than PVPRankOver and buy, hides the row.
					if (itemInfo.condition[0].Equals(0) == false)
					{
						shopConditionInfo swInfo = null;
						if (TableManager.Get().m_ShopConditionInfoTable.GetData(itemInfo.condition[0], out swInfo))
						{
							if (swInfo.type.Equals("PVPRankOver"))
							{
								if (DataManager.Instance.m_RecvUserData.m_nGrade >= swInfo.parameter1 && DataManager.Instance.m_RecvUserData.CheckLimitShop(itemInfo.code, itemInfo.limit) == false)
								{
									UIListItem_ShopCellData.ShopItemInfo data = new UIListItem_ShopCellData.ShopItemInfo(itemInfo);
									UIListItem_ShopCellData cellData = new UIListItem_ShopCellData(index, data);
									m_Shop_Grid.AddItem(cellData, false);
									index++;
								}
							}
							else if (swInfo.type.Equals("buy"))
							{
								// A buy row is listed only when its prerequisite row (parameter1,
								// in the same table) exists with CheckLimitShop true, and
								// CheckLimitShop on the row itself is false. For example, row B
								// with prerequisite A appears only while A's check is true and B's
								// is false.
								dShopInfo conditionInfo = null;
								if (TableManager.Get().m_DiamondShopInfoTable.GetData(swInfo.parameter1, out conditionInfo) && DataManager.Instance.m_RecvUserData.CheckLimitShop(conditionInfo.code, conditionInfo.limit) && DataManager.Instance.m_RecvUserData.CheckLimitShop(itemInfo.code, itemInfo.limit) == false)
								{
									UIListItem_ShopCellData.ShopItemInfo data = new UIListItem_ShopCellData.ShopItemInfo(itemInfo);
									UIListItem_ShopCellData cellData = new UIListItem_ShopCellData(index, data);
									m_Shop_Grid.AddItem(cellData, false);
									index++;
								}
							}
						}
					}
					else
					{
						// A row without a condition is listed while CheckLimitShop on it is false.
						if (DataManager.Instance.m_RecvUserData.CheckLimitShop(itemInfo.code, itemInfo.limit) == false)
						{
							UIListItem_ShopCellData.ShopItemInfo data = new UIListItem_ShopCellData.ShopItemInfo(itemInfo);
							UIListItem_ShopCellData cellData = new UIListItem_ShopCellData(index, data);
							m_Shop_Grid.AddItem(cellData, false);
							index++;
						}
					}
				}
			}
		}
		m_Shop_Grid.UpdateAllCellData();
	}

	//------------------------------------------------------------------------------
	private void SetInfo_Diamond()
	{
		// Same filtering as SetInfo_Resource, applied to m_CashShopInfoTable.
		ResetPos();
		m_Shop_Grid.ClearItem(false);
		int index = 0;
		foreach (KeyValuePair<long, cShopInfo> item in TableManager.Get().m_CashShopInfoTable.dataMap)
		{
			long tableCode = item.Key;
			if (tableCode == 0)
			{
				continue;
			}

			cShopInfo itemInfo = null;
			if (TableManager.Get().m_CashShopInfoTable.GetData(tableCode, out itemInfo))
			{
				if (itemInfo.showCondition)
				{
					UIListItem_ShopCellData.ShopItemInfo data = new UIListItem_ShopCellData.ShopItemInfo(itemInfo);
					UIListItem_ShopCellData cellData = new UIListItem_ShopCellData(index, data);
					m_Shop_Grid.AddItem(cellData, false);
					index++;
				}
				else
				{
					if (itemInfo.condition[0].Equals(0) == false)
					{
						shopConditionInfo swInfo = null;
						if (TableManager.Get().m_ShopConditionInfoTable.GetData(itemInfo.condition[0], out swInfo))
						{
							if (swInfo.type.Equals("PVPRankOver"))
							{
								if (DataManager.Instance.m_RecvUserData.m_nGrade >= swInfo.parameter1 && DataManager.Instance.m_RecvUserData.CheckLimitShop(itemInfo.code, itemInfo.limit) == false)
								{
									UIListItem_ShopCellData.ShopItemInfo data = new UIListItem_ShopCellData.ShopItemInfo(itemInfo);
									UIListItem_ShopCellData cellData = new UIListItem_ShopCellData(index, data);
									m_Shop_Grid.AddItem(cellData, false);
									index++;
								}
							}
							else if (swInfo.type.Equals("buy"))
							{
								cShopInfo conditionInfo = null;
								if (TableManager.Get().m_CashShopInfoTable.GetData(swInfo.parameter1, out conditionInfo) && DataManager.Instance.m_RecvUserData.CheckLimitShop(conditionInfo.code, conditionInfo.limit) && DataManager.Instance.m_RecvUserData.CheckLimitShop(itemInfo.code, itemInfo.limit) == false)
								{
									UIListItem_ShopCellData.ShopItemInfo data = new UIListItem_ShopCellData.ShopItemInfo(itemInfo);
									UIListItem_ShopCellData cellData = new UIListItem_ShopCellData(index, data);
									m_Shop_Grid.AddItem(cellData, false);
									index++;
								}
							}
						}
					}
					else
					{
						if (DataManager.Instance.m_RecvUserData.CheckLimitShop(itemInfo.code, itemInfo.limit) == false)
						{
							UIListItem_ShopCellData.ShopItemInfo data = new UIListItem_ShopCellData.ShopItemInfo(itemInfo);
							UIListItem_ShopCellData cellData = new UIListItem_ShopCellData(index, data);
							m_Shop_Grid.AddItem(cellData, false);
							index++;
						}
					}
				}
			}
		}
		m_Shop_Grid.UpdateAllCellData();
	}

	//------------------------------------------------------------------------------
	private void SetInfo_Honor()
	{
		// Same filtering as SetInfo_Resource, applied to m_HonorShopInfoTable.
		ResetPos();
		m_Shop_Grid.ClearItem(false);
		int index = 0;
		foreach (KeyValuePair<long, hShopInfo> item in TableManager.Get().m_HonorShopInfoTable.dataMap)
		{
			long tableCode = item.Key;
			if (tableCode == 0)
			{
				continue;
			}

			hShopInfo itemInfo = null;
			if (TableManager.Get().m_HonorShopInfoTable.GetData(tableCode, out itemInfo))
			{
				if (itemInfo.showCondition)
				{
					UIListItem_ShopCellData.ShopItemInfo data = new UIListItem_ShopCellData.ShopItemInfo(itemInfo);
					UIListItem_ShopCellData cellData = new UIListItem_ShopCellData(index, data);
					m_Shop_Grid.AddItem(cellData, false);
					index++;
				}
				else
				{
					if (itemInfo.condition[0].Equals(0) == false)
					{
						shopConditionInfo swInfo = null;
						if (TableManager.Get().m_ShopConditionInfoTable.GetData(itemInfo.condition[0], out swInfo))
						{
							if (swInfo.type.Equals("PVPRankOver"))
							{
								if (DataManager.Instance.m_RecvUserData.m_nGrade >= swInfo.parameter1 && DataManager.Instance.m_RecvUserData.CheckLimitShop(itemInfo.code, itemInfo.limit) == false)
								{
									UIListItem_ShopCellData.ShopItemInfo data = new UIListItem_ShopCellData.ShopItemInfo(itemInfo);
									UIListItem_ShopCellData cellData = new UIListItem_ShopCellData(index, data);
									m_Shop_Grid.AddItem(cellData, false);
									index++;
								}
							}
							else if (swInfo.type.Equals("buy"))
							{
								hShopInfo conditionInfo = null;
								if (TableManager.Get().m_HonorShopInfoTable.GetData(swInfo.parameter1, out conditionInfo) && DataManager.Instance.m_RecvUserData.CheckLimitShop(conditionInfo.code, conditionInfo.limit) && DataManager.Instance.m_RecvUserData.CheckLimitShop(itemInfo.code, itemInfo.limit) == false)
								{
									UIListItem_ShopCellData.ShopItemInfo data = new UIListItem_ShopCellData.ShopItemInfo(itemInfo);
									UIListItem_ShopCellData cellData = new UIListItem_ShopCellData(index, data);
									m_Shop_Grid.AddItem(cellData, false);
									index++;
								}
							}
						}
					}
					else
					{
						if (DataManager.Instance.m_RecvUserData.CheckLimitShop(itemInfo.code, itemInfo.limit) == false)
						{
							UIListItem_ShopCellData.ShopItemInfo data = new UIListItem_ShopCellData.ShopItemInfo(itemInfo);
							UIListItem_ShopCellData cellData = new UIListItem_ShopCellData(index, data);
							m_Shop_Grid.AddItem(cellData, false);
							index++;
						}
					}
				}
			}
		}
		m_Shop_Grid.UpdateAllCellData();
	}

	//------------------------------------------------------------------------------
	private void SetInfo_EventShop(long targetShopCode)
	{
		// Uses the same filtering as SetInfo_Resource, including its buy rule, over the event shop
		// table. Only rows whose categoryInfo equals targetShopCode are considered.
		ResetPos();
		m_Shop_Grid.ClearItem(false);
		int index = 0;
		foreach (KeyValuePair<long, sShopInfo> item in TableManager.Get().m_EventShopInfo.dataMap)
		{
			long tableCode = item.Key;

			if (tableCode == 0)
				continue;

			sShopInfo itemInfo = null;
			if (TableManager.Get().m_EventShopInfo.GetData(tableCode, out itemInfo) && itemInfo.categoryInfo.Equals(targetShopCode))
			{
				if (itemInfo.showCondition)
				{
					UIListItem_ShopCellData.ShopItemInfo data = new UIListItem_ShopCellData.ShopItemInfo(itemInfo);
					UIListItem_ShopCellData cellData = new UIListItem_ShopCellData(index, data);
					m_Shop_Grid.AddItem(cellData, false);
					index++;
				}
				else
				{
					if (itemInfo.condition[0].Equals(0) == false)
					{
						shopConditionInfo swInfo = null;
						if (TableManager.Get().m_ShopConditionInfoTable.GetData(itemInfo.condition[0], out swInfo))
						{
							if (swInfo.type.Equals("PVPRankOver"))
							{
								if (DataManager.Instance.m_RecvUserData.m_nGrade >= swInfo.parameter1 && DataManager.Instance.m_RecvUserData.CheckLimitShop(itemInfo.code, itemInfo.limit) == false)
								{
									UIListItem_ShopCellData.ShopItemInfo data = new UIListItem_ShopCellData.ShopItemInfo(itemInfo);
									UIListItem_ShopCellData cellData = new UIListItem_ShopCellData(index, data);
									m_Shop_Grid.AddItem(cellData, false);
									index++;
								}
							}
							else if (swInfo.type.Equals("buy"))
							{
								sShopInfo conditionInfo = null;
								if (TableManager.Get().m_EventShopInfo.GetData(swInfo.parameter1, out conditionInfo) && DataManager.Instance.m_RecvUserData.CheckLimitShop(conditionInfo.code, conditionInfo.limit) && DataManager.Instance.m_RecvUserData.CheckLimitShop(itemInfo.code, itemInfo.limit) == false)
								{
									UIListItem_ShopCellData.ShopItemInfo data = new UIListItem_ShopCellData.ShopItemInfo(itemInfo);
									UIListItem_ShopCellData cellData = new UIListItem_ShopCellData(index, data);
									m_Shop_Grid.AddItem(cellData, false);
									index++;
								}
							}
						}
					}
					else
					{
						if (DataManager.Instance.m_RecvUserData.CheckLimitShop(itemInfo.code, itemInfo.limit) == false)
						{
							UIListItem_ShopCellData.ShopItemInfo data = new UIListItem_ShopCellData.ShopItemInfo(itemInfo);
							UIListItem_ShopCellData cellData = new UIListItem_ShopCellData(index, data);
							m_Shop_Grid.AddItem(cellData, false);
							index++;
						}
					}
				}
			}
		}
		m_Shop_Grid.UpdateAllCellData();
	}
	/// <summary>
	/// Highlights group 1 and rebuilds the resource list, but only while m_Button_Resource is
	/// inactive. It is called by Recv_Packet_Shop_Info and OpenResourceShop and plays no sound.
	/// </summary>
	public void Set_Resource()
	{
		if (m_Button_Resource.activeSelf == false)
		{
			for (int i = 0; i < m_Group_SelectButton.Length; ++i)
			{
				if (i.Equals(1))
				{
					m_Group_SelectButton[i].SetActive(true);
				}
				else
				{
					m_Group_SelectButton[i].SetActive(false);
				}
			}
			SetInfo_Resource();
		}
	}
	/// <summary>
	/// Same as Set_Resource for the diamond tab, highlighting group 0.
	/// </summary>
	public void Set_Diamond()
	{
		if (m_Button_Diamond.activeSelf == false)
		{
			for (int i = 0; i < m_Group_SelectButton.Length; ++i)
			{
				if (i.Equals(0))
				{
					m_Group_SelectButton[i].SetActive(true);
				}
				else
				{
					m_Group_SelectButton[i].SetActive(false);
				}
			}
			SetInfo_Diamond();
		}
	}
	/// <summary>
	/// Same as Set_Resource for the honor tab, highlighting group 2.
	/// </summary>
	public void Set_Honor()
	{
		if (m_Button_Honor.activeSelf == false)
		{
			for (int i = 0; i < m_Group_SelectButton.Length; ++i)
			{
				if (i.Equals(2))
				{
					m_Group_SelectButton[i].SetActive(true);
				}
				else
				{
					m_Group_SelectButton[i].SetActive(false);
				}
			}
			SetInfo_Honor();
		}
	}

	/// <summary>
	/// Button handler with the same effect as Set_Resource, plus the touch sound.
	/// </summary>
	public void OnButton_Resource()
	{
		SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_Touch);
		if (m_Button_Resource.activeSelf == false)
		{
			for (int i = 0; i < m_Group_SelectButton.Length; ++i)
			{
				if (i.Equals(1))
				{
					m_Group_SelectButton[i].SetActive(true);
				}
				else
				{
					m_Group_SelectButton[i].SetActive(false);
				}
			}
			SetInfo_Resource();
		}
	}
	/// <summary>
	/// Button handler with the same effect as Set_Diamond, plus the touch sound.
	/// </summary>
	public void OnButton_Diamond()
	{
		SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_Touch);
		if (m_Button_Diamond.activeSelf == false)
		{
			for (int i = 0; i < m_Group_SelectButton.Length; ++i)
			{
				if (i.Equals(0))
				{
					m_Group_SelectButton[i].SetActive(true);
				}
				else
				{
					m_Group_SelectButton[i].SetActive(false);
				}
			}
			SetInfo_Diamond();
		}
	}
	/// <summary>
	/// Button handler with the same effect as Set_Honor, plus the touch sound.
	/// </summary>
	public void OnButton_Honor()
	{
		SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_Touch);
		if (m_Button_Honor.activeSelf == false)
		{
			for (int i = 0; i < m_Group_SelectButton.Length; ++i)
			{
				if (i.Equals(2))
				{
					m_Group_SelectButton[i].SetActive(true);
				}
				else
				{
					m_Group_SelectButton[i].SetActive(false);
				}
			}
			SetInfo_Honor();
		}
	}

	//------------------------------------------------------------------------------
	public void OnButton_GachaInfo()
	{
		UI.SetVisiblePanel<UIPanel_Percent>(true);
	}

	//------------------------------------------------------------------------------
	public override void OnButtonClose()
	{
		// In every branch the shop hides itself only once its target panel is found, so a failed
		// lookup leaves the shop on screen.
		SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_Cancel);

		if (m_Back_PVPLobby == true)
		{
			UI.GetPanel<UIPanel_PVPBattleLobby>(delegate (UIPanel_PVPBattleLobby panel)
			{
				if (panel != null)
				{
					SetVisible(false);
					panel.SetOnFlagEffect();
				}
			});
		}
		else
		{
			// A panel queued before the shop opened takes priority over the main UI.
			UI_Panel prevPanel = UI.PopQueuePanel();
			if (prevPanel != null)
			{
				prevPanel.SetVisible(true);
				SetVisible(false);
			}
			else
			{
				UI.SetVisiblePanel<UIPanel_MainUI>(true, delegate (UIPanel_MainUI panel)
				{
					if (panel != null)
					{
						SetVisible(false);
					}
				});
			}
		}
	}

	/// <summary>
	/// Event buttons 1 to 6 highlight groups 3 to 8 and list the categories in m_EventShopCode
	/// slots 0 to 5. Only the first three play the touch sound.
	/// </summary>
	public void OnButton_PackageShop_1()
	{
		SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_Touch);

		for (int i = 0; i < m_Group_SelectButton.Length; ++i)
		{
			if (i.Equals(3))
			{
				m_Group_SelectButton[i].SetActive(true);
			}
			else
			{
				m_Group_SelectButton[i].SetActive(false);
			}
		}
		SetInfo_EventShop(m_EventShopCode[0]);
	}

	public void OnButton_PackageShop_2()
	{
		SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_Touch);

		for (int i = 0; i < m_Group_SelectButton.Length; ++i)
		{
			if (i.Equals(4))
			{
				m_Group_SelectButton[i].SetActive(true);
			}
			else
			{
				m_Group_SelectButton[i].SetActive(false);
			}
		}
		SetInfo_EventShop(m_EventShopCode[1]);
	}

	public void OnButton_PackageShop_3()
	{
		SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_Touch);

		for (int i = 0; i < m_Group_SelectButton.Length; ++i)
		{
			if (i.Equals(5))
			{
				m_Group_SelectButton[i].SetActive(true);
			}
			else
			{
				m_Group_SelectButton[i].SetActive(false);
			}
		}
		SetInfo_EventShop(m_EventShopCode[2]);
	}

	public void OnButton_PackageShop_4()
	{
		for (int i = 0; i < m_Group_SelectButton.Length; ++i)
		{
			if (i.Equals(6))
			{
				m_Group_SelectButton[i].SetActive(true);
			}
			else
			{
				m_Group_SelectButton[i].SetActive(false);
			}
		}
		SetInfo_EventShop(m_EventShopCode[3]);
	}

	public void OnButton_PackageShop_5()
	{
		for (int i = 0; i < m_Group_SelectButton.Length; ++i)
		{
			if (i.Equals(7))
			{
				m_Group_SelectButton[i].SetActive(true);
			}
			else
			{
				m_Group_SelectButton[i].SetActive(false);
			}
		}
		SetInfo_EventShop(m_EventShopCode[4]);
	}

	public void OnButton_PackageShop_6()
	{
		for (int i = 0; i < m_Group_SelectButton.Length; ++i)
		{
			if (i.Equals(8))
			{
				m_Group_SelectButton[i].SetActive(true);
			}
			else
			{
				m_Group_SelectButton[i].SetActive(false);
			}
		}
		SetInfo_EventShop(m_EventShopCode[5]);
	}

	/// <summary>
	/// Opens the withdraw panel and calls SetWithdraw on it once it is available.
	/// </summary>
	public void OnButton_KoreaShopButton()
	{
		UI.SetVisiblePanel<UIPanel_Withdraw>(true, delegate (UIPanel_Withdraw panel)
		{
			if (panel != null)
			{
				panel.SetWithdraw();
			}
		});
	}
}
