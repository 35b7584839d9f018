/*
 * Drives a deck-editing screen with three reusable grids listing owned heroes, units and crests,
 * one shown at a time, next to a deck-info child built from a prefab that reports which deck is
 * being edited. Grid contents come from DataManager lists, and hero and unit lists are sorted by
 * the OptionManager sort key and direction before one cell per entry is added. The slot insert and
 * put methods edit the current RecvDeckInfo in place, refresh the deck-info child and rebuild the
 * active grid so the marks follow the deck. Both save paths check every deck for an empty hero
 * slot or an empty unit list before sending a packet, and Recv_SaveDeck handles the reply using
 * the flag stored by OnButton_SaveDeck.
 */
using UnityEngine;

public class UIPanel_DeckMode : UI_Panel
{
	/// <summary>
	/// Grid components looked up from the m_Object_*Grid objects in OnAwake; each SetData_* call
	/// clears and refills one of them.
	/// </summary>
	UIReuseGrid m_HeroGrid;
	UIReuseGrid m_UnitGrid;
	UIReuseGrid m_CrestGrid;

	public UIPanel m_ScrollView;
	public GameObject m_Object_HeroGrid;
	public GameObject m_Object_UnitGrid;
	public GameObject m_Object_CrestGrid;
	public GameObject m_Group_Sort_UP;
	public GameObject m_Group_Sort_Down;
	public GameObject m_Group_Sort_Hero;
	public GameObject m_Group_Sort_Unit;
	public GameObject[] m_Object_Hero_SortCheck;
	public GameObject[] m_Object_Unit_SortCheck;
	public GameObject[] m_Button_Top;
	public Transform m_DeckInfo_Transform;
	public GameObject m_DeckInfo_Prefabs;

	/// <summary>
	/// Created from m_DeckInfo_Prefabs the first time RefreshSetting runs and stays null until the
	/// CreateObject callback fires, so readers fall back to deck index 0 or skip the refresh while
	/// it is null.
	/// </summary>
	UI_DeckInfo m_DeckInfo;
	public UILabel m_Label_Sort;

	/// <summary>
	/// RefreshSetting does nothing while this is false; only OnInvalidate sets it to true.
	/// </summary>
	bool m_isInvalidateState = false;
	/// <summary>
	/// Holds the isNext argument of the last OnButton_SaveDeck call, because Recv_SaveDeck runs
	/// later on the server reply and needs it to choose the index it passes on.
	/// </summary>
	bool m_SaveISNext = false;

	/// <summary>
	/// Registers the panel with UI and caches the three grid components; the null checks stop a
	/// repeated call from looking them up again.
	/// </summary>
	protected override void OnAwake()
	{
		UI.AddPanel(this);

		EnableFade(0.0f, 0.15f);

		if (m_HeroGrid == null)
		{
			m_HeroGrid = m_Object_HeroGrid.GetComponent<UIReuseGrid>();
		}

		if (m_UnitGrid == null)
		{
			m_UnitGrid = m_Object_UnitGrid.GetComponent<UIReuseGrid>();
		}

		if (m_CrestGrid == null)
		{
			m_CrestGrid = m_Object_CrestGrid.GetComponent<UIReuseGrid>();
		}
	}

	/// <summary>
	/// Sets the refresh flag and refreshes at once only when the panel is visible; otherwise the
	/// flag stays set until RefreshSetting runs.
	/// </summary>
	protected override void OnInvalidate()
	{
		m_isInvalidateState = true;

		if (IsVisible() == true)
		{
			RefreshSetting();
		}
	}

	/// <summary>
	/// Each enable hides all three grids and clears the flag before calling Invalidate, so
	/// RefreshSetting runs only after OnInvalidate sets the flag again.
	/// </summary>
	private void OnEnable()
	{
		m_Object_HeroGrid.gameObject.SetActive(false);
		m_Object_UnitGrid.gameObject.SetActive(false);
		m_Object_CrestGrid.gameObject.SetActive(false);
		m_isInvalidateState = false;
		Invalidate();
	}

	/// <summary>
	/// Returns the panel to the hero tab. The hero grid is activated first so that Reset_Sort and
	/// SetSort take their hero branches.
	/// </summary>
	void RefreshSetting()
	{
		if (m_isInvalidateState == false) return;

		m_Object_HeroGrid.gameObject.SetActive(true);
		m_Object_UnitGrid.gameObject.SetActive(false);
		m_Object_CrestGrid.gameObject.SetActive(false);

		// Reset_Sort can already rebuild the hero grid through SetSort when the stored key matches
		// a checkmark. The SetSort below rebuilds it again, so the grid is filled even when no
		// checkmark matches.
		Reset_Sort();

		m_Button_Top[0].SetActive(true);
		m_Button_Top[1].SetActive(false);
		m_Button_Top[2].SetActive(false);

		SetSort();

		// On the first run the deck-info child is created asynchronously behind the loading
		// indicator and filled in the callback. Later runs fill the existing child straight away.
		if (m_DeckInfo == null)
		{
			UI.OpenIndicator();

			StartCoroutine(CommonDefine.CreateObject(m_DeckInfo_Prefabs, m_DeckInfo_Transform, delegate (GameObject asset)
			{
				m_DeckInfo = asset.GetComponent<UI_DeckInfo>();
				m_DeckInfo.SetDeckInfo();
				UI.CloseIndicator();
			}));
		}
		else
		{
			m_DeckInfo.SetDeckInfo();
		}

		// GetPanel hands its result to a callback, so the null check happens there. A visible PVP
		// matching panel is told SetPanelChange_Main(false).
		UI.GetPanel<UIPanel_PVPBattleMatching>(delegate (UIPanel_PVPBattleMatching panel)
		{
			if(panel != null && panel.IsVisible())
			{
				panel.SetPanelChange_Main(false);
			}
		});
	}

