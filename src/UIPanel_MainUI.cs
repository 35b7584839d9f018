/*
 * Drives the main lobby panel. Once invalidated, RefreshSetting fills in the top bar, the deck
 * pager, the lobby heroes, the notice badges, the hot-time banner and the idle-gold gauge, then
 * slides the frame in with staggered tweens. OnInvalidate chooses between that refresh and a
 * one-time chain of three produce cutscenes. Each cutscene's finish callback loads the next one,
 * and after the last one control returns to RefreshSetting. OnUpdate polls the gauge, the hidden
 * badges and the hot-time timers once per second. Button handlers open other panels and close the
 * lobby heroes, and two of them save the deck picked in the pager as the user's deck.
 */
using UnityEngine;

public class UIPanel_MainUI : UI_Panel
{
    public UIMainUI_Topbar m_TopBar;
    public UILabel m_Label_DeckName;
    public Transform m_Transform_Page_Select;
    public GameObject[] m_Object_Page_BG;
    public UISprite m_Sprite_Page_Prev_Button;
    public UISprite m_Sprite_Page_Next_Button;
    public UILabel[] m_Label_HeroName;
    public GameObject m_Notice_Hero;
    public GameObject m_Notice_Unit;
    public GameObject m_Notice_Post;
    public GameObject m_Notice_Mission;
    public GameObject m_Notice_Supply;
    public GameObject m_Notice_Shop;
    public UILabel m_Label_Notice_Mission;
    public UILabel m_Label_Notice_Supply;
    public GameObject m_Hottime_Craft;
    public GameObject m_Hottime_EquipExp;
    public GameObject m_Hottime_UnitResearch;
    public GameObject m_Hottime_PVP;
    public GameObject m_Hottime_Icon;
    public UILabel m_Label_Hottime_Info;
    public UILabel m_Label_Hottime_Time;
    public GameObject m_Group_Grow_Gold;
    public GameObject m_Object_Grow_Gold_Max;
    public UISprite m_Sprite_Grow_Gold;
    public UILabel m_Label_Grow_Gold;
    public UILabel m_Label_Grow_Gold_Time;
    public TweenPosition m_Tween_UITop;
    public TweenPosition m_Tween_UITopLeft;
    public TweenPosition m_Tween_UITopRight;
    public TweenPosition m_Tween_UIGold;
    public TweenPosition m_Tween_UIGoogle;
    public TweenPosition m_Tween_UIHotTime;
    public TweenPosition m_Tween_Bottom_Bar;
    public TweenPosition m_Tween_Bottom_Battle;
    public TweenPosition m_Tween_Bottom_WorldMap;
    public TweenPosition m_Tween_Bottom_Deck;
    public TweenPosition m_Tween_Bottom_Hero;
    public TweenPosition m_Tween_Bottom_Unit;
    public TweenPosition m_Tween_Bottom_Rune;
    public TweenPosition m_Tween_Bottom_Shop;
    public TweenPosition m_Tween_Bottom_Mission;
    public TweenAlpha m_Tween_Name1;
    public TweenAlpha m_Tween_Name2;
    public TweenAlpha m_Tween_Name3;
    public TweenAlpha m_Tween_HotTime_Info;
    public GameObject m_Object_WorldMap_None;
    /// <summary>
    /// Set when a visible PVP matching panel is found during a refresh, and cleared at the top of
    /// the next refresh. While it is true, OnButton_WorldMap shows a toast instead of opening the
    /// world map.
    /// </summary>
    private bool m_PVP_Searching;
    public UIGetResourceEffect m_ResourceEffect;

    /// <summary>
    /// True from OnAwake until the first refresh. That refresh uses it to delay the slide-in tweens
    /// through OpenDealy instead of playing them at once.
    /// </summary>
    private bool m_Awake;
    /// <summary>
    /// Gate for RefreshSetting. OnEnable clears it and OnInvalidate sets it, so a refresh requested
    /// before an invalidation returns without doing anything.
    /// </summary>
    private bool m_isInvalidateState;
    /// <summary>
    /// Zero-based page of the deck pager. The server's used-deck number is one-based, so deck 1
    /// maps to index 0, and the handlers add 1 back when saving.
    /// </summary>
    private int m_DeckEditIndex;
    /// <summary>
    /// Layout positions of the hero name labels, recorded by InitOriginPos and restored by
    /// HeroNameObjectReposition on wide screens. The array holds three entries, so m_Label_HeroName
    /// must not have more than three labels.
    /// </summary>
    private Vector3[] m_originHeroNamePos = new Vector3[3];
    /// <summary>
    /// Slide-in length for every position tween. It is also the start delay of the name fades, so
    /// the names appear after the frame has arrived.
    /// </summary>
    public float m_Tween_Duration = 0.7f;
    /// <summary>
    /// Stagger delays for the slide-in. Tweens that share a value start together; for example, the
    /// battle and deck buttons both start at 0.1 seconds.
    /// </summary>
    public float m_Tween_Delay1 = 0.1f;
    public float m_Tween_Delay2 = 0.2f;
    public float m_Tween_Delay3 = 0.3f;
    public float m_Tween_Delay4 = 0.4f;
    /// <summary>
    /// Number of cutscenes in the chain. PlayCutscene_End reads m_cutSceneProduceString at the play
    /// index while that index is below this value, so it must not exceed the array's length.
    /// </summary>
    public int m_maxProduce = 3;
    /// <summary>
    /// Resource names of the cutscene prefabs, in play order. Each name also selects the produce
    /// entries whose _produceName equals it.
    /// </summary>
    public string[] m_cutSceneProduceString = new string[]
    {
        "produce_1001",
        "produce_1002",
        "produce_1008",
    };
    /// <summary>
    /// Every produce entry keyed by _dataID. It is loaded once per cutscene run and set to null
    /// when the chain ends.
    /// </summary>
    public System.Collections.Generic.Dictionary<int, ProduceData> m_allProduceDataList = null;
    /// <summary>
    /// Entries for the cutscene now playing. It is refilled for each prefab and cleared by
    /// PlayCutscene_End before the next one loads.
    /// </summary>
    public System.Collections.Generic.Dictionary<int, ProduceData> m_selectProduceDataList = null;
    public ProduceEventDataManager m_produceManager = null;
    /// <summary>
    /// Index of the next cutscene to load. It is incremented right after a prefab is set up, so
    /// inside PlayCutscene_End it already points past the cutscene that just finished.
    /// </summary>
    public int m_producePlayIndex = 0;
    public GameObject m_cutProduceObject = null;
    /// <summary>
    /// Seconds gathered by OnUpdate toward the next one-second poll.
    /// </summary>
    private float currTime;

    protected override void OnAwake()
    {
        // Registers the panel with UI and marks the first refresh as still pending, which makes
        // that refresh take the delayed slide-in path.
        UI.AddPanel(this);
        m_Awake = true;
    }
    protected override void OnInvalidate()
    {
        // A CUT_Produce value of 1 means the cutscenes are done or skipped, so the panel only
        // refreshes, and only if it is shown. Any other value goes to PlayCutscene, which acts
        // only on 0.
        m_isInvalidateState = true;
        if (OptionManager.CUT_Produce == 1)
        {
            if (IsVisible())
            {
                RefreshSetting(true);
            }
        }
        else
        {
            PlayCutscene();
        }
    }
    private void OnEnable()
    {
        // Subscribes the log handler that OnEnd removes. It clears the refresh gate before asking
        // for an invalidation, so the refresh runs from that new invalidation.
        Application.logMessageReceived += OnLog;
        m_isInvalidateState = false;
        Invalidate();
    }

