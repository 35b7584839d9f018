/*
 * Runs the mission screen. It has three tabs (daily, season and achievement) that share one
 * reusable grid and one countdown label. The tab handlers and Recv_Mission_Info each switch one
 * tab group on and the other two off, and RefreshList and OnUpdate read which group is active to
 * decide what to rebuild or which end time to show. Enabling or invalidating the panel while it is
 * visible refreshes the top bar and sends a mission-info request, and Recv_Mission_Info resets to
 * the daily tab and rebuilds the list and badge counts from DataManager. Claiming a reward takes
 * two steps: RequestMissionComplete remembers the mission and sends the reward packet, and
 * ReceiveMissionComplete refreshes the screen and shows that mission in the result panel.
 */
using UnityEngine;

public class UIPanel_Mission : UI_Panel
{
    public UIReuseGrid m_Grid_Mission;
    public UIPanel m_ScrollView;
    public UIMainUI_Topbar m_TopBar;
    /// <summary>
    /// Tab highlight groups; their activeSelf state is the panel's only record of which tab is
    /// open.
    /// </summary>
    public GameObject m_Group_Daily_On;
    public GameObject m_Group_Season_On;
    public GameObject m_Group_Achievement_On;

    /// <summary>
    /// Holds the countdown label; it is shown on the daily and season tabs and hidden on the
    /// achievement tab.
    /// </summary>
    public GameObject m_Group_Time;
    public UILabel m_Label_Time;
    public UILabel m_Label_Daily_Notice;
    public UILabel m_Label_Season_Notice;
    public UILabel m_Label_Achievement_Notice;

    public GameObject m_Group_Daily_New;
    public GameObject m_Group_Season_New;
    public GameObject m_Group_Achievement_New;

    /// <summary>
    /// Set by RequestMissionComplete and read by ReceiveMissionComplete, so the result panel can
    /// show the mission whose reward was claimed; it is cleared afterwards.
    /// </summary>
    RecvMissionInfo m_Select_Info;

    bool m_isInvalidateState = false;

    bool m_Update;

    protected override void OnAwake()
	{
        UI.AddPanel(this);
        EnableFade(0.2f, 0.15f);
    }

    protected override void OnInvalidate()
    {
        m_isInvalidateState = true;
        // Refreshes only while visible, so invalidating a hidden panel sends no mission-info
        // request.
        if (IsVisible())
        {
            RefreshSetting();
        }
    }

    void OnEnable()
    {
        m_isInvalidateState = false;
        Invalidate();
    }

    

    public void RefreshSetting()
    {
        if (m_TopBar != null)
            m_TopBar.SetData();

        m_Label_Time.text = DataManager.Instance.m_RecvUserData.GetMissionDailyEndTime();

        // Only requests data; the grid and badges are rebuilt by Recv_Mission_Info, not here.
        WebPacketManager.Instance.Send_Packet_Mission_Info();

        // A visible PVP matching panel gets SetPanelChange_Main(false); a hidden or missing one is
        // left alone.
        UI.GetPanel<UIPanel_PVPBattleMatching>((panel) =>
        {
            if (panel != null)
            {
                if (panel.IsVisible())
                {
                    panel.SetPanelChange_Main(false);
                }
            }
        });
    }

    /// <summary>
    /// Types 1 to 4 map to Common text ids 755 to 758; any other value leaves text as an empty
    /// string.
    /// </summary>
    public void ChangeText(int type)
    {
        string text = string.Empty;
        if (type.Equals(1))
        {
            text = LocalizationManager.Instance.GetTextValue(755, LanguageDefine.Type.Common, LanguageDefine.StringType.name);
        }
        else if (type.Equals(2))
        {
            text = LocalizationManager.Instance.GetTextValue(756, LanguageDefine.Type.Common, LanguageDefine.StringType.name);
        }
        else if (type.Equals(3))
        {
            text = LocalizationManager.Instance.GetTextValue(757, LanguageDefine.Type.Common, LanguageDefine.StringType.name);
        }
        else if (type.Equals(4))
        {
            text = LocalizationManager.Instance.GetTextValue(758, LanguageDefine.Type.Common, LanguageDefine.StringType.name);
        }
    }

    public void RefreshList()
    {
        // Rebuilds only the tab whose group is active; if no group is active, nothing is rebuilt.
        if (m_Group_Daily_On.activeSelf)
        {
            SetList_Daily();
        }
        else if (m_Group_Season_On.activeSelf)
        {
            SetList_Season();
        }
        else if (m_Group_Achievement_On.activeSelf)
        {
            SetList_Achievement();
        }
    }