	/// <summary>
	/// Rebuilds whichever grid object is active, checked in hero, unit, crest order. Hero and unit
	/// rebuilds pass resetList true. Nothing happens if no grid is active.
	/// </summary>
	void SetSort()
	{
		if (m_Object_HeroGrid.activeSelf == true)
		{
			SetData_Hero(true);
		}
		else if (m_Object_UnitGrid.activeSelf == true)
		{
			SetData_Unit(true);
		}
		else if (m_Object_CrestGrid.activeSelf == true)
		{
			SetData_Crest();
		}
	}

	/// <summary>
	/// Gives the deck-info child's deck index, or 0 while the child has not been created yet.
	/// </summary>
	public int GetViewDeckIndex()
	{
		int nResult = 0;

		if (m_DeckInfo != null)
		{
			nResult = m_DeckInfo.GetDeckIndex();
		}

		return nResult;
	}

	/// <summary>
	/// Redraws the active grid's cells through RefreshList without adding or removing items.
	/// </summary>
	public void RefreshList()
	{
		if (m_Object_HeroGrid.activeSelf == true)
		{
			m_HeroGrid.RefreshList();
		}
		else if (m_Object_UnitGrid.activeSelf == true)
		{
			m_UnitGrid.RefreshList();
		}
		else if (m_Object_CrestGrid.activeSelf == true)
		{
			m_CrestGrid.RefreshList();
		}
	}

	/// <summary>
	/// Shows the hero tab and grid, then sorts the hero list by OptionManager.Sort_DeckMode_Hero in
	/// the stored direction: 0 enchant, 1 type, 2 race. Any other key leaves the list in its
	/// current order. Each hero whose m_nCode equals heroCode is marked as selected; callers pass
	/// -1 when no hero should be marked.
	/// </summary>
	public void SetData_Hero(bool resetList, long heroCode = -1l)
	{
		m_Button_Top[0].SetActive(true);
		m_Button_Top[1].SetActive(false);
		m_Button_Top[2].SetActive(false);

		m_HeroGrid.gameObject.SetActive(true);
		m_UnitGrid.gameObject.SetActive(false);
		m_CrestGrid.gameObject.SetActive(false);

		DataManager.Instance.m_RecvHeroData.CheckIsUse();

		// The direction flag picks which of the two direction groups is visible. The buttons
		// inside them flip the flag through OnButton_Sort_UP and OnButton_Sort_Down.
		if (OptionManager.Sort_DeckMode_Hero_UP == true)
		{
			m_Group_Sort_UP.SetActive(true);
			m_Group_Sort_Down.SetActive(false);
		}
		else
		{
			m_Group_Sort_UP.SetActive(false);
			m_Group_Sort_Down.SetActive(true);
		}

		if (OptionManager.Sort_DeckMode_Hero.Equals(0) == true)
		{
			DataManager.Instance.m_RecvHeroData.SetSort_Enchant(OptionManager.Sort_DeckMode_Hero_UP, false);
		}
		else if (OptionManager.Sort_DeckMode_Hero.Equals(1) == true)
		{
			DataManager.Instance.m_RecvHeroData.SetSort_Type(OptionManager.Sort_DeckMode_Hero_UP, false);
		}
		else if (OptionManager.Sort_DeckMode_Hero.Equals(2) == true)
		{
			DataManager.Instance.m_RecvHeroData.SetSort_Race(OptionManager.Sort_DeckMode_Hero_UP, false);
		}

		// ClearItem(false) empties the grid before the refill. Each cell gets its list index i,
		// which matches the sorted order, and the current hero sort key.
		m_HeroGrid.ClearItem(false);
		for (int i = 0; i < DataManager.Instance.m_RecvHeroData.GetListRecvHeroInfoCount(); ++i)
		{
			RecvHeroInfo heroData = DataManager.Instance.m_RecvHeroData.GetListRecvHeroInfo(i);
			bool select = heroData.m_nCode.Equals(heroCode);


			UIListItem_HeroCellData cellData = new UIListItem_HeroCellData(i, heroData, select, OptionManager.Sort_DeckMode_Hero);

			m_HeroGrid.AddItem(cellData, resetList);
		}

		// UpdateAllCellData runs once, after every item has been added.
		m_HeroGrid.UpdateAllCellData();

		return;
	}

	/// <summary>
	/// Same flow as SetData_Hero for units. The sort keys are 0 level, 1 type, 2 cost and 3 race,
	/// each using the unit direction flag, and unitCode marks the selected cell.
	/// </summary>
	public void SetData_Unit(bool resetList, long unitCode = -1l)
	{
		m_Button_Top[0].SetActive(false);
		m_Button_Top[1].SetActive(true);
		m_Button_Top[2].SetActive(false);

		m_UnitGrid.gameObject.SetActive(true);
		m_HeroGrid.gameObject.SetActive(false);
		m_CrestGrid.gameObject.SetActive(false);

		DataManager.Instance.m_RecvUnitData.CheckIsUse();

		if (OptionManager.Sort_DeckMode_Unit_UP == true)
		{
			m_Group_Sort_UP.SetActive(true);
			m_Group_Sort_Down.SetActive(false);
		}
		else
		{
			m_Group_Sort_UP.SetActive(false);
			m_Group_Sort_Down.SetActive(true);
		}

		if (OptionManager.Sort_DeckMode_Unit.Equals(0) == true)
		{
			DataManager.Instance.m_RecvUnitData.SetSort_Level(OptionManager.Sort_DeckMode_Unit_UP);
		}
		else if (OptionManager.Sort_DeckMode_Unit.Equals(1) == true)
		{
			DataManager.Instance.m_RecvUnitData.SetSort_Type(OptionManager.Sort_DeckMode_Unit_UP);
		}
		else if (OptionManager.Sort_DeckMode_Unit.Equals(2) == true)
		{
			DataManager.Instance.m_RecvUnitData.SetSort_Cost(OptionManager.Sort_DeckMode_Unit_UP);
		}
		else if (OptionManager.Sort_DeckMode_Unit.Equals(3) == true)
		{
			DataManager.Instance.m_RecvUnitData.SetSort_Race(OptionManager.Sort_DeckMode_Unit_UP);
		}

		m_UnitGrid.ClearItem(false);
		for (int i = 0; i < DataManager.Instance.m_RecvUnitData.GetListRecvUnitInfoCount(); ++i)
		{
			RecvUnitInfo unitData = DataManager.Instance.m_RecvUnitData.GetListRecvUnitInfo(i);
			bool select = unitData.m_nCode.Equals(unitCode);


			UIListItem_UnitCellData cellData = new UIListItem_UnitCellData(i, unitData, select, OptionManager.Sort_DeckMode_Unit);

			m_UnitGrid.AddItem(cellData, resetList);
		}

		m_UnitGrid.UpdateAllCellData();

		return;
	}

