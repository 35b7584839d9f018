/*
 * Shows a unit's upgrade page: the current and next stats, the upgrade time and the gold and cash
 * costs, with two actions, a timed upgrade paid in gold or an instant finish paid in cash.
 * SetTargetUnit checks whether the unit is already upgrading and shows either the start button or
 * the in-progress button. It then calls RefreshSetting, which ends in SetData; SetData recomputes
 * the unit codes and costs that both button handlers later check before sending a packet. While an
 * upgrade is running, OnUpdate rewrites the remaining-time label about once per second.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class UIPanel_UnitUpgrade : UI_Panel 
{
    public UIMainUI_Topbar m_TopBar;

    public UITooltip_UnitIcon m_UnitIcon;
    public UILabel m_Label_Name;
    public UILabel m_Label_UpgradeTime;
    public UILabel m_Label_Atk_Prev;
    public UILabel m_Label_Atk_Next;
    public UILabel m_Label_Def_Prev;
    public UILabel m_Label_Def_Next;
    public UILabel m_Label_Gold;
    public UILabel m_Label_Cash;
    public GameObject m_Group_On;
    public GameObject m_Group_Off;
    
    public UISlot_UnitUpgradeMaterial m_SlotItem_UpgradeUnit;

    public GameObject m_Button_Upgrage;
    public GameObject m_Button_Ing;

	public GameObject m_Button_Limit;
	public UILabel m_Label_Limit;

	public GameObject m_Group_HotTime;
	public UILabel m_Label_HotTime;

    /// <summary>
    /// m_UpgradeUnit is non-null only when the target unit already has an upgrade in progress; that
    /// choice drives the buttons, the time label and OnUpdate.
    /// </summary>
    RecvUnitInfo m_TargetUnitInfo;
    RecvUpgradeUnitInfo m_UpgradeUnit;

    /// <summary>
    /// A code of 0 means "no data"; OnButton_Upgrade turns a zero here or in m_NextUpgradeUnitCode
    /// into a notice and closes the panel.
    /// </summary>
    long m_UpgradeUnitCode = (long)0;
    long m_NextUpgradeUnitCode = (long)0;
    long m_UpgradeGold;
    long m_UpgradeCash;

    protected override void OnAwake()
    {
        UI.AddPanel(this);

        EnableFade( 0.2f , 0.15f);
    }

    void RefreshSetting()
    {
        if(m_TopBar != null)
            m_TopBar.SetData();

        if(m_SlotItem_UpgradeUnit != null)
            m_SlotItem_UpgradeUnit.SetData_SlotItem();

        SetData();
    }

    public void SetTargetUnit(RecvUnitInfo unitInfo)
    {
        m_TargetUnitInfo = unitInfo;

        // A null result means no upgrade is running for this unit code.
        m_UpgradeUnit = DataManager.Instance.m_RecvUnitData.GetRecvUpgradeUnitInfo(m_TargetUnitInfo.m_nCode);

        //강화 유닛이면 진행버튼으로 세팅
        if (m_UpgradeUnit != null)
        {
            m_Button_Upgrage.SetActive(false);
            m_Button_Ing.SetActive(true);
        }
        else
        {
            m_Button_Upgrage.SetActive(true);
            m_Button_Ing.SetActive(false);
        }

        // Must follow the button choice above, because SetData reads m_Button_Upgrage.activeSelf
        // to pick which price the hot-time label shows.
        RefreshSetting();
    }

    public void SetData()
    {
        // Clearing first means a missing target or table row leaves zeros behind, which the button
        // handlers reject.
        m_UpgradeUnitCode = (long)0;
        m_NextUpgradeUnitCode = (long)0;
        m_UpgradeGold = (long)0;
        m_UpgradeCash = (long)0;

        if (m_TargetUnitInfo == null)
            return;

        if(m_TargetUnitInfo != null)
            m_UnitIcon.SetData(m_TargetUnitInfo , false);

        if(m_Label_Name != null)
            m_Label_Name.text = string.Format(" [f2d537]Lv.{0}[-] {1}" , m_TargetUnitInfo.GetData_Level() , m_TargetUnitInfo.GetData_Name());

        unitInfo unitInfo;
        TableManager.Get().m_UnitInfoTable.GetData(m_TargetUnitInfo.m_nCode, out unitInfo);

    
        if (unitInfo != null)
        {
            m_UpgradeUnitCode = unitInfo.code;

            if (m_UpgradeUnit == null)
            {
                // The upgrade time in seconds is split into parts, and the largest nonzero part
                // picks the format. For example, 3725 seconds gives 0 days, 1 hour, 2 minutes and
                // 5 seconds, so text 1001 gets three values; 90000 seconds has Days 1 and uses
                // text 1000.
                TimeSpan ts = new TimeSpan(0, 0, (int)unitInfo.upgTime);
                if (ts.Days > 0)
                {
                    m_Label_UpgradeTime.text = string.Format(LocalizationManager.Instance.GetTextValue(1000) , ts.Days, ts.Hours, ts.Minutes, ts.Seconds);
                }
                else if (ts.Hours > 0)
                {
                    m_Label_UpgradeTime.text = string.Format(LocalizationManager.Instance.GetTextValue(1001) , ts.Hours, ts.Minutes, ts.Seconds);
                }
                else if (ts.Minutes > 0)
                {
                    m_Label_UpgradeTime.text = string.Format(LocalizationManager.Instance.GetTextValue(1002) , ts.Minutes, ts.Seconds);
                }
                else
                {
                    m_Label_UpgradeTime.text = string.Format(LocalizationManager.Instance.GetTextValue(1003) , ts.Seconds);
                }
            }
            else
            {
                m_Label_UpgradeTime.text = m_UpgradeUnit.GetTime();
            }

            m_Label_Atk_Prev.text = string.Format("{0}",unitInfo.atk);
            // The defense label is filled from the table's hp value.
            m_Label_Def_Prev.text = string.Format("{0}",unitInfo.hp);

            if(m_SlotItem_UpgradeUnit != null)
                m_SlotItem_UpgradeUnit.SetUpgradeUnit();

            m_UpgradeGold = unitInfo.upgGold;
            m_UpgradeCash = unitInfo.upgInstDia;

			// While hot time is on, the hot-time label keeps the price from before the adjustment.
			// That is gold when the start button shows and cash otherwise. Both cost fields are
			// then replaced by GetHotTime_UnitResearchPrice, with 1 for gold and 2 for cash.
			if(DataManager.Instance.m_HotTimeInfoData.CheckHotTime_UnitResearchPrice() == 1)
			{
				m_Group_HotTime.SetActive(true);

				if(m_Button_Upgrage.activeSelf)
				{
					m_Label_HotTime.text =  m_UpgradeGold.ToString();
				}
				else
				{
					m_Label_HotTime.text =  m_UpgradeCash.ToString();
				}

				m_UpgradeGold = DataManager.Instance.m_HotTimeInfoData.GetHotTime_UnitResearchPrice(1 , m_UpgradeGold);
				m_UpgradeCash = DataManager.Instance.m_HotTimeInfoData.GetHotTime_UnitResearchPrice(2 , m_UpgradeCash);
			}
			else
			{
				m_Group_HotTime.SetActive(false);
			}

            m_Label_Gold.text = m_UpgradeGold.ToString();
            m_Label_Cash.text = m_UpgradeCash.ToString();

			bool lackofItem = false;
			// Only gold is compared with the user's balance here; a shortfall turns the gold label
			// red, and cash is checked only when its button is pressed.
			if( m_UpgradeGold > DataManager.Instance.m_RecvUserData.m_nGold )
			{
				m_Label_Gold.color = new Color32( 255, 27, 27, 255 );//ff1b1b ;
				lackofItem = true;
			}
			else
			{
				m_Label_Gold.color = new Color32( 255, 255, 255, 255 );//ffffff
				lackofItem = false;
			}


			m_Group_Off.SetActive(false);
            unitInfo nextunitInfo;
            // The next level is the table row whose code is the current code plus one, so unit N
            // is upgraded toward row N+1.
            TableManager.Get().m_UnitInfoTable.GetData(m_TargetUnitInfo.m_nCode + 1, out nextunitInfo);
            //다음강화유닛이 있으면
            if (nextunitInfo != null)
            {
                m_NextUpgradeUnitCode = nextunitInfo.code;
                m_Label_Atk_Next.text = string.Format("{0}",nextunitInfo.atk);
                m_Label_Def_Next.text = string.Format("{0}",nextunitInfo.hp);
            }
            //유닛이 최종 형태로 다음 강화유닛이 없으면
            else
            {
                // With no next row, m_NextUpgradeUnitCode stays 0, so pressing upgrade shows
                // notice 20057 and closes the panel.
                m_Label_Atk_Next.text = LocalizationManager.Instance.GetTextValue(20060);
                m_Label_Def_Next.text = LocalizationManager.Instance.GetTextValue(20060);
            }

        }
    }

    public void OnButton_Upgrade()
    {
        SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_Touch , false);

        // While the PVP matching panel is visible, a message box asks first; confirming only hides
        // this panel and no upgrade is sent.
        if(UI.IsVisiblePanel<UIPanel_PVPBattleMatching>() == true)
        {
            UI.OpenMessageBox(10000 , 20098 , true , true , (bool state) => 
            {
                if(state == true)
                {
                    SetVisible(false);
                }
            });
            return;
        }

        if(m_UpgradeUnitCode.Equals(0L) == true)
        {
            UI.OpenToastNotice(20056);
            SetVisible(false);
            return;
        }

        if(m_NextUpgradeUnitCode.Equals(0L) == true)
        {
            UI.OpenToastNotice(20057);
            SetVisible(false);
            return;
        }

        // Blocks the start once the number of running upgrades has reached the allowed maximum.
        if(DataManager.Instance.m_RecvUnitData.GetListRecvUpgradeUnitInfoCount() >= CommonDefine.CommonInfo.GetUpgradeUnitMaxCount())
        {
            UI.OpenToastNotice(20058);
            SetVisible(false);
            return;
        }

        if(DataManager.Instance.m_RecvUserData.m_nGold < m_UpgradeGold)
        {
            UI.OpenToastNotice(20045);
            SetVisible(false);

            return;
        }

        // All checks passed; the request carries both the current and the next unit code.
        WebPacketManager.Instance.Send_Packet_Unit_StartUpgrade(m_UpgradeUnitCode , m_NextUpgradeUnitCode);
    }

    public void OnButton_JustComplete()
    {
        SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_Touch , false);

        if(UI.IsVisiblePanel<UIPanel_PVPBattleMatching>() == true)
        {
            UI.OpenMessageBox(10000 , 20098 , true , true , (bool state) => 
            {
                if(state == true)
                {
                    SetVisible(false);
                }
            });
            return;
        }

        // Unlike the upgrade checks, a cash shortfall shows notice 740 but leaves the panel open.
        if(DataManager.Instance.m_RecvUserData.m_nCash < m_UpgradeCash)
        {
            UI.OpenToastNotice(740);
            return;
        }

        List<Fee> feeList = new List<Fee>();

        if(m_TargetUnitInfo != null)
        {
            // One fee entry of kind 103 carries the cash price, cut to int, as set by SetData.
            Fee fee = Fee.Create(103 , (int)m_UpgradeCash);
            feeList.Add(fee);

            WebPacketManager.Instance.Send_Packet_Unit_JustUpgrade(m_TargetUnitInfo.m_nCode , feeList);
        }
    }

    /// <summary>
    /// Counts seconds between label refreshes in OnUpdate.
    /// </summary>
    float currTime = 0.0f;

    protected override void OnUpdate()
    {
        if(m_UpgradeUnit != null)
        {
            if(m_UpgradeUnit.m_nTime >= 0.0f)
            {
                currTime += Time.deltaTime;

                if (currTime >= 1.0f)
                {
                    // The counter is reset to zero rather than reduced by one, so any fraction
                    // past one second is dropped on each tick.
                    currTime = 0.0f;

                    m_Label_UpgradeTime.text = m_UpgradeUnit.GetTime();
                }
            }
            else
            {
                // Once the remaining time goes negative, the label shows fixed text 469 instead of
                // a countdown.
                m_Label_UpgradeTime.text = LocalizationManager.Instance.GetTextValue(469);
            }
        }
    }
}