    public void Recv_Mission_Info()
    {
        // Always lands on the daily tab, whichever tab was open before.
        m_Group_Time.SetActive(true);
        m_Group_Daily_On.SetActive(true);
        m_Group_Season_On.SetActive(false);
        m_Group_Achievement_On.SetActive(false);
        SetList_Daily();
        SetNotice();
    }

    void SetNotice()
    {
        int day = 0;
        int season = 0;
        int achievement = 0;
        // Each loop adds one per entry, so day, season and achievement end up equal to the Count
        // of their complete lists.
        for (int i=0;i<DataManager.Instance.m_RecvMissionData.m_Daily_Mission_Complete.Count;i++)
        {
            day++;
        }
        for (int i = 0; i < DataManager.Instance.m_RecvMissionData.m_Season_Mission_Complete.Count; i++)
        {
            season++;
        }
        for (int i = 0; i < DataManager.Instance.m_RecvMissionData.m_Achievement_Mission_Complete.Count; i++)
        {
            achievement++;
        }

        // A zero count hides the badge, but the text is still written so it is current when the
        // badge shows again.
        if (day <= 0)
        {
            m_Label_Daily_Notice.gameObject.SetActive(false);
            m_Label_Daily_Notice.text = day.ToString();
        }
        else
        {
            m_Label_Daily_Notice.gameObject.SetActive(true);
            m_Label_Daily_Notice.text = day.ToString();
        }

        if (season <= 0)
        {
            m_Label_Season_Notice.gameObject.SetActive(false);
            m_Label_Season_Notice.text = season.ToString();
        }
        else
        {
            m_Label_Season_Notice.gameObject.SetActive(true);
            m_Label_Season_Notice.text = season.ToString();
        }

        if (achievement <= 0)
        {
            m_Label_Achievement_Notice.gameObject.SetActive(false);
            m_Label_Achievement_Notice.text = achievement.ToString();
        }
        else
        {
            m_Label_Achievement_Notice.gameObject.SetActive(true);
            m_Label_Achievement_Notice.text = achievement.ToString();
        }
    }

    public void ResetPos()
    {
        // A missing scroll view leaves the position untouched.
        if (m_ScrollView == null)
            return;

        SpringPanel panel = m_ScrollView.GetComponent<SpringPanel>();
        // Zeroing the spring strength keeps a running spring from moving the view away from the
        // reset position.
        if (panel != null)
            panel.strength = 0;

        // Position and clipOffset are zeroed together so the clip region and the content stay
        // aligned at the top.
        m_ScrollView.transform.localPosition = new Vector3(0, 0, 0);
        m_ScrollView.clipOffset = new Vector2(0, 0);
    }

    /// <summary>
    /// Daily cells are numbered from 1 (i + 1) after the ad row 0, while season and achievement cells use i as is.
    /// Closed entries are skipped, so the numbers can have gaps.
    /// </summary>
    void SetList_Daily()
    {
        ResetPos();
        // Clearing first means that switching tabs replaces the previous tab's cells instead of
        // appending to them.
        m_Grid_Mission.ClearItem();
        // The extra first cell has index 0, no mission info and the flag set to true.
        m_Grid_Mission.AddItem(new UIListItem_MissionCellData(0, null, true));

        for (int i = 0; i < DataManager.Instance.m_RecvMissionData.m_List_Daily.Count; i++)
        {
            RecvMissionInfo info = DataManager.Instance.m_RecvMissionData.m_List_Daily[i];
            if (info.m_bOpen == true)
            {
                UIListItem_MissionCellData data = new UIListItem_MissionCellData(i + 1, info);
                m_Grid_Mission.AddItem(data);
            }
        }
        // Called once after the loop, when every open mission has been added.
        m_Grid_Mission.UpdateAllCellData();
    }

    void SetList_Season()
    {
        ResetPos();
        m_Grid_Mission.ClearItem();

        for (int i = 0; i < DataManager.Instance.m_RecvMissionData.m_List_Season.Count; i++)
        {
            RecvMissionInfo info = DataManager.Instance.m_RecvMissionData.m_List_Season[i];
            if (info.m_bOpen == true)
            {
                UIListItem_MissionCellData data = new UIListItem_MissionCellData(i, info);
                m_Grid_Mission.AddItem(data);
            }
        }
        m_Grid_Mission.UpdateAllCellData();
    }