	/// <summary>
	/// Crests have no sort key or direction: the grid is refilled in DataManager order with
	/// resetList always false, and the top buttons are left as they are.
	/// </summary>
	public void SetData_Crest(long crestCode = -1l)
	{
		m_CrestGrid.gameObject.SetActive(true);
		m_UnitGrid.gameObject.SetActive(false);
		m_HeroGrid.gameObject.SetActive(false);

		DataManager.Instance.m_RecvCrestData.CheckIsUse();

		m_CrestGrid.ClearItem(false);
		for (int i = 0; i < DataManager.Instance.m_RecvCrestData.GetListRecvCrestInfoCount(); ++i)
		{
			RecvCrestInfo crestData = DataManager.Instance.m_RecvCrestData.GetListRecvCrestInfo(i);
			bool select = crestData.m_nCode.Equals(crestCode);


			UIListItem_CrestCellData cellData = new UIListItem_CrestCellData(i, crestData, select);

			m_CrestGrid.AddItem(cellData, false);
		}

		m_CrestGrid.UpdateAllCellData();

		return;
	}

	/// <summary>
	/// Hands the call straight to the deck-info child, which must already exist.
	/// </summary>
	public void RefreshDeckInfo(bool lastDeck)
	{
		m_DeckInfo.RefreshDeckInfo(lastDeck);
	}

	/// <summary>
	/// Toggles a hero in the current deck's hero slots and returns true only when the hero fills an
	/// empty slot. If the same m_nCode is already in a slot, that slot is cleared to 0 and false is
	/// returned. If another hero has the same base code, toast 20037 is shown and false is
	/// returned. If no empty slot exists, or there is no deck, toast 20018 is shown and false is
	/// returned.
	/// </summary>
	public bool SetDeckEdit_SlotInsert_Hero(RecvHeroInfo data)
	{
		int deckIndex = 0;

		if (m_DeckInfo != null)
		{
			deckIndex = m_DeckInfo.GetDeckIndex();
		}

		// returnValue stays true only while nothing has been changed or refused; a true value at
		// the end shows toast 20018.
		bool returnValue = true;
		bool checkSame = false;
		RecvDeckInfo deckInfo = DataManager.Instance.m_RecvDeckData.GetListRecvDeckInfo(deckIndex);
		if (deckInfo != null)
		{
			// Slot IDs are resolved through the hero data, so slots holding 0, or an ID with no
			// entry, give null and are skipped in this pass.
			for (int i = 0; i < deckInfo.m_ListHeroTableID.Count; ++i)
			{
				RecvHeroInfo checkHero = DataManager.Instance.m_RecvHeroData.GetRecvHeroInfo(deckInfo.m_ListHeroTableID[i]);

				if (checkHero != null)
				{
					if (checkHero.m_nCode.Equals(data.m_nCode) == true)
					{
						checkSame = true;
						returnValue = false;
						deckInfo.SetChangeHeroTable(i, 0);
						if (m_DeckInfo != null)
						{
							m_DeckInfo.RefreshDeckInfo_Hero(deckIndex);
						}

						SetData_Hero(false, -1);
						break;
					}
					else if (checkHero.GetData_BaseCode().Equals(data.GetData_BaseCode()) == true)
					{
						checkSame = true;
						returnValue = false;
						UI.OpenToastNotice(20037);
						break;
					}
				}
			}

			// Runs only when no clash was found. The break makes the hero take the lowest slot
			// that holds 0.
			if (checkSame == false)
			{
				for (int i = 0; i < deckInfo.m_ListHeroTableID.Count; ++i)
				{
					if (deckInfo.m_ListHeroTableID[i].Equals(0) == true)
					{
						returnValue = false;
						deckInfo.SetChangeHeroTable(i, data.m_nCode);
						if (m_DeckInfo != null)
						{
							m_DeckInfo.RefreshDeckInfo_Hero(deckIndex);
						}
						break;
					}
				}
			}
		}

		// Rebuilds the hero list after CheckIsUse with no code marked, so the cells match the
		// edited deck on every path, including the refused ones.
		SetData_Hero(false, -1);

		if (returnValue == true)
		{
			UI.OpenToastNotice(20018);
		}
		// Example: slots [12, 0, 0] and hero 34 with a new base code. No clash is found, 34 goes
		// into slot 1, returnValue becomes false and checkSame stays false, so true is returned.
		if (returnValue == false && checkSame == false)
			return true;
		else
			return false;
	}

