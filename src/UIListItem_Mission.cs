/*
 * Fills a reusable list cell with either a mission row (daily, season or achievement) or, when the
 * cell data has no mission but the ads flag is set, an ad-reward row. UpdateData copies the cell
 * data into m_Info and m_IsAds, then SetData rebuilds every widget. Reward widgets are first
 * parked under m_Transform_Waiting and hidden; those to be shown are then moved under
 * m_Transform_Reward. For the ad row, Update polls the ad cooldown and refreshes the countdown
 * about once per second until rewards can be claimed. The button handlers send a press either to
 * the ad flow or to the mission panel's completion request.
 */
using UnityEngine;
using System;

public class UIListItem_Mission : UIReuseScrollViewCell
{
	public GameObject m_Group;

	public UISprite m_Sprite_Icon;
	public UILabel m_Label_Content;
	public UILabel m_Label_Count;
	public UISprite m_Sprite_Percent;
	public UIGrid m_Grid;

	public Transform	m_Transform_Waiting;
	public Transform	m_Transform_Reward;
	public GameObject m_Group_Reward_Gold;
	public GameObject m_Group_Reward_Item;
	public GameObject[] m_Group_Reward_Unit;

	public UILabel m_Label_Reward_Gold;
	public UILabel m_Label_Reward_Item;
	public UISprite[] m_Icon_Reward_Unit;
	public UILabel[] m_Label_Reward_Unit;

	public GameObject m_Button_Reward;

	public GameObject m_Group_Compelte;

	public GameObject m_Group_Step;
	public GameObject[] m_Sprite_Step_BG;
	public GameObject[] m_Sprite_Step;

	/// <summary>
	/// Mission bound to this cell; null for the ad row. It is read again later by
	/// OnButton_MissionComplete.
	/// </summary>
	RecvMissionInfo m_Info;
	bool m_IsAds = false;

	/// <summary>
	/// Expects a UIListItem_MissionCellData. With any other type, the `as` cast yields null and the
	/// member access throws.
	/// </summary>
	public override void UpdateData(IReuseCellData CellData)
	{
		m_Group.SetActive (true);

		m_Info = (CellData as UIListItem_MissionCellData).m_Info as RecvMissionInfo;
		m_IsAds = (CellData as UIListItem_MissionCellData).m_IsAds;

		SetData ();
	}