    /// <summary>
    /// Rebuilds the lobby for the current deck and data. The first call after awake delays the
    /// slide-in by 0.2 seconds, or by 2 seconds when the tutorial check returns tuto0. Later calls
    /// slide in at once when moveUI is true. After that it updates the top bar, pager, lobby
    /// heroes, BGM, any pending PVP error, badges, hot-time and gauge, and finally records the hero
    /// name positions.
    /// </summary>
    public void RefreshSetting(bool moveUI = true)
    {
        if (!m_isInvalidateState)
        {
            return;
        }

        m_Object_WorldMap_None.SetActive(false);
        m_PVP_Searching = false;

        if (m_Awake)
        {
            m_Awake = false;

            float waitTime = 0.2f;
            if (TutorialManager.Get() != null)
            {
                // Moves the tutorial manager forward to the server's step when the server is
                // ahead, so the check below looks at the correct step.
                if (DataManager.Instance.m_RecvUserData.m_nTutorialStep > TutorialManager.Get().GetNowTutoIndex())
                {
                    TutorialManager.Get().SetNowTutoIndex(DataManager.Instance.m_RecvUserData.m_nTutorialStep);
                }

                string str = TutorialManager.Get().CheckTutorial(TutorialManager.Get().GetNowTutoIndex());
                if (str.Equals("tuto0"))
                {
                    waitTime = 2f;
                }
            }

            StartCoroutine(OpenDealy(waitTime));
        }
        else
        {
            if (moveUI)
            {
                UIMove_Top();
                UIMove_Bottom();
                UIMove_Right();

                SetAlpha_Name();
            }

            // PVP 매칭 준비 & 매칭 중이면 상단바가 보이지 않도록 패킷에 보냈던 메시지 보냄
            UI.GetPanel<UIPanel_PVPBattleMatching>(delegate (UIPanel_PVPBattleMatching panel)
            {
                if (panel != null)
                {
                    if (panel.IsVisible())
                    {
                        // Blocks the world map button until the next refresh clears this flag at
                        // its top.
                        m_PVP_Searching = true;

                        panel.SetPanelChange_Main(true);
                    }
                }
            });
        }

        m_TopBar.SetData();

        // Example: an m_nUsedDeck of 3 gives index 2 and a page marker x of 2*24 - 48 = 0. Deck 1
        // gives x = -48, so the pages sit 24 units apart.
        m_DeckEditIndex = DataManager.Instance.m_RecvUserData.m_nUsedDeck - 1;
        m_Transform_Page_Select.localPosition = new Vector3((m_DeckEditIndex * 24) - 48, 0, 0);
        SetData_DeckName();

        DeckPageBG();

        UI_CharacterManager.Instance.OpenLobby(m_DeckEditIndex);

        // Lobby BGM starts only when SetOpen returns false.
        if (!DataManager.Instance.m_GameResultData.SetOpen())
        {
            SoundManager.Get().PlayBGM(SSGBGMType.Lobby, true);
        }

        // The error flag is consumed here, so the message box appears only once. The PVP lobby
        // panel is then refreshed if it exists.
        if (DataManager.Instance.m_GameResultData.m_PVP_Matching_Error)
        {
            DataManager.Instance.m_GameResultData.m_PVP_Matching_Error = false;
            UI.OpenMessageBox(10000, 20065);

            UI.GetPanel<UIPanel_PVPBattleLobby>(delegate (UIPanel_PVPBattleLobby panel)
            {
                if (panel != null)
                {
                    panel.RefreshSetting();
                }
            });
        }

        CheckNotice();

        CheckHotTime();

        // The gauge is skipped while a tutorial is playing, and also when no tutorial manager
        // exists.
        if (TutorialManager.Get() != null && !TutorialManager.Get().isPlay())
        {
            CheckGrowResource();
        }

        // Records the name labels' current positions. These are the originals that
        // HeroNameObjectReposition restores on wide screens.
        InitOriginPos();
    }

    /// <summary>
    /// Shows a page background on each slot at or past the deck count and resets both arrow sprites
    /// to opaque. It then dims one arrow to alpha 120: next when on the last deck, or else prev
    /// when on the first. Example: with 3 decks at index 2, slots 3 and up show a background and
    /// next is dimmed. The two checks exclude each other, so at most one arrow is dimmed.
    /// </summary>
    private void DeckPageBG()
    {
        int listCount = DataManager.Instance.m_RecvDeckData.GetListRecvDeckInfoCount();
        for (int i = 0; i < m_Object_Page_BG.Length; i++)
        {
            if (i < listCount)
            {
                m_Object_Page_BG[i].SetActive(false);
            }
            else
            {
                m_Object_Page_BG[i].SetActive(true);
            }
        }

        m_Sprite_Page_Prev_Button.color = new Color32((byte)255, (byte)255, (byte)255, (byte)255);
        m_Sprite_Page_Next_Button.color = new Color32((byte)255, (byte)255, (byte)255, (byte)255);

        if ((m_DeckEditIndex + 1) >= listCount)
        {
            m_Sprite_Page_Next_Button.color = new Color32((byte)255, (byte)255, (byte)255, (byte)120);
        }
        else if (m_DeckEditIndex <= 0)
        {
            m_Sprite_Page_Prev_Button.color = new Color32((byte)255, (byte)255, (byte)255, (byte)120);
        }
    }
    public void RefreshTopBarInfo()
    {
        m_TopBar.SetData();
    }

    /// <summary>
    /// Checks five hot-time kinds in a fixed order. It shows the icon of each active kind and adds
    /// that kind's localized name on its own line. Each active kind overwrites the time label, so
    /// the last active kind in the order sets the time, and checkFirstHotTimeType ends as that
    /// kind's number, or 0 when none is active. PVP honor and PVP win bonus share one icon and
    /// exclude each other, with honor checked first.
    /// </summary>
    private void CheckHotTime()
    {
        int checkFirstHotTimeType = 0;
        string get_longstr = string.Empty;

        if (DataManager.Instance.m_HotTimeInfoData.CheckHotTime_CraftEquipTime() == 1)
        {
            checkFirstHotTimeType = 1;
            m_Hottime_Craft.SetActive(true);
            get_longstr += LocalizationManager.Instance.GetTextValue(9590004, LanguageDefine.Type.Common, LanguageDefine.StringType.name);
            m_Label_Hottime_Time.text = DataManager.Instance.m_HotTimeInfoData.GetHotTime_CraftEquipTimeTime();
        }
        else
        {
            m_Hottime_Craft.SetActive(false);
        }

        if (DataManager.Instance.m_HotTimeInfoData.CheckHotTime_EnchantEquipExp() == 1)
        {
            checkFirstHotTimeType = 2;
            m_Hottime_EquipExp.SetActive(true);
            if (get_longstr != string.Empty)
            {
                get_longstr += "\n";
            }
            get_longstr += LocalizationManager.Instance.GetTextValue(9590000, LanguageDefine.Type.Common, LanguageDefine.StringType.name);
            m_Label_Hottime_Time.text = DataManager.Instance.m_HotTimeInfoData.GetHotTime_EnchantEquipExpTime();
        }
        else
        {
            m_Hottime_EquipExp.SetActive(false);
        }

        if (DataManager.Instance.m_HotTimeInfoData.CheckHotTime_PVPHonor())
        {
            checkFirstHotTimeType = 3;
            m_Hottime_PVP.SetActive(true);
            if (get_longstr != string.Empty)
            {
                get_longstr += "\n";
            }
            get_longstr += LocalizationManager.Instance.GetTextValue(9590002, LanguageDefine.Type.Common, LanguageDefine.StringType.name);
            m_Label_Hottime_Time.text = DataManager.Instance.m_HotTimeInfoData.GetHotTime_PVPHonorTime();
        }
        else if (DataManager.Instance.m_HotTimeInfoData.CheckHotTime_PVPWinBonus())
        {
            checkFirstHotTimeType = 4;
            m_Hottime_PVP.SetActive(true);
            if (get_longstr != string.Empty)
            {
                get_longstr += "\n";
            }
            get_longstr += LocalizationManager.Instance.GetTextValue(9590001, LanguageDefine.Type.Common, LanguageDefine.StringType.name);
            m_Label_Hottime_Time.text = DataManager.Instance.m_HotTimeInfoData.GetHotTime_PVPWinBonusTime();
        }
        else
        {
            m_Hottime_PVP.SetActive(false);
        }

        if (DataManager.Instance.m_HotTimeInfoData.CheckHotTime_UnitResearchPrice() == 1)
        {
            checkFirstHotTimeType = 5;
            m_Hottime_UnitResearch.SetActive(true);
            if (get_longstr != string.Empty)
            {
                get_longstr += "\n";
            }
            get_longstr += LocalizationManager.Instance.GetTextValue(9590003, LanguageDefine.Type.Common, LanguageDefine.StringType.name);
            m_Label_Hottime_Time.text = DataManager.Instance.m_HotTimeInfoData.GetHotTime_UnitResearchPriceTime();
        }
        else
        {
            m_Hottime_UnitResearch.SetActive(false);
        }

        if (checkFirstHotTimeType == 0)
        {
            m_Hottime_Icon.SetActive(false);
        }
        else
        {
            // Fades the info text in after 2 seconds, finishing at 2.5 seconds. The fade-out is
            // scheduled below for the 4-second mark.
            m_Tween_HotTime_Info.enabled = true;
            m_Tween_HotTime_Info.delay = 2f;
            m_Tween_HotTime_Info.from = 0f;
            m_Tween_HotTime_Info.to = 1f;
            m_Tween_HotTime_Info.duration = 0.5f;
            m_Tween_HotTime_Info.ResetToBeginning();
            m_Tween_HotTime_Info.Play(true);

            // Cancelling first stops an older scheduled fade-out from hiding the text early.
            CancelInvoke("WaitingHotTimeInfo");
            Invoke("WaitingHotTimeInfo", 4f);

            m_Label_Hottime_Info.text = get_longstr;

            m_Hottime_Icon.SetActive(true);
        }
    }