	/// <summary>
	/// Clears the first slot whose ID equals the hero's code to 0, switching to the hero tab first
	/// if needed. The deck-info child and hero grid are refreshed even when no slot matched.
	/// </summary>
	public void SetDeckEdit_SlotPut_Hero(RecvHeroInfo data)
	{
		if (m_Object_HeroGrid.activeSelf == false)
		{
			OnButton_Hero();
		}

		int deckIndex = 0;

		if (m_DeckInfo != null)
		{
			deckIndex = m_DeckInfo.GetDeckIndex();
		}

		RecvDeckInfo deckInfo = DataManager.Instance.m_RecvDeckData.GetListRecvDeckInfo(deckIndex);
		if (deckInfo != null)
		{
			for (int i = 0; i < deckInfo.m_ListHeroTableID.Count; ++i)
			{
				if (deckInfo.m_ListHeroTableID[i].Equals(data.m_nCode) == true)
				{
					deckInfo.SetChangeHeroTable(i, 0);
					break;
				}
			}
		}

		if (m_DeckInfo != null)
		{
			m_DeckInfo.RefreshDeckInfo_Hero(deckIndex);
		}

		SetData_Hero(false, -1);
	}

	/// <summary>
	/// Toggles a unit. If its code is already in the deck's unit list, SetDeckEdit_SlotPut_Unit
	/// takes it out. Otherwise a DeckUnitInfo is added with the code and 1, provided the list is
	/// shorter than GetDeckUnitSlotCount. A full list shows toast 20019 and returns before anything
	/// else changes.
	/// </summary>
	public void SetDeckEdit_SlotInsert_Unit(RecvUnitInfo data)
	{
		int deckIndex = 0;

		if (m_DeckInfo != null)
		{
			deckIndex = m_DeckInfo.GetDeckIndex();
		}

		RecvDeckInfo deckInfo = DataManager.Instance.m_RecvDeckData.GetListRecvDeckInfo(deckIndex);

		if (deckInfo != null)
		{
			long sellect = data.m_nCode;

			bool check = false;

			for (int i = 0; i < deckInfo.m_ListUnitInfo.Count; ++i)
			{
				if (deckInfo.m_ListUnitInfo[i].unitCode.Equals(sellect) == true)
				{
					check = true;
					// If the owned unit data has no entry for the code, check stays true and
					// nothing is removed; only the zero-code compaction below still runs.
					RecvUnitInfo checkUnit = DataManager.Instance.m_RecvUnitData.GetRecvUnitInfo(sellect);
					if (checkUnit != null)
					{
						SetDeckEdit_SlotPut_Unit(i, checkUnit);
					}
					break;
				}
			}

			if (check == false)
			{
				// Example: with a slot count of 8 and 8 entries already present, 8 < 8 fails and
				// the toast is shown.
				if (deckInfo.m_ListUnitInfo.Count < CommonDefine.CommonInfo.GetDeckUnitSlotCount())
				{
					deckInfo.m_ListUnitInfo.Add(new DeckUnitInfo(sellect, 1));
				}
				else
				{
					UI.OpenToastNotice(20019);
					return;
				}
			}

			// The loop walks backwards so RemoveAt never shifts an entry that has not been checked
			// yet. Every zero-code entry is dropped, which keeps the list dense.
			for (int i = deckInfo.m_ListUnitInfo.Count - 1; i >= 0; --i)
			{
				if (deckInfo.m_ListUnitInfo[i].unitCode.Equals(0) == true)
				{
					deckInfo.m_ListUnitInfo.RemoveAt(i);
				}
			}

			if (m_DeckInfo != null)
			{
				m_DeckInfo.RefreshDeckInfo_Unit(deckIndex);
			}

			SetData_Unit(false, -1);
		}
	}

	/// <summary>
	/// Zeroes every entry whose code matches, compacts the list, and, when something matched,
	/// refreshes the deck-info child and rebuilds the active grid. The return value says whether
	/// any entry matched.
	/// </summary>
	public bool SetDeckEdit_SlotPut_Unit(int index, RecvUnitInfo data)
	{
		if (m_Object_UnitGrid.activeSelf == false)
		{
			// OnButton_Unit rebuilds the unit grid and activates it, so the SetSort below rebuilds
			// units.
			OnButton_Unit();
		}

		int deckIndex = 0;

		if (m_DeckInfo != null)
		{
			deckIndex = m_DeckInfo.GetDeckIndex();
		}

		RecvDeckInfo deckInfo = DataManager.Instance.m_RecvDeckData.GetListRecvDeckInfo(deckIndex);
		bool checkChange = false;

		// There is no break here, so every copy of the code is cleared. Example: [5, 7, 5] with
		// code 5 becomes [0, 7, 0], and the next loop compacts it to [7].
		for (int i = 0; i < deckInfo.m_ListUnitInfo.Count; ++i)
		{
			if (deckInfo.m_ListUnitInfo[i].unitCode.Equals(data.m_nCode) == true)
			{
				deckInfo.m_ListUnitInfo[i].SetData(0,0);
				checkChange = true;
			}
		}

		for (int i = deckInfo.m_ListUnitInfo.Count - 1; i >= 0; --i)
		{
			if (deckInfo.m_ListUnitInfo[i].unitCode.Equals(0) == true)
			{
				deckInfo.m_ListUnitInfo.RemoveAt(i);
			}
		}

		if (checkChange == true)
		{
			if (m_DeckInfo != null)
			{
				m_DeckInfo.RefreshDeckInfo_Unit(deckIndex);
			}
			SetSort();
		}

		return checkChange;
	}

	public bool SetDeckEdit_SlotInsert_Crest(RecvCrestInfo data)
	{
		int deckIndex = 0;

		if (m_DeckInfo != null)
		{
			deckIndex = m_DeckInfo.GetDeckIndex();
		}

		RecvDeckInfo deckInfo = DataManager.Instance.m_RecvDeckData.GetListRecvDeckInfo(deckIndex);

		bool returnValue = true;
		bool checkCrest = false;

		if (deckInfo != null)
		{
			SetData_Crest();
		}


		if (returnValue == true)
		{
			if (checkCrest == true)
			{
				UI.OpenMessageBox(10000, 20021);
			}
			else
			{
				UI.OpenMessageBox(10000, 20022);
			}
		}
		else
		{
			WebPacketManager.Instance.Send_Packet_SaveCrest(deckInfo);
		}
		return checkCrest;
	}