	void SetData()
	{
		// With no mission and no ads flag, nothing besides m_Group is touched, so the cell keeps
		// whatever it showed before.
		if (m_Info == null) {
			if (m_IsAds == true) {
				m_Sprite_Icon.spriteName = "Mission_Day";
				m_Label_Content.text = LocalizationManager.Instance.GetTextValue (21008, LanguageDefine.Type.Common, LanguageDefine.StringType.name);
				m_Group_Compelte.SetActive (false);
				m_Group_Step.SetActive (false);
	
				// The ad row shows only the gold reward. The item slot and every unit slot are
				// parked under the waiting transform.
				m_Group_Reward_Gold.transform.parent = m_Transform_Reward;
				m_Group_Reward_Item.transform.parent = m_Transform_Waiting;
				m_Group_Reward_Item.SetActive (false);

				for (int i = 0; i < m_Group_Reward_Unit.Length; i++) {
					m_Group_Reward_Unit [i].transform.parent = m_Transform_Waiting;
					m_Group_Reward_Unit [i].SetActive (false);
				}

				// The label is cleared first so that it stays empty if common table entry 903 is
				// missing.
				m_Label_Reward_Gold.text = string.Empty;
				commonInfo _CommonInfo = null;
				if (TableManager.Get ().m_CommonInfoTable.GetData (903, out _CommonInfo)) {
					m_Label_Reward_Gold.text = _CommonInfo.param.ToString ();
				}

				// When an ad can be viewed now, the row shows its claimable state: a full bar, the
				// reward button, a yellow count label and no polling. Otherwise it shows the
				// remaining time and an empty bar, and it sets m_Update so that Update keeps the
				// countdown live.
				if (DataManager.Instance.m_RecvUserData.CheckAdsTime () == true) {
					m_Label_Count.text = string.Empty;
					m_Sprite_Percent.fillAmount = 1;
					m_Button_Reward.SetActive (true);
					m_Label_Count.color = new Color32 (255, 255, 0, 255);
					m_Update = false;
				} else {
					m_Button_Reward.SetActive (false);
					m_Label_Count.text = DataManager.Instance.m_RecvUserData.GetAdvTime_String ();
					m_Sprite_Percent.fillAmount = 0;
					m_Update = true;
				}
			}
		} else {
			// The cell is reused, so the button, label colour and bar are reset to their unclaimed
			// defaults before a mission branch sets them again.
			m_Button_Reward.SetActive (false);
			m_Label_Count.color = new Color32 (255, 255, 255, 255);
			m_Sprite_Percent.fillAmount = 0;

			// Next free unit slot. It grows only for rewards whose unit and model lookups both
			// succeed, so shown slots stay packed from index 0. The arrays m_Group_Reward_Unit,
			// m_Icon_Reward_Unit and m_Label_Reward_Unit are indexed together by it.
			int unitCount = 0;
			// Every reward widget starts parked. Only rewards that the mission data actually has
			// are moved back under m_Transform_Reward below.
			m_Group_Reward_Gold.transform.parent = m_Transform_Waiting;
			m_Group_Reward_Item.transform.parent = m_Transform_Waiting;
			m_Group_Reward_Item.SetActive (false);
			for (int i = 0; i < m_Group_Reward_Unit.Length; i++) {
				m_Group_Reward_Unit [i].transform.parent = m_Transform_Waiting;
				m_Group_Reward_Unit [i].SetActive (false);
			}

			// The branch is chosen by m_nType, and each branch reads only its own table data. If
			// that data is null, only the icon changes. A type outside these three gets only the
			// resets above.
			if (m_Info.m_nType.Equals (CommonDefine.MissionType.Day) == true)
			{
				m_Sprite_Icon.spriteName = "Mission_Day";
				if (m_Info.m_TableData_Daily != null)
				{
					if (m_Info.m_TableData_Daily.totalStep > 0)
					{
						m_Group_Step.SetActive (true);
						// One background marker is shown per step. For example, totalStep 3 shows
						// indices 0 to 2 and hides the rest.
						for (int i = 0; i < m_Sprite_Step_BG.Length; i++)
						{
							if (i < m_Info.m_TableData_Daily.totalStep)
							{
								m_Sprite_Step_BG[i].SetActive(true);
							}
							else
							{
								m_Sprite_Step_BG[i].SetActive(false);
							}
						}

                        for (int i = 0; i < m_Sprite_Step.Length; i++)
                        {
                            // Filled markers are counted from the end. For example, totalStep 5
                            // and presentStep 2 light indices 3 and 4. Markers below the threshold
                            // or past totalStep are hidden.
                            if (i >= m_Info.m_TableData_Daily.totalStep - m_Info.m_TableData_Daily.presentStep && i < m_Info.m_TableData_Daily.totalStep)
                            {
                                if (i < m_Sprite_Step.Length)
                                {
                                    m_Sprite_Step[i].SetActive(true);
                                }
                            }
                            else
                            {
                                m_Sprite_Step[i].SetActive(false);
                            }
                        }
					}
					else
					{
						m_Group_Step.SetActive (false);
					}

					// A reward whose lValue is 105 fills the single item slot. If there are
					// several such rewards, the last one wins. Any other lValue is looked up as a
					// unit code. A unit missing from either table is skipped without using a slot.
					if (m_Info.m_TableData_Daily.rewardItem.Count > 0)
					{
						for (int i = 0; i < m_Info.m_TableData_Daily.rewardItem.Count; i++)
						{
							if (m_Info.m_TableData_Daily.rewardItem[i].lValue.Equals(105))
							{
								m_Group_Reward_Item.transform.parent = m_Transform_Reward;
								m_Group_Reward_Item.SetActive(true);
								// For example, an item count of 3 produces "<localized name> X3 ",
								// including the trailing space.
								m_Label_Reward_Item.text = string.Format("{0} X{1} ",LocalizationManager.Instance.GetTextValue(m_Info.m_TableData_Daily.rewardItem[i].lValue, LanguageDefine.Type.Item, LanguageDefine.StringType.name), m_Info.m_TableData_Daily.rewardItem[i].nValue);
							}
							else
							{
								unitInfo _UnitInfo = null;
								if (TableManager.Get().m_UnitInfoTable.GetData(m_Info.m_TableData_Daily.rewardItem[i].lValue, out _UnitInfo) == true && _UnitInfo != null)
								{
									modelInfo _ModelInfo = null;
									if (TableManager.Get().m_ModelInfoTable.GetData (_UnitInfo.modelCode, out _ModelInfo) == true)
									{
										m_Group_Reward_Unit [unitCount].transform.parent = m_Transform_Reward;
										m_Group_Reward_Unit [unitCount].SetActive (true);

										m_Icon_Reward_Unit [unitCount].spriteName = _ModelInfo.modelCodeName;
										m_Label_Reward_Unit [unitCount].text = LocalizationManager.Instance.GetTextValue (m_Info.m_TableData_Daily.rewardItem [i].lValue, LanguageDefine.Type.Unit, LanguageDefine.StringType.name);
										unitCount++;
									}
								}
							}
						}
					}

					// For a mission with table data, gold is always shown, even when rewardGold is
					// 0.
					m_Group_Reward_Gold.transform.parent = m_Transform_Reward;
					m_Label_Content.text 		= LocalizationManager.Instance.GetTextValue (m_Info.m_TableData_Daily.code, LanguageDefine.Type.Mission, LanguageDefine.StringType.name);
					m_Label_Reward_Gold.text 	= m_Info.m_TableData_Daily.rewardGold.ToString ();

					// The completed mark means the reward has already been claimed, and m_bReward
					// drives it on its own.
					m_Group_Compelte.SetActive (m_Info.m_bReward);

					// A completed mission shows its target over itself, for example "10/10",
					// whatever m_nCount holds. The reward button and yellow label appear only
					// while the reward is unclaimed.
					if (m_Info.m_bCompelete == true) {
						m_Label_Count.text = string.Format("{0}/{1}", m_Info.m_TableData_Daily.conditionValue, m_Info.m_TableData_Daily.conditionValue);
						m_Sprite_Percent.fillAmount = 1.0f;

						if (m_Info.m_bReward == false) {
							m_Button_Reward.SetActive (true);
							m_Label_Count.color = new Color32 (255, 255, 0, 255);
						}
					} else {
						// Progress is shown as count over target. Both values are cast to float
						// before dividing, so 3 of 10 gives "3/10" and a fill of 0.3. Integer
						// division would give 0.
						m_Label_Count.text = string.Format("{0}/{1}", m_Info.m_nCount, m_Info.m_TableData_Daily.conditionValue);
						var temp_01 = (float)m_Info.m_nCount;
						var temp_02 = (float)m_Info.m_TableData_Daily.conditionValue;
						var temp_03 = temp_01 / temp_02;
						m_Sprite_Percent.fillAmount = temp_03;	
					}
				}
			}
			else if (m_Info.m_nType.Equals (CommonDefine.MissionType.Season) == true)
			{
				// Same steps as the daily branch, reading m_TableData_Season instead.
				m_Sprite_Icon.spriteName = "Mission_Senson";
				if (m_Info.m_TableData_Season != null)
				{
					if (m_Info.m_TableData_Season.totalStep > 0)
					{
						m_Group_Step.SetActive (true);
						for (int i = 0; i < m_Sprite_Step_BG.Length; i++)
						{
							if (i < m_Info.m_TableData_Season.totalStep)
							{
								m_Sprite_Step_BG[i].SetActive(true);
							}
							else
							{
								m_Sprite_Step_BG[i].SetActive(false);
							}
						}

						for (int i = 0; i < m_Sprite_Step.Length; i++)
						{
							// Same end-counted rule as the daily markers.
							if (i >= m_Info.m_TableData_Season.totalStep - m_Info.m_TableData_Season.presentStep && i < m_Info.m_TableData_Season.totalStep)
							{
								if (i < m_Sprite_Step.Length)
								{
									m_Sprite_Step[i].SetActive(true);
								}
							}
							else
							{
								m_Sprite_Step[i].SetActive(false);
							}
						}
					}
					else
					{
						m_Group_Step.SetActive (false);
					}

					if (m_Info.m_TableData_Season.rewardItem.Count > 0)
					{
						for (int i = 0; i < m_Info.m_TableData_Season.rewardItem.Count; i++)
						{
							// Same item and unit reward handling as the daily branch. unitCount
							// continues from the shared reset above.
							if (m_Info.m_TableData_Season.rewardItem[i].lValue.Equals(105))
							{
								m_Group_Reward_Item.transform.parent = m_Transform_Reward;
								m_Group_Reward_Item.SetActive(true);
								m_Label_Reward_Item.text = string.Format("{0} X{1} ",LocalizationManager.Instance.GetTextValue(m_Info.m_TableData_Season.rewardItem[i].lValue, LanguageDefine.Type.Item, LanguageDefine.StringType.name), m_Info.m_TableData_Season.rewardItem[i].nValue);
							}
							else
							{
								unitInfo _UnitInfo = null;
								if (TableManager.Get().m_UnitInfoTable.GetData(m_Info.m_TableData_Season.rewardItem[i].lValue, out _UnitInfo) == true && _UnitInfo != null)
								{
									modelInfo _ModelInfo = null;
									if (TableManager.Get().m_ModelInfoTable.GetData (_UnitInfo.modelCode, out _ModelInfo) == true)
									{
										m_Group_Reward_Unit [unitCount].transform.parent = m_Transform_Reward;
										m_Group_Reward_Unit [unitCount].SetActive (true);

										m_Icon_Reward_Unit [unitCount].spriteName = _ModelInfo.modelCodeName;
										m_Label_Reward_Unit [unitCount].text = LocalizationManager.Instance.GetTextValue (m_Info.m_TableData_Season.rewardItem [i].lValue, LanguageDefine.Type.Unit, LanguageDefine.StringType.name);
										unitCount++;
									}
								}
							}
						}
					}

					m_Group_Reward_Gold.transform.parent = m_Transform_Reward;
					m_Label_Content.text 		= LocalizationManager.Instance.GetTextValue (m_Info.m_TableData_Season.code, LanguageDefine.Type.Mission, LanguageDefine.StringType.name);
					m_Label_Reward_Gold.text 	= m_Info.m_TableData_Season.rewardGold.ToString ();

					m_Group_Compelte.SetActive (m_Info.m_bReward);
					// Same completed and progress display as the daily branch, using the season
					// target.
					if (m_Info.m_bCompelete == true) {
						m_Label_Count.text = string.Format("{0}/{1}", m_Info.m_TableData_Season.conditionValue, m_Info.m_TableData_Season.conditionValue);
						m_Sprite_Percent.fillAmount = 1.0f;

						if (m_Info.m_bReward == false) {
							m_Button_Reward.SetActive (true);
							m_Label_Count.color = new Color32 (255, 255, 0, 255);
						}
					} else {
						m_Label_Count.text = string.Format("{0}/{1}", m_Info.m_nCount, m_Info.m_TableData_Season.conditionValue);
						var temp_01 = (float)m_Info.m_nCount;
						var temp_02 = (float)m_Info.m_TableData_Season.conditionValue;
						var temp_03 = temp_01 / temp_02;
						m_Sprite_Percent.fillAmount = temp_03;	
					}
				}
			}
			else if (m_Info.m_nType.Equals (CommonDefine.MissionType.Achievement) == true)
			{
				// Same steps as the daily branch, reading m_TableData_Achievement.
				m_Sprite_Icon.spriteName = "Mission_Achievemen";
				if (m_Info.m_TableData_Achievement != null)
				{
					if (m_Info.m_TableData_Achievement.totalStep > 0)
					{
						m_Group_Step.SetActive (true);
						for (int i = 0; i < m_Sprite_Step_BG.Length; i++)
						{
							if (i < m_Info.m_TableData_Achievement.totalStep)
							{
								m_Sprite_Step_BG[i].SetActive(true);
							}
							else
							{
								m_Sprite_Step_BG[i].SetActive(false);
							}
						}

						for (int i = 0; i < m_Sprite_Step.Length; i++)
						{
							if (i >= m_Info.m_TableData_Achievement.totalStep - m_Info.m_TableData_Achievement.presentStep && i < m_Info.m_TableData_Achievement.totalStep)
							{
								if (i < m_Sprite_Step.Length)
								{
									m_Sprite_Step[i].SetActive(true);
								}
							}
							else
							{
								m_Sprite_Step[i].SetActive(false);
							}
						}
					}
					else
					{
						m_Group_Step.SetActive (false);
					}

					if (m_Info.m_TableData_Achievement.rewardItem.Count > 0)
					{
						for (int i = 0; i < m_Info.m_TableData_Achievement.rewardItem.Count; i++)
						{
							// Same reward handling as the daily branch.
							if (m_Info.m_TableData_Achievement.rewardItem[i].lValue.Equals(105))
							{
								m_Group_Reward_Item.transform.parent = m_Transform_Reward;
								m_Group_Reward_Item.SetActive(true);
								m_Label_Reward_Item.text = string.Format("{0} X{1} ",LocalizationManager.Instance.GetTextValue(m_Info.m_TableData_Achievement.rewardItem[i].lValue, LanguageDefine.Type.Item, LanguageDefine.StringType.name), m_Info.m_TableData_Achievement.rewardItem[i].nValue);
							}
							else
							{
								unitInfo _UnitInfo = null;
								if (TableManager.Get().m_UnitInfoTable.GetData(m_Info.m_TableData_Achievement.rewardItem[i].lValue, out _UnitInfo) == true && _UnitInfo != null)
								{
									modelInfo _ModelInfo = null;
									if (TableManager.Get().m_ModelInfoTable.GetData (_UnitInfo.modelCode, out _ModelInfo) == true)
									{
										m_Group_Reward_Unit [unitCount].transform.parent = m_Transform_Reward;
										m_Group_Reward_Unit [unitCount].SetActive (true);

										m_Icon_Reward_Unit [unitCount].spriteName = _ModelInfo.modelCodeName;
										m_Label_Reward_Unit [unitCount].text = LocalizationManager.Instance.GetTextValue (m_Info.m_TableData_Achievement.rewardItem [i].lValue, LanguageDefine.Type.Unit, LanguageDefine.StringType.name);
										unitCount++;
									}
								}
							}
						}
					}

					m_Group_Reward_Gold.transform.parent = m_Transform_Reward;
					m_Label_Content.text 		= LocalizationManager.Instance.GetTextValue (m_Info.m_TableData_Achievement.code, LanguageDefine.Type.Mission, LanguageDefine.StringType.name);
					m_Label_Reward_Gold.text 	= m_Info.m_TableData_Achievement.rewardGold.ToString ();

					m_Group_Compelte.SetActive (m_Info.m_bReward);
					// Same completed and progress display as the daily branch, using the
					// achievement target.
					if (m_Info.m_bCompelete == true) {
						m_Label_Count.text = string.Format("{0}/{1}", m_Info.m_TableData_Achievement.conditionValue, m_Info.m_TableData_Achievement.conditionValue);
						m_Sprite_Percent.fillAmount = 1.0f;
						if (m_Info.m_bReward == false) {
							m_Button_Reward.SetActive (true);
							m_Label_Count.color = new Color32 (255, 255, 0, 255);
						}
					} else {
						m_Label_Count.text = string.Format("{0}/{1}", m_Info.m_nCount, m_Info.m_TableData_Achievement.conditionValue);
						var temp_01 = (float)m_Info.m_nCount;
						var temp_02 = (float)m_Info.m_TableData_Achievement.conditionValue;
						var temp_03 = temp_01 / temp_02;
						m_Sprite_Percent.fillAmount = temp_03;
					}
				}
			}


			// This pass runs after the type branches and overwrites the count label. For the
			// listed condition types, the fraction is replaced by localized text 120 when complete
			// and 119 otherwise, while the bar keeps its fill. Only the first non-null table data,
			// in the order daily, season, achievement, is checked, whatever m_nType is.
			if (m_Info.m_TableData_Daily != null)
            {
				if (m_Info.m_TableData_Daily.type.Equals("getHonorScore") || m_Info.m_TableData_Daily.type.Equals("rankingGrade") ||
				    m_Info.m_TableData_Daily.type.Equals("dungeonClear") || m_Info.m_TableData_Daily.type.Equals("elixirCollecting") ||
					m_Info.m_TableData_Daily.type.Equals("heroGrade") || m_Info.m_TableData_Daily.type.Equals("winningStreak") ||
					m_Info.m_TableData_Daily.type.Equals("goldCollecting")) 
				{
					if (m_Info.m_bCompelete == true)
					{
						m_Label_Count.text = LocalizationManager.Instance.GetTextValue (120L, LanguageDefine.Type.Common, LanguageDefine.StringType.name);
					}
					else
					{
						m_Label_Count.text = LocalizationManager.Instance.GetTextValue (119L, LanguageDefine.Type.Common, LanguageDefine.StringType.name);
					}
                }
            }
            else if (m_Info.m_TableData_Season != null)
            {
                if (m_Info.m_TableData_Season.type.Equals("getHonorScore") || m_Info.m_TableData_Season.type.Equals("rankingGrade") ||
                    m_Info.m_TableData_Season.type.Equals("dungeonClear") || m_Info.m_TableData_Season.type.Equals("elixirCollecting") ||
                    m_Info.m_TableData_Season.type.Equals("heroGrade") || m_Info.m_TableData_Season.type.Equals("winningStreak") ||
                    m_Info.m_TableData_Season.type.Equals("goldCollecting"))
                {
                    if (m_Info.m_bCompelete == true)
                    {
                        m_Label_Count.text = LocalizationManager.Instance.GetTextValue(120L, LanguageDefine.Type.Common, LanguageDefine.StringType.name);
                    }
                    else
                    {
                        m_Label_Count.text = LocalizationManager.Instance.GetTextValue(119L, LanguageDefine.Type.Common, LanguageDefine.StringType.name);
                    }
                }
            }
            else if (m_Info.m_TableData_Achievement != null)
            {
                if (m_Info.m_TableData_Achievement.type.Equals("getHonorScore") || m_Info.m_TableData_Achievement.type.Equals("rankingGrade") ||
                    m_Info.m_TableData_Achievement.type.Equals("dungeonClear") || m_Info.m_TableData_Achievement.type.Equals("elixirCollecting") ||
                    m_Info.m_TableData_Achievement.type.Equals("heroGrade") || m_Info.m_TableData_Achievement.type.Equals("winningStreak") ||
                    m_Info.m_TableData_Achievement.type.Equals("goldCollecting"))
                {
                    if (m_Info.m_bCompelete == true)
                    {
						m_Label_Count.text = LocalizationManager.Instance.GetTextValue(120L, LanguageDefine.Type.Common, LanguageDefine.StringType.name);
                    }
                    else
                    {
						m_Label_Count.text = LocalizationManager.Instance.GetTextValue(119L, LanguageDefine.Type.Common, LanguageDefine.StringType.name);
                    }
                }
            }

			// m_Grid is enabled only on the mission path and only after all reward widgets have
			// been reparented. The ad row does not reach this line.
			m_Grid.enabled = true;
		}
	}