    /// <summary>
    /// Shows the icon of one newly started hot-time kind and replaces the info text with that
    /// kind's name alone. It replays the banner slide and an undelayed fade-in, and fades out again
    /// 4 seconds later. A type outside 1 to 5 still shows the banner, with empty text.
    /// </summary>
    void ChangeHotTime(int type)
    {
        string get_longstr = string.Empty;
        if (type == 1)
        {
            m_Hottime_Craft.SetActive(true);
            get_longstr += LocalizationManager.Instance.GetTextValue(9590004, LanguageDefine.Type.Common, LanguageDefine.StringType.name);
        }
        else if (type == 2)
        {
            m_Hottime_EquipExp.SetActive(true);
            if (get_longstr != string.Empty)
            {
                get_longstr += "\n";
            }
            get_longstr += LocalizationManager.Instance.GetTextValue(9590000, LanguageDefine.Type.Common, LanguageDefine.StringType.name);
        }
        else if (type == 3)
        {
            m_Hottime_PVP.SetActive(true);
            if (get_longstr != string.Empty)
            {
                get_longstr += "\n";
            }
            get_longstr += LocalizationManager.Instance.GetTextValue(9590002, LanguageDefine.Type.Common, LanguageDefine.StringType.name);
        }
        else if (type == 4)
        {
            m_Hottime_PVP.SetActive(true);
            if (get_longstr != string.Empty)
            {
                get_longstr += "\n";
            }
            get_longstr += LocalizationManager.Instance.GetTextValue(9590001, LanguageDefine.Type.Common, LanguageDefine.StringType.name);
        }
        else if (type == 5)
        {
            m_Hottime_UnitResearch.SetActive(true);
            if (get_longstr != string.Empty)
            {
                get_longstr += "\n";
            }
            get_longstr += LocalizationManager.Instance.GetTextValue(9590003, LanguageDefine.Type.Common, LanguageDefine.StringType.name);
        }

        m_Hottime_Icon.SetActive(true);
        
        m_Tween_HotTime_Info.enabled = true;
        m_Tween_HotTime_Info.delay = 0f;
        m_Tween_HotTime_Info.from = 0f;
        m_Tween_HotTime_Info.to = 1f;
        m_Tween_HotTime_Info.duration = 0.5f;
        m_Tween_HotTime_Info.ResetToBeginning();
        m_Tween_HotTime_Info.Play(true);

        m_Tween_UIHotTime.ResetToBeginning();
        m_Tween_UIHotTime.Play(true);

        CancelInvoke("WaitingHotTimeInfo");
        Invoke("WaitingHotTimeInfo", 4f);

        m_Label_Hottime_Info.text = get_longstr;
    }
    /// <summary>
    /// Per-second poll that uses the same order and priority as CheckHotTime. A kind that is active
    /// while its icon is hidden counts as newly started and goes through ChangeHotTime; otherwise
    /// only the time label is updated. Icons of kinds that have ended are hidden, and the banner
    /// icon follows whether any kind is active.
    /// </summary>
    void CheckHotTime_Time()
    {
        int checkFirstHotTimeType = 0;

        if (DataManager.Instance.m_HotTimeInfoData.CheckHotTime_CraftEquipTime() == 1)
        {
            checkFirstHotTimeType = 1;
            if (!m_Hottime_Craft.activeSelf)
            {
                ChangeHotTime(checkFirstHotTimeType);
            }
            m_Label_Hottime_Time.text = DataManager.Instance.m_HotTimeInfoData.GetHotTime_CraftEquipTimeTime();
        }
        else
        {
            m_Hottime_Craft.SetActive(false);
        }

        if (DataManager.Instance.m_HotTimeInfoData.CheckHotTime_EnchantEquipExp() == 1)
        {
            checkFirstHotTimeType = 2;
            if (!m_Hottime_EquipExp.activeSelf)
            {
                ChangeHotTime(checkFirstHotTimeType);
            }
            m_Label_Hottime_Time.text = DataManager.Instance.m_HotTimeInfoData.GetHotTime_EnchantEquipExpTime();
        }
        else
        {
            m_Hottime_EquipExp.SetActive(false);
        }

        if (DataManager.Instance.m_HotTimeInfoData.CheckHotTime_PVPHonor())
        {
            checkFirstHotTimeType = 3;
            if (!m_Hottime_PVP.activeSelf)
            {
                ChangeHotTime(checkFirstHotTimeType);
            }
            m_Label_Hottime_Time.text = DataManager.Instance.m_HotTimeInfoData.GetHotTime_PVPHonorTime();
        }
        else if (DataManager.Instance.m_HotTimeInfoData.CheckHotTime_PVPWinBonus())
        {
            checkFirstHotTimeType = 4;
            if (!m_Hottime_PVP.activeSelf)
            {
                ChangeHotTime(checkFirstHotTimeType);
            }
            m_Label_Hottime_Time.text = DataManager.Instance.m_HotTimeInfoData.GetHotTime_PVPWinBonusTime();
        }
        else
        {
            m_Hottime_PVP.SetActive(false);
        }

        if (DataManager.Instance.m_HotTimeInfoData.CheckHotTime_UnitResearchPrice() == 1)
        {
            checkFirstHotTimeType = 5;
            if (!m_Hottime_UnitResearch.activeSelf)
            {
                ChangeHotTime(checkFirstHotTimeType);
            }
            m_Label_Hottime_Time.text = DataManager.Instance.m_HotTimeInfoData.GetHotTime_UnitResearchPriceTime();
        }
        else
        {
            m_Hottime_UnitResearch.SetActive(false);
        }

        if (checkFirstHotTimeType == 0)
        {
            if (m_Hottime_Icon.activeSelf)
            {
                m_Hottime_Icon.SetActive(false);
            }
        }
        else
        {
            if (!m_Hottime_Icon.activeSelf)
            {
                m_Hottime_Icon.SetActive(true);
            }
        }
    }

    /// <summary>
    /// During a tutorial all six badges are hidden. Otherwise the main lobby packet is sent, unless
    /// the PVEAct or PVEWorldMap panel is visible.
    /// </summary>
    private void CheckNotice()
    {
        if(TutorialManager.Get() != null && TutorialManager.Get().isPlay())
        {
            m_Notice_Hero.SetActive(false);
            m_Notice_Unit.SetActive(false);
            m_Notice_Post.SetActive(false);
            m_Notice_Mission.SetActive(false);
            m_Notice_Supply.SetActive(false);
            m_Notice_Shop.SetActive(false);
        }
        else
        {
            var panelWorldMap = UI.GetPanel<UIPanel_PVEAct>();
            bool isWorldMap = false;
            if(panelWorldMap != null && panelWorldMap.IsVisible())
            {
                isWorldMap = true;
            }
            var panelEpisode = UI.GetPanel<UIPanel_PVEWorldMap>();
            if (panelEpisode != null && panelEpisode.IsVisible())
            {
                isWorldMap = true;
            }
            if(!isWorldMap)
                WebPacketManager.Instance.Send_Packet_MainLobby();
        }
    }