	/// <summary>
	/// Switches to the crest tab if needed, refreshes the deck-info crest view and the crest cells,
	/// then sends the current deck in a save-crest packet.
	/// </summary>
	public void SetDeckEdit_SlotPut_Crest(RecvCrestInfo data)
	{
		if (m_Object_CrestGrid.activeSelf == false)
		{
			OnButton_Crest();
		}

		int deckIndex = 0;

		if (m_DeckInfo != null)
		{
			deckIndex = m_DeckInfo.GetDeckIndex();
		}

		RecvDeckInfo deckInfo = DataManager.Instance.m_RecvDeckData.GetListRecvDeckInfo(deckIndex);

		if (m_DeckInfo != null)
		{
			m_DeckInfo.RefreshDeckInfo_Crest(deckIndex);
		}

		m_CrestGrid.UpdateAllCellData();

		WebPacketManager.Instance.Send_Packet_SaveCrest(deckInfo);
	}

	/// <summary>
	/// Always plays the touch sound. The hero grid is rebuilt with resetList true only when the
	/// hero top button is not already active. Reset_Sort runs in both cases, closing the sort
	/// popups and resyncing the checkmarks and label.
	/// </summary>
	public void OnButton_Hero()
	{
		SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_Touch);
		if (m_Button_Top[0].activeSelf == false)
		{
			for (int i = 0; i < m_Button_Top.Length; ++i)
			{
				m_Button_Top[i].SetActive(i.Equals(0) ? true : false);
			}
			SetData_Hero(true);
		}
		Reset_Sort();
	}

	/// <summary>
	/// Unit version of OnButton_Hero, keyed on top button 1.
	/// </summary>
	public void OnButton_Unit()
	{
		SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_Touch);
		if (m_Button_Top[1].activeSelf == false)
		{
			for (int i = 0; i < m_Button_Top.Length; ++i)
			{
				m_Button_Top[i].SetActive(i.Equals(1) ? true : false);
			}
			SetData_Unit(true);
		}
		Reset_Sort();
	}

	/// <summary>
	/// Unlike the hero and unit buttons, this rebuilds the crest grid on every press and skips
	/// Reset_Sort.
	/// </summary>
	public void OnButton_Crest()
	{
		SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_Touch);
		for (int i = 0; i < m_Button_Top.Length; ++i)
		{
			m_Button_Top[i].SetActive(i.Equals(2) ? true : false);
		}
		SetData_Crest();
	}

	/// <summary>
	/// During a tutorial, or while the PVP matching panel is visible, this only closes the panel.
	/// Otherwise it blocks the save with a message box if any deck has an empty hero slot (text
	/// 20040) or no units (text 20087), with that deck's m_nDeckID formatted in. If both checks
	/// pass, the deck-info child's name is written into the current deck before
	/// Send_Packet_SetDeck.
	/// </summary>
	public void OnButton_Save()
    {
        if (TutorialManager.Get() != null && TutorialManager.Get().isPlay())
        {
            OnButtonClose();
            return;
        }

        if (UI.IsVisiblePanel<UIPanel_PVPBattleMatching>() == true)
        {
            OnButtonClose();
            return;
        }

		// deckError holds a deck ID, and 0 means no error, so real deck IDs must be non-zero. The
		// break leaves only the inner loop, so the last deck with an empty hero slot is reported.
		// Example: decks 1 and 3 each holding a 0 slot give deckError 3.
		int deckError = 0;
        for (int j = 0; j < DataManager.Instance.m_RecvDeckData.GetListRecvDeckInfoCount(); ++j)
        {
            for (int i = 0; i < DataManager.Instance.m_RecvDeckData.GetListRecvDeckInfo(j).m_ListHeroTableID.Count; ++i)
            {
                if (DataManager.Instance.m_RecvDeckData.GetListRecvDeckInfo(j).m_ListHeroTableID[i].Equals(0) == true)
                {
					deckError = DataManager.Instance.m_RecvDeckData.GetListRecvDeckInfo(j).m_nDeckID;
                    break;
                }
            }
        }
        
        if( deckError.Equals(0) == false)
        {
            UI.OpenMessageBox(10000, string.Format(LocalizationManager.Instance.GetTextValue(20040), deckError), true, true);
			return;
        }

        // This loop breaks out of the deck loop itself, so the first deck with an empty unit list
        // is the one reported.
        for (int j = 0; j < DataManager.Instance.m_RecvDeckData.GetListRecvDeckInfoCount(); ++j)
        {
            if (DataManager.Instance.m_RecvDeckData.GetListRecvDeckInfo(j).m_ListUnitInfo.Count <= 0)
            {
                deckError = DataManager.Instance.m_RecvDeckData.GetListRecvDeckInfo(j).m_nDeckID;
                break;
            }
        }

        if (deckError.Equals(0) == false)
        {
            UI.OpenMessageBox(10000, string.Format(LocalizationManager.Instance.GetTextValue(20087), deckError), true, false);
            return;
        }

        int deckIndex = 0;

        if (m_DeckInfo != null)
        {
            deckIndex = m_DeckInfo.GetDeckIndex();
        }

        RecvDeckInfo deckInfo = DataManager.Instance.m_RecvDeckData.GetListRecvDeckInfo(deckIndex);

        if (deckInfo != null)
        {
            if (m_DeckInfo != null)
            {
                deckInfo.SetDeckName(m_DeckInfo.GetData_DeckName());
            }

            WebPacketManager.Instance.Send_Packet_SetDeck(deckInfo);
        }
    }

	/// <summary>
	/// Runs the same two checks as OnButton_Save but sends the deck at the given index with
	/// Send_Packet_SaveDeck, and during a tutorial it returns without closing. m_SaveISNext is
	/// stored before any early return, so it always reflects the latest call.
	/// </summary>
	public void OnButton_SaveDeck(int deckIndex, bool isNext)
	{
		m_SaveISNext = isNext;

		if (TutorialManager.Get() != null && TutorialManager.Get().isPlay())
		{
			return;
		}

		int deckError = 0;
		for (int j = 0; j < DataManager.Instance.m_RecvDeckData.GetListRecvDeckInfoCount(); ++j)
		{
			for (int i = 0; i < DataManager.Instance.m_RecvDeckData.GetListRecvDeckInfo(j).m_ListHeroTableID.Count; ++i)
			{
				if (DataManager.Instance.m_RecvDeckData.GetListRecvDeckInfo(j).m_ListHeroTableID[i].Equals(0) == true)
				{
					deckError = DataManager.Instance.m_RecvDeckData.GetListRecvDeckInfo(j).m_nDeckID;
					break;
				}
			}
		}

		if (deckError.Equals(0) == false)
		{
			UI.OpenMessageBox(10000, string.Format(LocalizationManager.Instance.GetTextValue(20040), deckError), true, true);
			return;
		}

		for (int j = 0; j < DataManager.Instance.m_RecvDeckData.GetListRecvDeckInfoCount(); ++j)
		{
			if (DataManager.Instance.m_RecvDeckData.GetListRecvDeckInfo(j).m_ListUnitInfo.Count <= 0)
			{
				deckError = DataManager.Instance.m_RecvDeckData.GetListRecvDeckInfo(j).m_nDeckID;
				break;
			}
		}

		if (deckError.Equals(0) == false)
		{
			UI.OpenMessageBox(10000, string.Format(LocalizationManager.Instance.GetTextValue(20087), deckError), true, false);
			return;
		}

		RecvDeckInfo deckInfo = DataManager.Instance.m_RecvDeckData.GetListRecvDeckInfo(deckIndex);
		if( deckInfo != null)
        {
            WebPacketManager.Instance.Send_Packet_SaveDeck(deckInfo);
        }
	}

	/// <summary>
	/// With m_SaveISNext set, deckIndex goes to SaveAfterDeckInfo unchanged; otherwise deckIndex
	/// minus 2 is passed, so 3 becomes 1. The deck-info child must exist.
	/// </summary>
	public void Recv_SaveDeck(int deckIndex)
	{
		if( m_SaveISNext == true)
        {
			m_DeckInfo.SaveAfterDeckInfo(deckIndex);
        }
		else
        {
			m_DeckInfo.SaveAfterDeckInfo(deckIndex - 2);
        }
    }

	/// <summary>
	/// Plays the cancel sound, shows the main UI panel, then hides this one.
	/// </summary>
	public override void OnButtonClose()
	{
        SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_Cancel);
        UI.SetVisiblePanel<UIPanel_MainUI>(true);
		SetVisible(false);	
	}

	/// <summary>
	/// Acts only while the up group is showing. It sets the active tab's direction flag to false
	/// and rebuilds through SetSort, which then shows the down group. On the crest tab no flag
	/// changes, but SetSort still rebuilds the crests.
	/// </summary>
	public void OnButton_Sort_UP()
	{
		SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_Touch);
		if (m_Group_Sort_UP.activeSelf == true)
		{
			if (m_Object_HeroGrid.activeSelf == true)
			{
				OptionManager.Sort_DeckMode_Hero_UP = false;
			}
			else if(m_Object_UnitGrid.activeSelf == true)
			{
				OptionManager.Sort_DeckMode_Unit_UP = false;
			}

			SetSort();
		}
	}

	/// <summary>
	/// Mirror of OnButton_Sort_UP: while the down group is showing, it sets the active tab's flag
	/// to true.
	/// </summary>
	public void OnButton_Sort_Down()
	{
		SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_Touch);
		if (m_Group_Sort_Down.activeSelf == true)
		{
			if (m_Object_HeroGrid.activeSelf == true)
			{
				OptionManager.Sort_DeckMode_Hero_UP = true;
			}
			else if(m_Object_UnitGrid.activeSelf == true)
			{
				OptionManager.Sort_DeckMode_Unit_UP = true;
			}

			SetSort();
		}
	}

	/// <summary>
	/// Closes both sort popups, lights only the checkmark that matches the stored key and sets
	/// m_Label_Sort to that key's text. SetSort runs inside the loop for the matching index, so the
	/// grid is rebuilt once when the key is within the checkmark array. The same key maps to
	/// different text on each tab; for example, key 0 uses 112 for heroes and 113 for units.
	/// </summary>
	void Reset_Sort()
	{
		if (m_Object_HeroGrid.activeSelf == true)
		{
			m_Group_Sort_Hero.SetActive(false);
			m_Group_Sort_Unit.SetActive(false);

			for (int i = 0; i < m_Object_Hero_SortCheck.Length; ++i)
			{
				if (OptionManager.Sort_DeckMode_Hero.Equals(i) == true)
				{
					m_Object_Hero_SortCheck[i].SetActive(true);
					SetSort();
				}
				else
				{
					m_Object_Hero_SortCheck[i].SetActive(false);
				}
			}
			if (OptionManager.Sort_DeckMode_Hero.Equals(0) == true)
			{
				m_Label_Sort.text = LocalizationManager.Instance.GetTextValue(112);
			}
			else if (OptionManager.Sort_DeckMode_Hero.Equals(1) == true)
			{
				m_Label_Sort.text = LocalizationManager.Instance.GetTextValue(110);
			}
			else if (OptionManager.Sort_DeckMode_Hero.Equals(2) == true)
			{
				m_Label_Sort.text = LocalizationManager.Instance.GetTextValue(117);
			}
			else if (OptionManager.Sort_DeckMode_Hero.Equals(3) == true)
			{
				m_Label_Sort.text = LocalizationManager.Instance.GetTextValue(113);
			}
		}
		else if (m_Object_UnitGrid.activeSelf == true)
		{
			m_Group_Sort_Hero.SetActive(false);
			m_Group_Sort_Unit.SetActive(false);

			for (int i = 0; i < m_Object_Unit_SortCheck.Length; ++i)
			{
				if (OptionManager.Sort_DeckMode_Unit.Equals(i) == true)
				{
					m_Object_Unit_SortCheck[i].SetActive(true);
					SetSort();
				}
				else
				{
					m_Object_Unit_SortCheck[i].SetActive(false);
				}
			}
			if (OptionManager.Sort_DeckMode_Unit.Equals(0) == true)
			{
				m_Label_Sort.text = LocalizationManager.Instance.GetTextValue(113);
			}
			else if (OptionManager.Sort_DeckMode_Unit.Equals(1) == true)
			{
				m_Label_Sort.text = LocalizationManager.Instance.GetTextValue(110);
			}
			else if (OptionManager.Sort_DeckMode_Unit.Equals(2) == true)
			{
				m_Label_Sort.text = LocalizationManager.Instance.GetTextValue(114);
			}
			else if (OptionManager.Sort_DeckMode_Unit.Equals(3) == true)
			{
				m_Label_Sort.text = LocalizationManager.Instance.GetTextValue(117);
			}
		}
	}

	/// <summary>
	/// Toggles the sort popup for the active tab. Opening it resyncs the checkmarks and label from
	/// OptionManager without rebuilding the grid. On the crest tab only the sound plays.
	/// </summary>
	public void OnButton_Sort()
	{
		SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_Touch);
		if (m_Object_HeroGrid.activeSelf == true)
		{
			if (m_Group_Sort_Hero.activeSelf == true)
			{
				m_Group_Sort_Hero.SetActive(false);
				m_Group_Sort_Unit.SetActive(false);
			}
			else
			{
				m_Group_Sort_Hero.SetActive(true);
				m_Group_Sort_Unit.SetActive(false);

				for (int i = 0; i < m_Object_Hero_SortCheck.Length; ++i)
				{
					if (i.Equals(OptionManager.Sort_DeckMode_Hero) == true)
					{
						m_Object_Hero_SortCheck[i].SetActive(true);
					}
					else
					{
						m_Object_Hero_SortCheck[i].SetActive(false);
					}
				}

				if (OptionManager.Sort_DeckMode_Hero.Equals(0) == true)
				{
					m_Label_Sort.text = LocalizationManager.Instance.GetTextValue(112);
				}
				else if (OptionManager.Sort_DeckMode_Hero.Equals(1) == true)
				{
					m_Label_Sort.text = LocalizationManager.Instance.GetTextValue(110);
				}
				else if (OptionManager.Sort_DeckMode_Hero.Equals(2) == true)
				{
					m_Label_Sort.text = LocalizationManager.Instance.GetTextValue(117);
				}
				else if (OptionManager.Sort_DeckMode_Hero.Equals(3) == true)
				{
					m_Label_Sort.text = LocalizationManager.Instance.GetTextValue(113);
				}
			}
		}
		else if (m_Object_UnitGrid.activeSelf == true)
		{
			if (m_Group_Sort_Unit.activeSelf == true)
			{
				m_Group_Sort_Hero.SetActive(false);
				m_Group_Sort_Unit.SetActive(false);
			}
			else
			{
				m_Group_Sort_Hero.SetActive(false);
				m_Group_Sort_Unit.SetActive(true);

				for (int i = 0; i < m_Object_Unit_SortCheck.Length; ++i)
				{
					if (i.Equals(OptionManager.Sort_DeckMode_Unit) == true)
					{
						m_Object_Unit_SortCheck[i].SetActive(true);
					}
					else
					{
						m_Object_Unit_SortCheck[i].SetActive(false);
					}
				}
				if (OptionManager.Sort_DeckMode_Unit.Equals(0) == true)
				{
					m_Label_Sort.text = LocalizationManager.Instance.GetTextValue(113);
				}
				else if (OptionManager.Sort_DeckMode_Unit.Equals(1) == true)
				{
					m_Label_Sort.text = LocalizationManager.Instance.GetTextValue(110);
				}
				else if (OptionManager.Sort_DeckMode_Unit.Equals(2) == true)
				{
					m_Label_Sort.text = LocalizationManager.Instance.GetTextValue(114);
				}
				else if (OptionManager.Sort_DeckMode_Unit.Equals(3) == true)
				{
					m_Label_Sort.text = LocalizationManager.Instance.GetTextValue(117);
				}
			}
		}
	}

	/// <summary>
	/// Selects sort key 0 for the active tab. The grid is rebuilt only when the key actually
	/// changes, while the other checkmarks are turned off in every case and both popups close at
	/// the end. OnButton_Sort_2 to OnButton_Sort_4 repeat this for keys 1, 2 and 3.
	/// </summary>
	public void OnButton_Sort_1()
	{
		SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_Touch);
		if (m_Object_HeroGrid.activeSelf == true)
		{
			for (int i = 0; i < m_Object_Hero_SortCheck.Length; ++i)
			{
				if (i.Equals(0) == true)
				{
					if (OptionManager.Sort_DeckMode_Hero.Equals(i) == false)
					{
						OptionManager.Sort_DeckMode_Hero = i;
						m_Object_Hero_SortCheck[i].SetActive(true);
						SetSort();
					}
				}
				else
				{
					m_Object_Hero_SortCheck[i].SetActive(false);
				}
			}

			m_Label_Sort.text = LocalizationManager.Instance.GetTextValue(112);
		}
		else if (m_Object_UnitGrid.activeSelf == true)
		{
			for (int i = 0; i < m_Object_Unit_SortCheck.Length; ++i)
			{
				if (i.Equals(0) == true)
				{
					if (OptionManager.Sort_DeckMode_Unit.Equals(i) == false)
					{
						OptionManager.Sort_DeckMode_Unit = i;
						m_Object_Unit_SortCheck[i].SetActive(true);
						SetSort();
					}
				}
				else
				{
					m_Object_Unit_SortCheck[i].SetActive(false);
				}
			}

			m_Label_Sort.text = LocalizationManager.Instance.GetTextValue(113);
		}


		m_Group_Sort_Hero.SetActive(false);
		m_Group_Sort_Unit.SetActive(false);
	}

	/// <summary>
	/// Key 1 uses label text 110 on both tabs, matching the type sort in SetData_Hero and
	/// SetData_Unit.
	/// </summary>
	public void OnButton_Sort_2()
	{
		SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_Touch);
		if (m_Object_HeroGrid.activeSelf == true)
		{
			for (int i = 0; i < m_Object_Hero_SortCheck.Length; ++i)
			{
				if (i.Equals(1) == true)
				{
					if (OptionManager.Sort_DeckMode_Hero.Equals(i) == false)
					{
						OptionManager.Sort_DeckMode_Hero = i;
						m_Object_Hero_SortCheck[i].SetActive(true);
						SetSort();
					}
				}
				else
				{
					m_Object_Hero_SortCheck[i].SetActive(false);
				}
			}

			m_Label_Sort.text = LocalizationManager.Instance.GetTextValue(110);
		}
		else if (m_Object_UnitGrid.activeSelf == true)
		{
			for (int i = 0; i < m_Object_Unit_SortCheck.Length; ++i)
			{
				if (i.Equals(1) == true)
				{
					if (OptionManager.Sort_DeckMode_Unit.Equals(i) == false)
					{
						OptionManager.Sort_DeckMode_Unit = i;
						m_Object_Unit_SortCheck[i].SetActive(true);
						SetSort();
					}
				}
				else
				{
					m_Object_Unit_SortCheck[i].SetActive(false);
				}
			}

			m_Label_Sort.text = LocalizationManager.Instance.GetTextValue(110);
		}


		m_Group_Sort_Hero.SetActive(false);
		m_Group_Sort_Unit.SetActive(false);
	}

	/// <summary>
	/// Key 2 gives the hero label 117 for the race sort and the unit label 114 for the cost sort.
	/// </summary>
	public void OnButton_Sort_3()
	{
		SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_Touch);
		if (m_Object_HeroGrid.activeSelf == true)
		{
			for (int i = 0; i < m_Object_Hero_SortCheck.Length; ++i)
			{
				if (i.Equals(2) == true)
				{
					if (OptionManager.Sort_DeckMode_Hero.Equals(i) == false)
					{
						OptionManager.Sort_DeckMode_Hero = i;
						m_Object_Hero_SortCheck[i].SetActive(true);
						SetSort();
					}
				}
				else
				{
					m_Object_Hero_SortCheck[i].SetActive(false);
				}
			}

			m_Label_Sort.text = LocalizationManager.Instance.GetTextValue(117);
		}
		else if (m_Object_UnitGrid.activeSelf == true)
		{
			for (int i = 0; i < m_Object_Unit_SortCheck.Length; ++i)
			{
				if (i.Equals(2) == true)
				{
					if (OptionManager.Sort_DeckMode_Unit.Equals(i) == false)
					{
						OptionManager.Sort_DeckMode_Unit = i;
						m_Object_Unit_SortCheck[i].SetActive(true);
						SetSort();
					}
				}
				else
				{
					m_Object_Unit_SortCheck[i].SetActive(false);
				}
			}

			m_Label_Sort.text = LocalizationManager.Instance.GetTextValue(114);
		}


		m_Group_Sort_Hero.SetActive(false);
		m_Group_Sort_Unit.SetActive(false);
	}

	/// <summary>
	/// For heroes, key 3 has a label but no branch in SetData_Hero, so the rebuilt list keeps the
	/// order left by the previous sort. Units sort by race.
	/// </summary>
	public void OnButton_Sort_4()
	{
		SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_Touch);
		if (m_Object_HeroGrid.activeSelf == true)
		{
			for (int i = 0; i < m_Object_Hero_SortCheck.Length; ++i)
			{
				if (i.Equals(3) == true)
				{
					if (OptionManager.Sort_DeckMode_Hero.Equals(i) == false)
					{
						OptionManager.Sort_DeckMode_Hero = i;
						m_Object_Hero_SortCheck[i].SetActive(true);
						SetSort();
					}
				}
				else
				{
					m_Object_Hero_SortCheck[i].SetActive(false);
				}
			}

			m_Label_Sort.text = LocalizationManager.Instance.GetTextValue(113);
		}
		else if (m_Object_UnitGrid.activeSelf == true)
		{
			for (int i = 0; i < m_Object_Unit_SortCheck.Length; ++i)
			{
				if (i.Equals(3) == true)
				{
					if (OptionManager.Sort_DeckMode_Unit.Equals(i) == false)
					{
						OptionManager.Sort_DeckMode_Unit = i;
						m_Object_Unit_SortCheck[i].SetActive(true);
						SetSort();
					}
				}
				else
				{
					m_Object_Unit_SortCheck[i].SetActive(false);
				}
			}

			m_Label_Sort.text = LocalizationManager.Instance.GetTextValue(117);
		}

		m_Group_Sort_Hero.SetActive(false);
		m_Group_Sort_Unit.SetActive(false);
	}

	/// <summary>
	/// Closes both sort popups without changing the key or direction.
	/// </summary>
	public void Onbutton_Sort_Close()
	{
		SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_Touch);
		m_Group_Sort_Hero.SetActive(false);
		m_Group_Sort_Unit.SetActive(false);
	}
}