    void SetList_Achievement()
    {
        ResetPos();
        m_Grid_Mission.ClearItem();

        for (int i = 0; i < DataManager.Instance.m_RecvMissionData.m_List_Achievement.Count; i++)
        {
            RecvMissionInfo info = DataManager.Instance.m_RecvMissionData.m_List_Achievement[i];
            if (info.m_bOpen == true)
            {
                UIListItem_MissionCellData data = new UIListItem_MissionCellData(i, info);
                m_Grid_Mission.AddItem(data);
            }
        }
        m_Grid_Mission.UpdateAllCellData();
    }

    public void RequestMissionComplete(RecvMissionInfo info)
    {
        m_Select_Info = info;
        // The mission code is cast to int for the packet; m_Select_Info stays set until
        // ReceiveMissionComplete clears it.
        WebPacketManager.Instance.Send_Packet_Mission_Reward(m_Select_Info.m_nType, (int)m_Select_Info.m_nCode);
    }

    public void ReceiveMissionComplete()
    {
        if (m_TopBar != null)
            m_TopBar.SetData();

        // Rebuilds the active tab from DataManager before the result panel opens.
        RefreshList();

        UI.SetVisiblePanel<UIPanel_Gacha_Result>(true, (panel) =>
        {
            if (panel != null)
            {
                // Shows the mission remembered by RequestMissionComplete.
                panel.SetData(m_Select_Info);
            }
        });
        m_Select_Info = null;
        // Badge counts are recomputed from the complete lists after the reward.
        SetNotice();
    }

    public void OnButton_Daily()
    {
        SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_Touch);
        // Tapping the tab that is already active does nothing: no list rebuild and no scroll
        // reset.
        if (!m_Group_Daily_On.activeSelf)
        {
            m_Group_Time.SetActive(true);
            m_Label_Time.text = DataManager.Instance.m_RecvUserData.GetMissionDailyEndTime();
            m_Group_Daily_On.SetActive(true);
            m_Group_Season_On.SetActive(false);
            m_Group_Achievement_On.SetActive(false);
            SetList_Daily();
        }
    }

    public void OnButton_Season()
    {
        SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_Touch);
        if (!m_Group_Season_On.activeSelf)
        {
            m_Group_Time.SetActive(true);
            // The season tab shows the season end time instead of the daily one.
            m_Label_Time.text = DataManager.Instance.m_RecvUserData.GetSeasonEndTime();
            m_Group_Daily_On.SetActive(false);
            m_Group_Season_On.SetActive(true);
            m_Group_Achievement_On.SetActive(false);
            SetList_Season();
        }
    }

    public void OnButton_Achievement()
    {
        SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_Touch);
        if (!m_Group_Achievement_On.activeSelf)
        {
            // Hiding the time group here goes with OnUpdate, which stops ticking on this tab
            // because neither the daily nor the season group is active.
            m_Group_Time.SetActive(false);
            m_Group_Daily_On.SetActive(false);
            m_Group_Season_On.SetActive(false);
            m_Group_Achievement_On.SetActive(true);
            SetList_Achievement();
        }
    }

    public override void OnButtonClose()
    {
        SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_Cancel);
        // This panel hides only inside the callback, once the main UI panel is returned non-null;
        // otherwise it stays open.
        UI.SetVisiblePanel<UIPanel_MainUI>(true, (panel) =>
        {
            if (panel != null)
            {
                this.SetVisible(false);
            }
        });
    }

    /// <summary>
    /// Seconds gathered toward the next countdown refresh; it only advances while the daily or
    /// season tab is on.
    /// </summary>
    float currTime = 0f;
    protected override void OnUpdate()
    {
        if (m_Group_Daily_On.activeSelf || m_Group_Season_On.activeSelf)
        {
            currTime += Time.deltaTime;
            // Refreshes about once a second and resets to 0 rather than subtracting 1, so at 60
            // fps (about 0.0167 s per frame) the refresh comes near the 60th frame and any excess
            // over 1 s is dropped.
            if (currTime >= 1f)
            {
                if (m_Group_Daily_On.activeSelf)
                {
                    m_Label_Time.text = DataManager.Instance.m_RecvUserData.GetMissionDailyEndTime();
                }
                else if (m_Group_Season_On.activeSelf)
                {
                    m_Label_Time.text = DataManager.Instance.m_RecvUserData.GetSeasonEndTime();
                }
                currTime = 0f;
            }
        }
    }
}