    /// <summary>
    /// Hides the shop badge, asks the server for mail, mission and supply data, then works out the
    /// hero and unit badges locally. The hero badge is set by the first row where an owned hero has
    /// a positive token requirement met by its held token count, or where an unowned hero's
    /// converted token is held at least once. The unit badge is set by the first unit whose upgrade
    /// timer has reached zero or that is marked new.
    /// </summary>
    public void SetNotices()
    {
        m_Notice_Shop.SetActive(false);

        // Server
        WebPacketManager.Instance.Send_Packet_Mail_Get();
        WebPacketManager.Instance.Send_Packet_Mission_Info();
        WebPacketManager.Instance.Send_Packet_Supply_Info();

        bool isHero = false;
        // Rows are fetched by position from 0 to Count-1, and a position whose lookup fails is
        // skipped.
        for (int i = 0; i < TableManager.Get().m_HeroUiInfoTable.dataMap.Count; i++)
        {
            uiInfo get_data = null;
            if (TableManager.Get().m_HeroUiInfoTable.GetData(i, out get_data))
            {
                RecvHeroInfo recvHeroInfo = DataManager.Instance.m_RecvHeroData.GetRecvHeroInfo_PrtCode(get_data.prtHeroCode);
                if (recvHeroInfo != null)
                {
                    RecvItemInfo recvItemInfo = DataManager.Instance.m_RecvItemData.GetItemInfo_Token(recvHeroInfo.GetData_TokenCode());
                    if (recvItemInfo != null)
                    {
                        int tokenAmount = recvHeroInfo.GetData_TokenAmount();

                        if (tokenAmount > 0 && recvItemInfo.m_nCount >= tokenAmount)
                        {
                            isHero = true;
                            break;
                        }
                    }
                }
                else
                {
                    long itemTokenCode = CommonDefine.UI.Item.ConvertHeroToToken(get_data.prtHeroCode.ToString());

                    RecvItemInfo recvItemInfo = DataManager.Instance.m_RecvItemData.GetItemInfo_Token(itemTokenCode);
                    if (recvItemInfo != null)
                    {
                        // An unowned hero needs only one token, so a held count of 1 is enough.
                        const int tokenAmount = 1;

                        if (tokenAmount > 0 && recvItemInfo.m_nCount >= tokenAmount)
                        {
                            isHero = true;
                            break;
                        }
                    }
                }
            }
        }
        m_Notice_Hero.SetActive(isHero);

        bool isUnit = false;
        for (int i = 0; i < DataManager.Instance.m_RecvUnitData.GetListRecvUnitInfoCount(); i++)
        {
            RecvUnitInfo recvUnitInfo = DataManager.Instance.m_RecvUnitData.GetListRecvUnitInfo(i);

            RecvUpgradeUnitInfo get_upgradeinfo = DataManager.Instance.m_RecvUnitData.GetRecvUpgradeUnitInfo(recvUnitInfo.m_nCode);
            // A finished upgrade is checked before this unit's new flag.
            if (get_upgradeinfo != null && get_upgradeinfo.m_nTime <= 0)
            {
                isUnit = true;
                break;
            }
            else
            {
                if (recvUnitInfo != null)
                {
                    if (recvUnitInfo.m_Is_New)
                    {
                        isUnit = true;
                        break;
                    }
                }
            }
        }
        m_Notice_Unit.SetActive(isUnit);
    }
    /// <summary>
    /// Runs the same test as the hero part of SetNotices, but it can only turn the badge on.
    /// OnUpdate calls it only while the badge is hidden.
    /// </summary>
    private void CheckNotice_Hero()
    {
        for (int i = 0; i < TableManager.Get().m_HeroUiInfoTable.dataMap.Count; i++)
        {
            uiInfo get_data = null;
            if (TableManager.Get().m_HeroUiInfoTable.GetData(i, out get_data))
            {
                RecvHeroInfo recvHeroInfo = DataManager.Instance.m_RecvHeroData.GetRecvHeroInfo_PrtCode(get_data.prtHeroCode);
                if (recvHeroInfo != null)
                {
                    RecvItemInfo recvItemInfo = DataManager.Instance.m_RecvItemData.GetItemInfo_Token(recvHeroInfo.GetData_TokenCode());
                    if (recvItemInfo != null)
                    {
                        int tokenAmount = recvHeroInfo.GetData_TokenAmount();

                        if (tokenAmount > 0 && recvItemInfo.m_nCount >= tokenAmount)
                        {
                            m_Notice_Hero.SetActive(true);
                            break;
                        }
                    }
                }
                else
                {
                    long itemTokenCode = CommonDefine.UI.Item.ConvertHeroToToken(get_data.prtHeroCode.ToString());

                    RecvItemInfo recvItemInfo = DataManager.Instance.m_RecvItemData.GetItemInfo_Token(itemTokenCode);
                    if (recvItemInfo != null)
                    {
                        const int tokenAmount = 1;

                        if (tokenAmount > 0 && recvItemInfo.m_nCount >= tokenAmount)
                        {
                            m_Notice_Hero.SetActive(true);
                            break;
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Only turns the badge on, for the first unit whose upgrade has a GetTime_Second of zero or
    /// less. It is skipped entirely when no upgrades are listed.
    /// </summary>
    private void CheckNotice_Unit()
    {
        if (DataManager.Instance.m_RecvUnitData.GetUpgradeUnitList().Count > 0)
        {
            for (int i = 0; i < DataManager.Instance.m_RecvUnitData.GetListRecvUnitInfoCount(); i++)
            {
                RecvUnitInfo recvUnitInfo = DataManager.Instance.m_RecvUnitData.GetListRecvUnitInfo(i);

                RecvUpgradeUnitInfo get_upgradeinfo = DataManager.Instance.m_RecvUnitData.GetRecvUpgradeUnitInfo(recvUnitInfo.m_nCode);
                if (get_upgradeinfo != null && get_upgradeinfo.GetTime_Second() <= 0)
                {
                    m_Notice_Unit.SetActive(true);
                    break;
                }
            }
        }
    }
    public void CheckNotice_Mail()
    {
        // The badge shows whether the mail list holds any entry.
        if (DataManager.Instance.m_RecvMailData.m_Mail_List.Count > 0)
        {
            m_Notice_Post.SetActive(true);
        }
        else
        {
            m_Notice_Post.SetActive(false);
        }
    }
    public void CheckNotice_Mission()
    {
        // Shows the mission badge with the alert count as its number, and hides it at zero or
        // below.
        if (DataManager.Instance.m_RecvUserData.m_AlerteMission > 0)
        {
            m_Notice_Mission.SetActive(true);
            m_Label_Notice_Mission.text = DataManager.Instance.m_RecvUserData.m_AlerteMission.ToString();
        }
        else
        {
            m_Notice_Mission.SetActive(false);
        }
    }
    /// <summary>
    /// Counts the item and hero supply slots that have a non-zero item ID and an m_Duration of zero
    /// or less. For example, two ready items and one ready hero show 3. Empty slots with ID 0 never
    /// count.
    /// </summary>
    public void CheckNotice_Supply()
    {
        int supplycount = 0;

        for (int i = 0; i < DataManager.Instance.m_RecvSupplyData.GetItemListCount(); i++)
        {
            RecvSupplyInfo recvSupplyInfo = DataManager.Instance.m_RecvSupplyData.GetSupplyItemInfo(i);
            if(recvSupplyInfo.m_ItemID != 0)
            {
                string getTime = recvSupplyInfo.GetTime();
                if (recvSupplyInfo.m_Duration <= 0)
                {
                    supplycount++;
                }
            }
        }
        for (int i = 0; i < DataManager.Instance.m_RecvSupplyData.GetHeroListCount(); i++)
        {
            RecvSupplyInfo recvSupplyInfo = DataManager.Instance.m_RecvSupplyData.GetSupplyHeroInfo(i);
            if (recvSupplyInfo.m_ItemID != 0)
            {
                string getTime = recvSupplyInfo.GetTime();
                if (recvSupplyInfo.m_Duration <= 0)
                {
                    supplycount++;
                }
            }
        }

        if (supplycount > 0)
        {
            m_Notice_Supply.SetActive(true);
            m_Label_Notice_Supply.text = supplycount.ToString();
        }
        else
        {
            m_Notice_Supply.SetActive(false);
        }
    }

    /// <summary>
    /// Plays the pickup sound and the effect for the given type, then refreshes the top bar and the
    /// idle-gold gauge.
    /// </summary>
    public void RefreshResource(int type)
    {
        SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_GetItem_Resource, false);

        if (m_ResourceEffect != null)
        {
            m_ResourceEffect.SetEffect(type);
        }

        RefreshTopBarInfo();

        CheckGrowResource();
    }

    /// <summary>
    /// Hides the gauge when the max is 0 or below. Otherwise the amount is server gold plus
    /// client-side gold. At or above the max, the gauge is full, shows the max marker and reads
    /// zero time. Below it, for example 300 + 150 of 900, the fill is 0.5 and the label reads 50%.
    /// The percent is cut down, not rounded, so 0.999 shows 99%.
    /// </summary>
    private void CheckGrowResource()
    {
        if (DataManager.Instance.m_RecvUserData.m_nGrowMaxGold <= 0)
        {
            m_Group_Grow_Gold.SetActive(false);
        }
        else
        {
            m_Group_Grow_Gold.SetActive(true);

            if (DataManager.Instance.m_RecvUserData.m_nGrowMaxGold <= DataManager.Instance.m_RecvUserData.m_nGrowGold + DataManager.Instance.m_RecvUserData.m_nClientGrowGold)
            {
                m_Object_Grow_Gold_Max.SetActive(true);

                m_Sprite_Grow_Gold.fillAmount = 1f;
                m_Label_Grow_Gold.text = string.Format("{0}%", 100);
                m_Label_Grow_Gold_Time.text = "00:00:00";
            }
            else
            {
                m_Object_Grow_Gold_Max.SetActive(false);

                float progress = 0f;
                int progressview = 0;
                if (DataManager.Instance.m_RecvUserData.m_nGrowGold + DataManager.Instance.m_RecvUserData.m_nClientGrowGold > 0 && DataManager.Instance.m_RecvUserData.m_nGrowMaxGold > 0)
                {
                    progress = (float)(DataManager.Instance.m_RecvUserData.m_nGrowGold + DataManager.Instance.m_RecvUserData.m_nClientGrowGold) / (float)DataManager.Instance.m_RecvUserData.m_nGrowMaxGold;
                    progressview = (int)(progress * 100f);
                }
                else
                {
                    progress = 0;
                    progressview = 0;
                }
                m_Sprite_Grow_Gold.fillAmount = progress;
                m_Label_Grow_Gold.text = string.Format("{0}%", progressview);

                m_Label_Grow_Gold_Time.text = DataManager.Instance.m_RecvUserData.GetGoldGrowTime_String();
            }
        }
    }

    /// <summary>
    /// Waits the given number of seconds, then plays the same slide-in and name fade that later
    /// refreshes play at once.
    /// </summary>
    private System.Collections.IEnumerator OpenDealy(float delay = 0.2f)
    {
        yield return new WaitForSeconds(delay);

        UIMove_Top();
        UIMove_Bottom();
        UIMove_Right();

        SetAlpha_Name();

        yield break;
    }

    /// <summary>
    /// Each tween is enabled, given its delay and m_Tween_Duration, rewound and played forward, so
    /// repeated calls replay from the start position.
    /// </summary>
    private void UIMove_Top()
    {
        m_Tween_UITop.enabled = true;
        m_Tween_UITop.delay = 0f;
        m_Tween_UITop.duration = m_Tween_Duration;
        m_Tween_UITop.ResetToBeginning();
        m_Tween_UITop.Play(true);

        m_Tween_UITopLeft.enabled = true;
        m_Tween_UITopLeft.delay = 0f;
        m_Tween_UITopLeft.duration = m_Tween_Duration;
        m_Tween_UITopLeft.ResetToBeginning();
        m_Tween_UITopLeft.Play(true);

        m_Tween_UITopRight.enabled = true;
        m_Tween_UITopRight.delay = 0f;
        m_Tween_UITopRight.duration = m_Tween_Duration;
        m_Tween_UITopRight.ResetToBeginning();
        m_Tween_UITopRight.Play(true);
    }

    /// <summary>
    /// The bottom bar starts first, then battle and deck at delay 1, world map and hero at delay 2,
    /// and unit at delay 3, so the buttons ripple in.
    /// </summary>
    private void UIMove_Bottom()
    {
        m_Tween_Bottom_Bar.enabled = true;
        m_Tween_Bottom_Bar.delay = 0f;
        m_Tween_Bottom_Bar.duration = m_Tween_Duration;
        m_Tween_Bottom_Bar.ResetToBeginning();
        m_Tween_Bottom_Bar.Play(true);

        m_Tween_Bottom_Battle.enabled = true;
        m_Tween_Bottom_Battle.delay = m_Tween_Delay1;
        m_Tween_Bottom_Battle.duration = m_Tween_Duration;
        m_Tween_Bottom_Battle.ResetToBeginning();
        m_Tween_Bottom_Battle.Play(true);

        m_Tween_Bottom_Deck.enabled = true;
        m_Tween_Bottom_Deck.delay = m_Tween_Delay1;
        m_Tween_Bottom_Deck.duration = m_Tween_Duration;
        m_Tween_Bottom_Deck.ResetToBeginning();
        m_Tween_Bottom_Deck.Play(true);

        m_Tween_Bottom_WorldMap.enabled = true;
        m_Tween_Bottom_WorldMap.delay = m_Tween_Delay2;
        m_Tween_Bottom_WorldMap.duration = m_Tween_Duration;
        m_Tween_Bottom_WorldMap.ResetToBeginning();
        m_Tween_Bottom_WorldMap.Play(true);

        m_Tween_Bottom_Hero.enabled = true;
        m_Tween_Bottom_Hero.delay = m_Tween_Delay2;
        m_Tween_Bottom_Hero.duration = m_Tween_Duration;
        m_Tween_Bottom_Hero.ResetToBeginning();
        m_Tween_Bottom_Hero.Play(true);

        m_Tween_Bottom_Unit.enabled = true;
        m_Tween_Bottom_Unit.delay = m_Tween_Delay3;
        m_Tween_Bottom_Unit.duration = m_Tween_Duration;
        m_Tween_Bottom_Unit.ResetToBeginning();
        m_Tween_Bottom_Unit.Play(true);
    }

    /// <summary>
    /// Slides gold, mission, rune and shop in with staggered delays. The hot-time banner slides in
    /// only when its icon is active. In that case the UIGoogle element moves from x 80 to -58 at y
    /// 340; without the banner it moves at y 210.
    /// </summary>
    private void UIMove_Right()
    {
        m_Tween_UIGold.enabled = true;
        m_Tween_UIGold.delay = m_Tween_Delay1;
        m_Tween_UIGold.duration = m_Tween_Duration;
        m_Tween_UIGold.ResetToBeginning();
        m_Tween_UIGold.Play(true);

        if (m_Hottime_Icon.activeSelf)
        {
            m_Tween_UIHotTime.enabled = true;
            m_Tween_UIHotTime.delay = m_Tween_Delay2;
            m_Tween_UIHotTime.duration = m_Tween_Duration;
            m_Tween_UIHotTime.ResetToBeginning();
            m_Tween_UIHotTime.Play(true);

            m_Tween_UIGoogle.enabled = true;
            m_Tween_UIGoogle.from = new Vector3(80f, 340, 0);
            m_Tween_UIGoogle.to = new Vector3(-58f, 340, 0);
            m_Tween_UIGoogle.delay = m_Tween_Delay3;
            m_Tween_UIGoogle.duration = m_Tween_Duration;
            m_Tween_UIGoogle.ResetToBeginning();
            m_Tween_UIGoogle.Play(true);
        }
        else
        {
            m_Tween_UIGoogle.enabled = true;
            m_Tween_UIGoogle.from = new Vector3(80f, 210, 0);
            m_Tween_UIGoogle.to = new Vector3(-58f, 210, 0);
            m_Tween_UIGoogle.delay = m_Tween_Delay3;
            m_Tween_UIGoogle.duration = m_Tween_Duration;
            m_Tween_UIGoogle.ResetToBeginning();
            m_Tween_UIGoogle.Play(true);
        }

        m_Tween_Bottom_Mission.enabled = true;
        m_Tween_Bottom_Mission.delay = m_Tween_Delay1;
        m_Tween_Bottom_Mission.duration = m_Tween_Duration;
        m_Tween_Bottom_Mission.ResetToBeginning();
        m_Tween_Bottom_Mission.Play(true);

        m_Tween_Bottom_Rune.enabled = true;
        m_Tween_Bottom_Rune.delay = m_Tween_Delay2;
        m_Tween_Bottom_Rune.duration = m_Tween_Duration;
        m_Tween_Bottom_Rune.ResetToBeginning();
        m_Tween_Bottom_Rune.Play(true);

        m_Tween_Bottom_Shop.enabled = true;
        m_Tween_Bottom_Shop.delay = m_Tween_Delay3;
        m_Tween_Bottom_Shop.duration = m_Tween_Duration;
        m_Tween_Bottom_Shop.ResetToBeginning();
        m_Tween_Bottom_Shop.Play(true);
    }

    /// <summary>
    /// Fades the three name groups from 0 to 1 over 0.5 seconds, delayed by m_Tween_Duration.
    /// </summary>
    private void SetAlpha_Name()
    {
        m_Tween_Name1.enabled = true;
        m_Tween_Name1.delay = m_Tween_Duration;
        m_Tween_Name1.from = 0;
        m_Tween_Name1.to = 1;
        m_Tween_Name1.duration = 0.5f;
        m_Tween_Name1.ResetToBeginning();
        m_Tween_Name1.Play(true);

        m_Tween_Name2.enabled = true;
        m_Tween_Name2.delay = m_Tween_Duration;
        m_Tween_Name2.from = 0;
        m_Tween_Name2.to = 1;
        m_Tween_Name2.duration = 0.5f;
        m_Tween_Name2.ResetToBeginning();
        m_Tween_Name2.Play(true);

        m_Tween_Name3.enabled = true;
        m_Tween_Name3.delay = m_Tween_Duration;
        m_Tween_Name3.from = 0;
        m_Tween_Name3.to = 1;
        m_Tween_Name3.duration = 0.5f;
        m_Tween_Name3.ResetToBeginning();
        m_Tween_Name3.Play(true);
    }

    private void OnLog(string logString, string stackTrace, LogType type)
    {
        if (type == LogType.Exception)
        {
            
        }
        else if (type == LogType.Error)
        {

        }
    }

    protected override void OnEnd()
    {
        // Removes the handler added in OnEnable, so the panel stops receiving log messages.
        Application.logMessageReceived -= OnLog;
    }

    /// <summary>
    /// The lobby heroes are closed inside the callback passed to SetVisiblePanel, once the deck
    /// mode panel has opened; the other panel buttons follow the same pattern.
    /// </summary>
    public void OnButton_Deck()
    {
        SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_Touch, false);

        UI.SetVisiblePanel<UIPanel_DeckMode>(true, true, delegate (UIPanel_DeckMode panel)
        {
            UI_CharacterManager.Instance.CloseLobbyHero();
        });
    }

    public void OnButton_Hero()
    {
        SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_Touch, false);

        UI.SetVisiblePanel<UIPanel_HeroManage>(true, true, delegate (UIPanel_HeroManage panel)
        {
            UI_CharacterManager.Instance.CloseLobbyHero();
        });
    }

    public void OnButton_Unit()
    {
        SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_Touch, false);

        UI.SetVisiblePanel<UIPanel_UnitManage>(true, true, delegate (UIPanel_UnitManage panel)
        {
            UI_CharacterManager.Instance.CloseLobbyHero();
        });
    }

    public void OnButton_Rune()
    {
        SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_Touch, false);

        UI.SetVisiblePanel<UIPanel_Supply>(true, true, delegate (UIPanel_Supply panel)
        {
            UI_CharacterManager.Instance.CloseLobbyHero();
        });
    }

    /// <summary>
    /// Toast 21100 blocks the world map while the last refresh found PVP matching in progress.
    /// Otherwise the pager's deck is saved as the used deck (index + 1) before the panel opens.
    /// </summary>
    public void OnButton_WorldMap()
    {
        SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_Touch, false);

        if (m_PVP_Searching)
        {
            UI.OpenToastNotice(21100);
            return;
        }

        DataManager.Instance.m_RecvUserData.SetChangeUserUseDeck(m_DeckEditIndex + 1);

        UI.SetVisiblePanel<UIPanel_PVEWorldMap>(true, true, delegate (UIPanel_PVEWorldMap panel)
        {
            UI_CharacterManager.Instance.CloseLobbyHero();
        });
    }