	/// <summary>
	/// The same button serves both row kinds. The ads flag sends the press to the ad flow;
	/// otherwise the mission panel is asked to complete m_Info.
	/// </summary>
	public void OnButton_MissionComplete()
	{
		SoundManager.Get ().PlayEffect (ZALRANEXEffectType.UI_Touch, false);
		if (m_IsAds == true) {
			OnButton_ViewAds ();
		} else {
			// The delegate reads m_Info when the panel callback runs. If no panel is returned, the
			// press does nothing beyond the sound.
			UI.GetPanel<UIPanel_Mission> (delegate(UIPanel_Mission panel) { 
				if (panel != null) {
					panel.RequestMissionComplete (m_Info);
				}
			});
		}
	}

	/// <summary>
	/// Plays an ad only while the cooldown allows it. Otherwise it shows toast 21011. If
	/// GameAdsManager.Get() returns null, nothing happens.
	/// </summary>
	public void OnButton_ViewAds()
	{
		if (DataManager.Instance.m_RecvUserData.CheckAdsTime () == true) {
			if (GameAdsManager.Get () != null) {
				// After a successful view, the view-ads packet is sent. A failure with code "No
				// ads" shows a message box and still sends the packet. Any other failure code
				// sends nothing.
				GameAdsManager.Get ().Play (GameAdsManager.MAILBOX, delegate(bool how, string code) {
					if (how == true) {
						WebPacketManager.Instance.Send_Packet_ViewADS(GameAdsManager.DAILYMISSION + 1);
					} else {
						if(code.Equals("No ads") == true){
							UI.OpenMessageBox (10000, 21000, true);
							WebPacketManager.Instance.Send_Packet_ViewADS(GameAdsManager.DAILYMISSION + 1);
						}
					}
				});
			}
		} else {
			UI.OpenToastNotice (21011);
		}
	}

	/// <summary>
	/// Reset to 0, rather than reduced by 1, after each refresh, so any excess over one second is
	/// dropped.
	/// </summary>
	float currTime = 0;//입력된 시간을 계산하기 위한 변수

	/// <summary>
	/// Set only by SetData's ad branch, and true only while the cooldown is still running.
	/// </summary>
	bool m_Update = false;
	void Update() 
	{
		// Both flags are required, so mission rows never poll.
		if(m_IsAds && m_Update)
		{
			if (DataManager.Instance.m_RecvUserData.CheckAdsTime () == false) {
				currTime += Time.deltaTime; //시간더하기
				// At a deltaTime of about 0.016 seconds, roughly 63 frames pass between label
				// refreshes.
				if (currTime >= 1.0f) {
					m_Label_Count.text = DataManager.Instance.m_RecvUserData.GetAdvTime_String (); 
					currTime = 0f;
				}
			} else {
				// When the cooldown ends, polling stops and the row switches to the same claimable
				// look that SetData gives a ready ad.
				m_Update = false;

				m_Label_Count.text = string.Empty;
				m_Sprite_Percent.fillAmount = 1;
				m_Button_Reward.SetActive (true);
				m_Label_Count.color = new Color32 (255, 255, 0, 255);
			}
		}
	}
}

/// <summary>
/// Data record handed to a mission cell. A null m_Info together with m_IsAds true produces the ad
/// row.
/// </summary>
public class UIListItem_MissionCellData : IReuseCellData
{
	public int m_Index = 0;
	public RecvMissionInfo m_Info = null;
	public bool m_IsAds = false;

	/// <summary>
	/// The ads flag defaults to false, so ordinary mission rows can omit it.
	/// </summary>
	public UIListItem_MissionCellData(int index, RecvMissionInfo info, bool ads = false)
	{
		m_Index = index;
		m_Info = info;
		m_IsAds = ads;
	}

	public int Index { get { return m_Index; } set { m_Index = value; } }

}