    /// <summary>
    /// Saves the pager's deck as the used deck (index + 1) before opening the PVP lobby. Unlike the
    /// world map button, there is no matching check here.
    /// </summary>
    public void OnButton_Battle()
    {
        SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_Touch, false);
        DataManager.Instance.m_RecvUserData.SetChangeUserUseDeck(m_DeckEditIndex + 1);

        UI.SetVisiblePanel<UIPanel_PVPBattleLobby>(true, true, delegate (UIPanel_PVPBattleLobby panel)
        {
            UI_CharacterManager.Instance.CloseLobbyHero();
        });
    }
    
    /// <summary>
    /// When the purchaser is not initialized, message 21202 is shown. Its callback starts purchase
    /// setup whatever the answer, and the user has to press the button again to enter the shop.
    /// When no purchaser exists at all, the same message opens with an empty callback.
    /// </summary>
    public void OnButton_Shop()
    {
        SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_Touch, false);
        if(InAppPurchaser.Get() != null)
        {
            if (!InAppPurchaser.Get().IsInitialized())
            {
                UI.OpenMessageBox(10000, 21202, true, true, delegate (bool state)
                {
                    InAppPurchaser.Get().InitializePurchasing();
                });
                return;
            }
            else
            {
                UI.SetVisiblePanel<UIPanel_Shop>(true, true, delegate (UIPanel_Shop panel)
                {
                    UI_CharacterManager.Instance.CloseLobbyHero();

                    panel.OpenDiamondShop();
                });
            }
        }
        else
        {
            UI.OpenMessageBox(10000, 21202, true, true, delegate (bool state)
            {
            });
        }
    }

    public void OnButton_Option()
    {
        SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_Touch, false);

        UI.SetVisiblePanel<UIPanel_Setting>(true);
    }

    public void OnButton_Post()
    {
        SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_Touch, false);

        UI.SetVisiblePanel<UIPanel_Mail>(true);
    }

    public void OnButton_ShopCash()
    {
        SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_Touch, false);

        UI.SetVisiblePanel<UIPanel_Shop>(true, true, delegate (UIPanel_Shop panel)
        {
            panel.OpenDiamondShop();
        });
    }

    /// <summary>
    /// Both shop buttons open the diamond shop, and neither one closes the lobby heroes.
    /// </summary>
    public void OnButton_ShopGold()
    {
        SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_Touch, false);

        UI.SetVisiblePanel<UIPanel_Shop>(true, true, delegate (UIPanel_Shop panel)
        {
            panel.OpenDiamondShop();
        });
    }

    public void OnButton_Mission()
    {
        SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_Touch, false);

        UI.SetVisiblePanel<UIPanel_Mission>(true, true, delegate (UIPanel_Mission panel)
        {
            UI_CharacterManager.Instance.CloseLobbyHero();
        });
    }

    /// <summary>
    /// Uses the server's used deck, not the pager index, so a page that was browsed but not saved
    /// is ignored.
    /// </summary>
    public void OnButton_SpecialStage()
    {
        int deckidx = DataManager.Instance.m_RecvUserData.m_nUsedDeck;
        WebPacketManager.Instance.Send_Packet_SpecialStageEnter(3111, deckidx);
    }

    /// <summary>
    /// Sets the battle deck and the stage code first, and only then loads ScenePVE.
    /// </summary>
    public void Callback_BattleStart()
    {
        // 덱번호에 따른 전투덱정보 갱신
        int deckidx = DataManager.Instance.m_RecvUserData.m_nUsedDeck;
        DataManager.Instance.m_RecvDeckData.SetPVEDeckInfo(deckidx);

        DataManager.Instance.m_GameResultData.m_pveStageCode = 3111; // 클라이언트에서 넣어줌. (스페셜스테이지)

        GameSceneManager.Instance.LoadScene("ScenePVE");
    }

    public void OnButton_SetName()
    {
        // Opens the ranking info panel and fills it through Set_UserInfo in the callback.
        UI.SetVisiblePanel<UIPanel_PVPRanking_Info>(true, delegate (UIPanel_PVPRanking_Info panel)
        {
            if (panel != null)
            {
                panel.Set_UserInfo();
            }
        });
    }

    private void SetData_DeckName()
    {
        // An index past the deck list leaves the label empty instead of reading outside the list.
        if (DataManager.Instance.m_RecvDeckData.m_ListRecvDeckInfo.Count > m_DeckEditIndex)
        {
            m_Label_DeckName.text = DataManager.Instance.m_RecvDeckData.m_ListRecvDeckInfo[m_DeckEditIndex].m_DeckName;
        }
        else
        {
            m_Label_DeckName.text = string.Empty;
        }
    }

    /// <summary>
    /// Decrements the index and clamps it at 0. When clamped, nothing else changes. Otherwise the
    /// heroes, page marker, deck name and arrows follow the new page.
    /// </summary>
    public void OnButton_DeckEdit_Prev()
    {
        SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_Touch, false);

        m_DeckEditIndex--;

        if (m_DeckEditIndex < 0)
        {
            m_DeckEditIndex = 0;
        }
        else
        {
            UI_CharacterManager.Instance.OpenLobby(m_DeckEditIndex);
            m_Transform_Page_Select.localPosition = new Vector3((m_DeckEditIndex * 24) - 48, 0, 0);
            SetData_DeckName();
            DeckPageBG();
        }
    }

    /// <summary>
    /// Clamps to the last deck. With 4 decks, pressing at index 3 moves to 4, is set back to 3, and
    /// nothing is redrawn.
    /// </summary>
    public void OnButton_DeckEdit_Next()
    {
        SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_Touch, false);

        m_DeckEditIndex++;
        if (m_DeckEditIndex >= DataManager.Instance.m_RecvDeckData.GetListRecvDeckInfoCount())
        {
            m_DeckEditIndex = DataManager.Instance.m_RecvDeckData.GetListRecvDeckInfoCount() - 1;
        }
        else
        {
            UI_CharacterManager.Instance.OpenLobby(m_DeckEditIndex);
            m_Transform_Page_Select.localPosition = new Vector3((m_DeckEditIndex * 24) - 48, 0, 0);
            SetData_DeckName();
            DeckPageBG();
        }
    }

    /// <summary>
    /// An empty enchant string hides the label and leaves its text unchanged; any other value shows
    /// the name. An idx past the label array is ignored. The label position is then set for the
    /// screen's aspect ratio.
    /// </summary>
    public void SetLobbyHeroName(int idx, string enchant, string name)
    {
        if (m_Label_HeroName.Length > idx)
        {
            if (enchant.Equals(string.Empty))
                m_Label_HeroName[idx].gameObject.SetActive(false);
            else
            {
                m_Label_HeroName[idx].gameObject.SetActive(true);
                m_Label_HeroName[idx].text = name;
            }
            HeroNameObjectReposition(idx);
        }
    }

    public void InitOriginPos()
    {
        // Reads every label into m_originHeroNamePos, which has room for three entries.
        for (int i = 0; i < m_Label_HeroName.Length; i ++)
        {
            m_originHeroNamePos[i] = m_Label_HeroName[i].transform.localPosition;
        }
    }

    /// <summary>
    /// Below an aspect ratio of 1.4 (for example 1024x768 = 1.33), the labels move to fixed
    /// positions, and label 1 keeps its x. At 1.4 or more (for example 1920x1080 = 1.78), the
    /// recorded originals are restored. Those originals hold real positions only after
    /// InitOriginPos has run.
    /// </summary>
    public void HeroNameObjectReposition(int idx)
    {
        float ratio = (float)Screen.width / (float)Screen.height;

        if(ratio < 1.4f)
        {
            if(idx == 0)
            {
                Vector3 originPos = m_Label_HeroName[idx].transform.localPosition;
                originPos.x = -106f;
                originPos.y = -70f;
                m_Label_HeroName[idx].transform.localPosition = originPos;
            }
            else if(idx == 1)
            {
                Vector3 originPos = m_Label_HeroName[idx].transform.localPosition;
                originPos.y = -105f;
                m_Label_HeroName[idx].transform.localPosition = originPos;
            }
            else if(idx == 2)
            {
                Vector3 originPos = m_Label_HeroName[idx].transform.localPosition;
                originPos.x = 112f;
                originPos.y = -72f;
                m_Label_HeroName[idx].transform.localPosition = originPos;
            }
        }
        else
        {
            m_Label_HeroName[idx].transform.localPosition = m_originHeroNamePos[idx];
        }
    }

    /// <summary>
    /// Shows toast 20046 when there is no gold storage, and toast 20049 when server plus client
    /// gold is 0 or below. Otherwise it clears m_serverTime and requests collection with type 0.
    /// </summary>
    public void OnButton_GetGrow_Gold()
    {
        if (DataManager.Instance.m_RecvUserData.m_nGrowMaxGold <= 0)
        {
            UI.SetVisiblePanel<UIPanel_ToastNotice>(true, delegate (UIPanel_ToastNotice panel)
            {
                if(panel != null)
                {
                    panel.SetMessage(20046);
                }
            });
            return;
        }
        else if (DataManager.Instance.m_RecvUserData.m_nGrowGold + DataManager.Instance.m_RecvUserData.m_nClientGrowGold <= 0)
        {
            UI.SetVisiblePanel<UIPanel_ToastNotice>(true, delegate (UIPanel_ToastNotice panel)
            {
                if (panel != null)
                {
                    panel.SetMessage(20049);
                }
            });
            return;
        }

        DataManager.Instance.m_RecvUserData.m_serverTime = 0;

        WebPacketManager.Instance.Send_Packet_GetGrow(0);
    }

    // The button beside the idle-gold gauge (lobby layout) opens the collect / ad popup.
    public void OnButton_Grow_Gold_IAA()
    {
        UI.SetVisiblePanel<UIPanel_Message_IAA>(true);
    }

    /// <summary>
    /// Elixir version of the collect request, sent with type 1. Unlike gold, the empty check uses
    /// only the server amount, and the toasts go through OpenToastNotice.
    /// </summary>
    public void OnButton_GetGrow_Elixir()
    {
        if (DataManager.Instance.m_RecvUserData.m_nGrowMaxElixir <= 0)
        {
            UI.OpenToastNotice(20046);
            return;
        }
        else if (DataManager.Instance.m_RecvUserData.m_nGrowElixir <= 0)
        {
            UI.OpenToastNotice(20050);
            return;
        }

        WebPacketManager.Instance.Send_Packet_GetGrow(1);
    }

    /// <summary>
    /// Replays the fade-in at once and restarts the 4-second timer, so repeated taps keep the info
    /// visible for 4 seconds after the last tap.
    /// </summary>
    public void OnButton_HotTimeIcon()
    {
        m_Tween_HotTime_Info.enabled = true;
        m_Tween_HotTime_Info.delay = 0f;
        m_Tween_HotTime_Info.from = 0f;
        m_Tween_HotTime_Info.to = 1f;
        m_Tween_HotTime_Info.duration = 0.5f;
        m_Tween_HotTime_Info.ResetToBeginning();
        m_Tween_HotTime_Info.Play(true);

        CancelInvoke("WaitingHotTimeInfo");
        Invoke("WaitingHotTimeInfo", 4f);
    }

    /// <summary>
    /// Reverse fade from 1 to 0 over 0.5 seconds, run by the Invoke calls in the hot-time code.
    /// </summary>
    private void WaitingHotTimeInfo()
    {
        m_Tween_HotTime_Info.enabled = true;
        m_Tween_HotTime_Info.delay = 0f;
        m_Tween_HotTime_Info.from = 1f;
        m_Tween_HotTime_Info.to = 0f;
        m_Tween_HotTime_Info.duration = 0.5f;
        m_Tween_HotTime_Info.ResetToBeginning();
        m_Tween_HotTime_Info.Play(true);
    }

    /// <summary>
    /// Acts only while CUT_Produce is 0. If the user's tutorial step is above 0, the chain is
    /// skipped, marked done and the lobby refreshed. Otherwise it creates new containers and a new
    /// manager, sets the flag to 1 before loading so another invalidation refreshes instead of
    /// restarting, loads the produce data and starts the first cutscene.
    /// </summary>
    public void PlayCutscene()
    {
        if(OptionManager.CUT_Produce == 0)
        {
            if(DataManager.Instance.m_RecvUserData.m_nTutorialStep > 0) // tutorial
            {
                OptionManager.CUT_Produce = 1;
                if (IsVisible())
                {
                    RefreshSetting(true);
                }
                return;
            }

            m_allProduceDataList = new System.Collections.Generic.Dictionary<int, ProduceData>();
            m_selectProduceDataList = new System.Collections.Generic.Dictionary<int, ProduceData>();
            m_produceManager = new ProduceEventDataManager();
            m_allProduceDataList.Clear();
            m_selectProduceDataList.Clear();
            m_producePlayIndex = 0;

            OptionManager.CUT_Produce = 1;

            LoadCutsceneProduceData();
            PlayCutscene_Start();
        }
    }
    public void OnApplicationQuit()
    {
    }

    /// <summary>
    /// Replaces any previous cutscene object with an instance of the prefab at the play index and
    /// collects that prefab's produce entries. For the first cutscene it starts the world map BGM.
    /// It then moves the index forward and plays, with PlayCutscene_End as the finish callback.
    /// </summary>
    public void PlayCutscene_Start()
    {
        // Destroy currProduceObject
        if (m_cutProduceObject != null)
        {
            Destroy(m_cutProduceObject);
            m_cutProduceObject = null;
        }
        // Init produceData.
        m_cutProduceObject = Resources.Load(STATIC.STRPATH_PRODUCE_RSC + m_cutSceneProduceString[m_producePlayIndex]) as GameObject;
        m_cutProduceObject = GameObject.Instantiate(m_cutProduceObject) as GameObject;
        // Parented under UI.Root at zero position and unit scale, so the cutscene sits at the
        // root's origin at its own size.
        m_cutProduceObject.transform.parent = UI.Root.transform;
        m_cutProduceObject.transform.localPosition = Vector3.zero;
        m_cutProduceObject.transform.localScale = Vector3.one;
        m_cutProduceObject.name = m_cutSceneProduceString[m_producePlayIndex];

        foreach (var item in m_allProduceDataList)
        {
            if (item.Value._produceName == m_cutSceneProduceString[m_producePlayIndex])
            {
                m_selectProduceDataList.Add(item.Key, item.Value);
            }
        }

        if(m_producePlayIndex == 0)
        {
            SoundManager.Get().PlayBGM(SSGBGMType.Sound_Common_BGM_PvE_worldmap1,true);
        }

        // Moved forward before playing, so PlayCutscene_End reads the next prefab. With 3 prefabs
        // the indices go 0, 1, 2, and the chain stops when the index reaches 3.
        m_producePlayIndex++;
        ProduceEvent producePlayer = m_cutProduceObject.GetComponent<ProduceEvent>();
        producePlayer.onProduceFinish = new EventDelegate(PlayCutscene_End);
        producePlayer.InitProduceInfo(m_selectProduceDataList);
        producePlayer.PlayProduce();
    }
    /// <summary>
    /// Clears the finished cutscene's entries. While the index is below m_maxProduce, it plays the
    /// next cutscene the same way PlayCutscene_Start does, but without changing the BGM. After the
    /// last cutscene it switches to lobby BGM, drops all cutscene data and the cutscene object, and
    /// refreshes the lobby if it is visible.
    /// </summary>
    public void PlayCutscene_End()
    {
        m_selectProduceDataList.Clear();

        if (m_producePlayIndex < m_maxProduce)
        {
            // Destroy currProduceObject
            if (m_cutProduceObject != null)
            {
                Destroy(m_cutProduceObject);
                m_cutProduceObject = null;
            }

            m_cutProduceObject = Resources.Load(STATIC.STRPATH_PRODUCE_RSC + m_cutSceneProduceString[m_producePlayIndex]) as GameObject;
            m_cutProduceObject = GameObject.Instantiate(m_cutProduceObject) as GameObject;
            m_cutProduceObject.transform.parent = UI.Root.transform;
            m_cutProduceObject.transform.localPosition = Vector3.zero;
            m_cutProduceObject.transform.localScale = Vector3.one;
            m_cutProduceObject.name = m_cutSceneProduceString[m_producePlayIndex];

            foreach (var item in m_allProduceDataList)
            {
                if (item.Value._produceName == m_cutSceneProduceString[m_producePlayIndex])
                {
                    m_selectProduceDataList.Add(item.Key, item.Value);
                }
            }

            m_producePlayIndex++;
            ProduceEvent producePlayer = m_cutProduceObject.GetComponent<ProduceEvent>();
            producePlayer.onProduceFinish = new EventDelegate(PlayCutscene_End);
            producePlayer.InitProduceInfo(m_selectProduceDataList);
            producePlayer.PlayProduce();
        }
        else
        {
            SoundManager.Get().PlayBGM(SSGBGMType.Lobby, true);

            if (AdJustManager.Get())
                AdJustManager.Get().SetEvent("ADJUST_EVENT_TOKEN");

            m_selectProduceDataList = null;
            m_allProduceDataList = null;
            m_produceManager = null;
            if (m_cutProduceObject != null)
            {
                Destroy(m_cutProduceObject);
                m_cutProduceObject = null;
            }

            if (IsVisible())
            {
                RefreshSetting(true);
            }

            SoundManager.Get().PlayBGM(SSGBGMType.Lobby, true);
        }
    }
    /// <summary>
    /// Deserializes the produce list from the resource path and indexes it by _dataID.
    /// Dictionary.Add throws on a duplicate ID, so the IDs in the file must be unique.
    /// </summary>
    public void LoadCutsceneProduceData()
    {
        string filePath = STATIC.STRPATH_PRODUCE_RSC + "produceData";
        System.Collections.Generic.List<ProduceData> arrayInfo = new System.Collections.Generic.List<ProduceData>();
        arrayInfo = m_produceManager.BinaryDeserializeList<ProduceData>(filePath);

        for (int i = 0; i < arrayInfo.Count; i++)
        {
            m_allProduceDataList.Add(arrayInfo[i]._dataID, arrayInfo[i]);
        }
    }
    /// <summary>
    /// Once at least one second has gathered, runs the polls and resets the timer to 0 instead of
    /// subtracting, so leftover time is dropped. The gauge is polled only while it is not full, and
    /// the IAA popup's gauge is updated too when that popup is shown. The supply, hero and unit
    /// badges are polled only while hidden, so once shown they stay until other code hides them.
    /// </summary>
    protected override void OnUpdate()
    {
        currTime += Time.deltaTime;

        if (currTime >= 1f)
        {
            if (!m_Object_Grow_Gold_Max.activeSelf)
            {
                CheckGrowResource();

                if (UI.IsVisiblePanel<UIPanel_Message_IAA>())
                {
                    UI.GetPanel<UIPanel_Message_IAA>().CheckGrowResource();
                }
            }

            if (!m_Notice_Supply.activeSelf)
            {
                CheckNotice_Supply();
            }
            if (!m_Notice_Hero.activeSelf)
            {
                CheckNotice_Hero();
            }
            if (!m_Notice_Unit.activeSelf)
            {
                CheckNotice_Unit();
            }

            CheckHotTime_Time();

            currTime = 0f;
        }
    }
}
