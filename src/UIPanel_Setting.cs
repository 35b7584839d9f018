/*
 * Runs the settings panel. It has three tabs (game, notice, account), a language pop-up, and
 * buttons for inquiry, help and adding items. Each tab's view is refilled from OptionManager
 * whenever that tab is opened. Each toggle changes only when it is actually flipping, then writes
 * the option; notice toggles also send a config packet. Linking a social account follows a fixed
 * order: an ON button asks for confirmation, the platform login reports to an AuthCallBack
 * handler, that handler stores the type and id in the check fields and sends TrySocial, and
 * Recv_Callback adds the returned status and sends ConnectSocial. Unlinking clears every stored
 * account id and reloads SceneLogin.
 */
using System.Text;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

// Packet
using UnityEngine.SocialPlatforms;

public class UIPanel_Setting : UI_Panel
{
    public string                           m_CheckPlatformPid = string.Empty;      // 체크 pid
    /// <summary>
    /// SetAccount sets this to 10, 20 or 30 for the last linked account it finds, or 0 when none is
    /// linked. SetCurrentLogOut logs out of this platform.
    /// </summary>
    public int                              m_CurrnetPlatformType;             // 현재 소셜 타입
    /// <summary>
    /// Written by the AuthCallBack handlers just before TrySocial is sent. Recv_Callback,
    /// SetOtherLogOut and SetCurrentLogOut read it.
    /// </summary>
    public int                              m_CheckPlatformType;               // 체크 하려는 소셜 타입
    /// <summary>
    /// Holds the status given to Recv_Callback and reuses it in later ConnectSocial sends;
    /// SetAccount resets it to 0.
    /// </summary>
    private int m_TrySocialStatus;

    public UIReuseGrid m_Language_Grid;
    public UIGrid m_Grid_Account;
    public Transform m_Transform_Account_Use;
    public Transform m_Transform_Account_Temp;
    public GameObject m_Group_Facebook;
    public GameObject m_Group_Google;
    public GameObject m_Group_GameCenter;
    public GameObject m_Group_Game;
    public GameObject m_Group_Notice;
    public GameObject m_Group_Account;
    public GameObject m_Group_Language;
    
    public GameObject m_Game_BGM_On;
    public GameObject m_Game_BGM_Off;
    public GameObject m_Game_Effect_On;
    public GameObject m_Game_Effect_Off;
    public GameObject m_Game_Vibration_On;
    public GameObject m_Game_Vibration_Off;
    public UILabel m_Game_Label_Language;
    
    public GameObject m_Notice_Push_On;
    public GameObject m_Notice_Push_Off;
    public GameObject m_Notice_Receive_On;
    public GameObject m_Notice_Receive_Off;

    public GameObject m_Account_Facebook;
    public GameObject m_Account_Goolge;
    public GameObject m_Account_GameCenter;
    public GameObject m_Account_Guest;

    public UILabel m_Account_Version;

    protected override void OnAwake()
    {
        UI.AddPanel(this);
        EnableFade(0.2f, 0.15f);

        // The version and user id line is built only here, once per panel; refreshes do not
        // rebuild it. AppendLine puts the two formatted lines on separate rows.
        StringBuilder stringBuilder = new StringBuilder();
        string version = OptionManager.ClientVersion;
        stringBuilder.AppendFormat(LocalizationManager.Instance.GetTextValue(843), version);
        stringBuilder.AppendLine();
        stringBuilder.AppendFormat(LocalizationManager.Instance.GetTextValue(844), DataManager.Instance.m_RecvUserData.m_ID);
        m_Account_Version.text = stringBuilder.ToString();
    }

    bool m_isInvalidateState = false;
    /// <summary>
    /// Only the game tab is refreshed here, and only while the panel is visible. The other tabs
    /// refill themselves when their tab button is pressed.
    /// </summary>
    protected override void OnInvalidate()
    {
        m_isInvalidateState = true;
        if (IsVisible())
        {
            RefreshSetting();
        }
    }

    /// <summary>
    /// Every time the panel is enabled it reopens on the game tab, with the language pop-up closed,
    /// before the refresh.
    /// </summary>
    private void OnEnable()
    {
        m_isInvalidateState = false;

        m_Group_Game.SetActive(true);
        m_Group_Notice.SetActive(false);
        m_Group_Account.SetActive(false);
        m_Group_Language.SetActive(false);

        Invalidate();
    }
    #region <--- [Control] --->
    private void RefreshSetting()
    {
        SetGame();
    }

    // 게임
    private void SetGame()
    {

        // BGM
        if (OptionManager.BGM_Volume > 0)
        {
            m_Game_BGM_On.SetActive(true);
            m_Game_BGM_Off.SetActive(false);
        }
        else
        {
            m_Game_BGM_On.SetActive(false);
            m_Game_BGM_Off.SetActive(true);
        }

        // Effect
        if (OptionManager.Effect_Volume > 0)
        {
            m_Game_Effect_On.SetActive(true);
            m_Game_Effect_Off.SetActive(false);
        }
        else
        {
            m_Game_Effect_On.SetActive(false);
            m_Game_Effect_Off.SetActive(true);
        }

        // Vibration
        if (OptionManager.Vibration)
        {
            m_Game_Vibration_On.SetActive(true);
            m_Game_Vibration_Off.SetActive(false);
        }
        else
        {
            m_Game_Vibration_On.SetActive(false);
            m_Game_Vibration_Off.SetActive(true);
        }

        // Language
        int key = 30000 + OptionManager.Language;
        m_Game_Label_Language.text = LocalizationManager.Instance.GetTextValue(key);
    }

    // 알림
    private void SetNotice()
    {
        // Push Ment
        if (OptionManager.Push == 1)
        {
            m_Notice_Push_On.SetActive(true);
            m_Notice_Push_Off.SetActive(false);
        }
        else
        {
            m_Notice_Push_On.SetActive(false);
            m_Notice_Push_Off.SetActive(true);
        }

        // Push Receive
        if (OptionManager.Receive == 1)
        {
            m_Notice_Receive_On.SetActive(true);
            m_Notice_Receive_Off.SetActive(false);
        }
        else
        {
            m_Notice_Receive_On.SetActive(false);
            m_Notice_Receive_Off.SetActive(true);
        }
    }

    // 계정
    private void SetAccount()
    {
        m_CurrnetPlatformType = 0;
        m_CheckPlatformType = 0;            // 체크 하려는 소셜 타입
        m_CheckPlatformPid = string.Empty;      // 체크 pid
        m_TrySocialStatus = 0;

        #region <--- 게임 센터 사용여부 --->

        // The Facebook and Google groups are shown and moved under the in-use transform; the Game
        // Center group is hidden and moved under the spare one.
        if (m_Group_Facebook != null)
        {
            m_Group_Facebook.SetActive(true);
            m_Group_Facebook.transform.parent = m_Transform_Account_Use;
        }

        if (m_Group_Google != null)
        {
            m_Group_Google.SetActive(true);
            m_Group_Google.transform.parent = m_Transform_Account_Use;
        }
        if (m_Group_GameCenter != null)
        {
            m_Group_GameCenter.SetActive(false);
            m_Group_GameCenter.transform.parent = m_Transform_Account_Temp;
        }
        m_Grid_Account.enabled = true;
        #endregion

        bool active = false;

        // Facebook
        if (OptionManager.Account_Facebook.Equals(string.Empty))
        {
            m_Account_Facebook.SetActive(false);
        }
        else
        {
            active = true;
            m_Account_Facebook.SetActive(true);
            m_CurrnetPlatformType = 10;
        }

        // Google
        if (OptionManager.Account_Google.Equals(string.Empty))
        {
            m_Account_Goolge.SetActive(false);
        }
        else
        {
            active = true;
            m_Account_Goolge.SetActive(true);
            m_CurrnetPlatformType = 20;
        }

        // GameCenter
        if (OptionManager.Account_GameCenter.Equals(string.Empty))
        {
            m_Account_GameCenter.SetActive(false);
        }
        else
        {
            active = true;
            m_Account_GameCenter.SetActive(true);
            m_CurrnetPlatformType = 30;
        }

        if (active)
        {
            m_Account_Guest.SetActive(false);
        }
        else
        {
            m_Account_Guest.SetActive(true);
            m_CurrnetPlatformType = 0;
        }

        #region <--- 세션에 있는 계정이 softCore에 등록된것인가를 판별 --->

        // The login data's platform types can turn rows back on after the checks above. A type of
        // 1 shows the guest row even when a social id is stored. Types 10 and 20 need a stored id,
        // while 30 shows its row without one.
        for (int i = 0; i < DataManager.Instance.m_RecvLoginData.m_nPlatformTypes.Count; ++i)
        {
            if (DataManager.Instance.m_RecvLoginData.m_nPlatformTypes[i] == 1)
            {
                m_Account_Guest.SetActive(true);
            }
            else if (DataManager.Instance.m_RecvLoginData.m_nPlatformTypes[i] == 10)
            {
                if (!OptionManager.Account_Facebook.Equals(string.Empty))
                    m_Account_Facebook.SetActive(true);
            }
            else if (DataManager.Instance.m_RecvLoginData.m_nPlatformTypes[i] == 20)
            {
                if (!OptionManager.Account_Google.Equals(string.Empty))
                    m_Account_Goolge.SetActive(true);
            }

            else if (DataManager.Instance.m_RecvLoginData.m_nPlatformTypes[i] == 30)
            {
                m_Account_GameCenter.SetActive(true);
            }
        }
        #endregion
    }


    /// <summary>
    /// Logs out of the platform that was just tried, as recorded in m_CheckPlatformType. A platform
    /// whose manager returns null is skipped, and any other type does nothing.
    /// </summary>
    public void SetOtherLogOut()
    {
        if (m_CheckPlatformType.Equals(10))
        {
            if (FaceBookManager.Get() != null)
            {
                FaceBookManager.Get().LogOut();
            }
        }
        else if (m_CheckPlatformType.Equals(20))
        {
            if (GooglePlayManager.Get() != null)
                GooglePlayManager.Get().LogOut();
        }
        else if (m_CheckPlatformType.Equals(30))
        {
            if (GameCenterManager.Get() != null)
                GameCenterManager.Get().LogOut();
        }
    }

    /// <summary>
    /// Stores the pid that was just tried in that platform's option slot; any type other than 10,
    /// 20 or 30 goes to the guest slot. It then logs out of the current platform and clears its
    /// slot, but only if that manager exists. For example, with check 20 and current 10, the Google
    /// id becomes the tried pid, Facebook is logged out and cleared, and the prompt appears.
    /// </summary>
    public void SetCurrentLogOut()
    {
        if (m_CheckPlatformType.Equals(10))
        {
            OptionManager.Account_Facebook = m_CheckPlatformPid;
        }
        else if (m_CheckPlatformType.Equals(20))
        {
            OptionManager.Account_Google = m_CheckPlatformPid;
        }
        else if (m_CheckPlatformType.Equals(30))
        {
            OptionManager.Account_GameCenter = m_CheckPlatformPid;
        }
        else
        {
            OptionManager.Account_Guest = m_CheckPlatformPid;
        }

        if (m_CurrnetPlatformType.Equals(10))
        {
            if (FaceBookManager.Get() != null)
            {
                FaceBookManager.Get().LogOut();
                OptionManager.Account_Facebook = string.Empty;
            }
        }
        else if (m_CurrnetPlatformType.Equals(20))
        {
            if (GooglePlayManager.Get() != null)
            {
                GooglePlayManager.Get().LogOut();
                OptionManager.Account_Google = string.Empty;                
            }
        }
        else if (m_CurrnetPlatformType.Equals(30))
        {
            if (GameCenterManager.Get() != null)
            {
                GameCenterManager.Get().LogOut();
                OptionManager.Account_GameCenter = string.Empty;
            }
        }

        // 다시 시작
        UI.OpenMessageBox(10000, 20092, true, false, (state) => 
        {
            if (state)
                SceneManager.LoadScene("SceneLogin");
        });
    }
    #endregion

    #region <--- [Event] --->

    // 닫기
    public void OnButton_Close()
    {
        SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_Touch);

        if(m_Group_Language.activeSelf)
        {
            OnButton_Language_OFF();
        }
        else
        { 
            OnButtonClose();
        }
    }

    #region <--- [TAB] --->

    // 게임 탭
    public void OnButton_Tab_Game()
    {
        m_Group_Game.SetActive(true);
        m_Group_Notice.SetActive(false);
        m_Group_Account.SetActive(false);
        m_Group_Language.SetActive(false);

        SetGame();
    }

    // 알림 탭
    public void OnButton_Tab_Notice()
    {
        m_Group_Game.SetActive(false);
        m_Group_Notice.SetActive(true);
        m_Group_Account.SetActive(false);
        m_Group_Language.SetActive(false);

        SetNotice();
    }

    // 계정 탭
    public void OnButton_Tab_Account()
    {
        m_Group_Game.SetActive(false);
        m_Group_Notice.SetActive(false);
        m_Group_Account.SetActive(true);
        m_Group_Language.SetActive(false);

        SetAccount();
    }
    #endregion

    #region <--- [GAME] --->
    /// <summary>
    /// Checking the Off marker makes repeated presses harmless. Turning on sets the volume to 0.5
    /// and starts the lobby music; turning off sets 0 and stops the music.
    /// </summary>
    public void OnButton_BGM_ON()
    {
        if (m_Game_BGM_Off.activeSelf)
        {
            m_Game_BGM_On.SetActive(true);
            m_Game_BGM_Off.SetActive(false);
            OptionManager.BGM_Volume = 0.5f;

            SoundManager.Get().PlayBGM(SSGBGMType.Lobby);
        }
    }

    public void OnButton_BGM_OFF()
    {
        if (m_Game_BGM_On.activeSelf)
        {
            m_Game_BGM_On.SetActive(false);
            m_Game_BGM_Off.SetActive(true);
            OptionManager.BGM_Volume = 0f;

            SoundManager.Get().StopBGM();
        }
    }

    /// <summary>
    /// Same pattern as the music toggle, except that no sound is started or stopped.
    /// </summary>
    public void OnButton_Effect_ON()
    {
        if (m_Game_Effect_Off.activeSelf)
        {
            m_Game_Effect_On.SetActive(true);
            m_Game_Effect_Off.SetActive(false);
            OptionManager.Effect_Volume = 0.5f;
        }
    }

    public void OnButton_Effect_OFF()
    {
        if (m_Game_Effect_On.activeSelf)
        {
            m_Game_Effect_On.SetActive(false);
            m_Game_Effect_Off.SetActive(true);
            OptionManager.Effect_Volume = 0f;

        }
    }

    public void OnButton_Vibration_ON()
    {
        if (m_Game_Vibration_Off.activeSelf)
        {
            m_Game_Vibration_On.SetActive(true);
            m_Game_Vibration_Off.SetActive(false);
            OptionManager.Vibration = true;
        }
    }

    public void OnButton_Vibration_OFF()
    {
        if (m_Game_Vibration_On.activeSelf)
        {
            m_Game_Vibration_On.SetActive(false);
            m_Game_Vibration_Off.SetActive(true);
            OptionManager.Vibration = false;
        }
    }

    /// <summary>
    /// Reopening the pop-up rebuilds the three entries each time. An entry is marked selected when
    /// OptionManager.Language equals its SystemLanguage value as an int.
    /// </summary>
    public void OnButton_Language_ON()
    {
        m_Group_Language.SetActive(true);

        m_Language_Grid.ClearItem();

        bool select = OptionManager.Language.Equals((int)SystemLanguage.Korean);
        UIListItem_LanguageCellData cellData = new UIListItem_LanguageCellData(0, SystemLanguage.Korean, select);
        m_Language_Grid.AddItem(cellData);

        select = OptionManager.Language.Equals((int)SystemLanguage.English);
        cellData = new UIListItem_LanguageCellData(1, SystemLanguage.English, select);
        m_Language_Grid.AddItem(cellData);

        select = OptionManager.Language.Equals((int)SystemLanguage.Japanese);
        cellData = new UIListItem_LanguageCellData(1, SystemLanguage.Japanese, select);
        m_Language_Grid.AddItem(cellData);

        m_Language_Grid.UpdateAllCellData();
    }

    public void OnButton_Language_OFF()
    {
        m_Group_Language.SetActive(false);
    }

    /// <summary>
    /// Uses the same 30000-plus-value key as SetGame, so the label matches what SetGame would show
    /// next time.
    /// </summary>
    public void ChangeLanguage(int lang)
    {
        m_Group_Language.SetActive(false);
        OptionManager.Language = lang;

        int key = 30000 + lang;
        m_Game_Label_Language.text = LocalizationManager.Instance.GetTextValue(key);
    }
    #endregion

    #region <--- [NOTICE] --->
    /// <summary>
    /// Each notice toggle sends the config packet only when the state actually flips, and only
    /// after the option has been written.
    /// </summary>
    public void OnButton_Push_ON()
    {
        if (m_Notice_Push_Off.activeSelf)
        {
            m_Notice_Push_On.SetActive(true);
            m_Notice_Push_Off.SetActive(false);
            OptionManager.Push = 1;

            WebPacketManager.Instance.Send_Packet_SetConfig();
        }
    }

    public void OnButton_Push_OFF()
    {
        if (m_Notice_Push_On.activeSelf)
        {
            m_Notice_Push_On.SetActive(false);
            m_Notice_Push_Off.SetActive(true);
            OptionManager.Push = 0;

            WebPacketManager.Instance.Send_Packet_SetConfig();
        }
    }

    public void OnButton_Receive_ON()
    {
        if (m_Notice_Receive_Off.activeSelf)
        {
            m_Notice_Receive_On.SetActive(true);
            m_Notice_Receive_Off.SetActive(false);
            OptionManager.Receive = 1;

            WebPacketManager.Instance.Send_Packet_SetConfig();
        }
    }

    public void OnButton_Receive_OFF()
    {
        if (m_Notice_Receive_On.activeSelf)
        {
            m_Notice_Receive_On.SetActive(false);
            m_Notice_Receive_Off.SetActive(true);
            OptionManager.Receive = 0;

            WebPacketManager.Instance.Send_Packet_SetConfig();
        }
    }

    #endregion

    #region <--- [Account] --->
    // 계정 연결
    public void AuthCallBack_Facebook(string result) // 페이스북 인증 완료
    {
        if (result.Equals("erro"))
        {
            UI.OpenMessageBox(10001, 20091);
        }
        else
        {
            m_CheckPlatformType = 10;
            m_CheckPlatformPid = result;
            WebPacketManager.Instance.Send_Packet_TrySocial(m_CheckPlatformType, m_CheckPlatformPid);
        }
    }

    public void AuthCallBack_Google(string result)
    {
        if (result.Equals("erro"))
        {
            UI.OpenMessageBox(10001, 20091);
        }
        else
        {
            m_CheckPlatformType = 20;
            m_CheckPlatformPid = result;
            WebPacketManager.Instance.Send_Packet_TrySocial(m_CheckPlatformType, m_CheckPlatformPid);
        }
    }

    /// <summary>
    /// Same flow as the Facebook handler, with type 30 and a different error message.
    /// </summary>
    public void AuthCallBack_GameCenter(string result)
    {
        if (result.Equals("erro"))
        {
            UI.OpenMessageBox(10001, 20090);
        }
        else
        {
            m_CheckPlatformType = 30;
            m_CheckPlatformPid = result;
            WebPacketManager.Instance.Send_Packet_TrySocial(m_CheckPlatformType, m_CheckPlatformPid);
        }
    }

    /// <summary>
    /// Stores the status and immediately sends ConnectSocial with the check fields set by the last
    /// AuthCallBack handler.
    /// </summary>
    public void Recv_Callback(int status) // 밑에 있는 것에 리턴값
    {
        m_TrySocialStatus = status;
        WebPacketManager.Instance.Send_Packet_ConnectSocial(m_CheckPlatformType, m_CheckPlatformPid, m_TrySocialStatus);
    }

    /// <summary>
    /// Sends the stored Facebook id with type 10, reusing the last status, which is 0 if
    /// Recv_Callback has not run since SetAccount.
    /// </summary>
    public void Recv_Callback_Facebook() // 페이스북 인증 현재 상태
    {
        int pType = 10;
        string pId = OptionManager.Account_Facebook;
       
        WebPacketManager.Instance.Send_Packet_ConnectSocial(pType, pId, m_TrySocialStatus);
    }

    public void Recv_Callback_Google()
    {
        int pType = 20;
        string pId = OptionManager.Account_Google;

        WebPacketManager.Instance.Send_Packet_ConnectSocial(pType, pId, m_TrySocialStatus);
    }

    public void Recv_Callback_GameCenter()
    {
        int pType = 30;
        string pId = OptionManager.Account_GameCenter;

        WebPacketManager.Instance.Send_Packet_ConnectSocial(pType, pId, m_TrySocialStatus);
    }

    /// <summary>
    /// A platform login starts only after the prompt confirms, and only if the manager exists. The
    /// result comes back through AuthCallBack_GameCenter.
    /// </summary>
    public void OnButton_GameCenter_ON()
    {
        UI.OpenMessageBox(10000, 20089, false, false, (state) =>
        {
            if(state)
            {
                if (GameCenterManager.Get() != null)
                {
                    GameCenterManager.Get().LoginCall(AuthCallBack_GameCenter);
                }
            }
        });
    }

    /// <summary>
    /// Unlike the other OFF buttons, this asks for no confirmation. It clears all four stored ids,
    /// logs out of Game Center and reloads SceneLogin.
    /// </summary>
    public void OnButton_GameCenter_OFF()
    {
        m_Account_Goolge.SetActive(false);
        OptionManager.Account_Guest = string.Empty;
        OptionManager.Account_Facebook = string.Empty;
        OptionManager.Account_GameCenter = string.Empty;
        OptionManager.Account_Google = string.Empty;
        

        if (GameCenterManager.Get() != null)
        {
            GameCenterManager.Get().LogOut();
        }

        SceneManager.LoadScene("SceneLogin");
    }

    public void OnButton_Google_ON()
    {
        UI.OpenMessageBox(10000, 20095, false, false, (state) =>
        {
            if (state)
            {
                if (GooglePlayManager.Get() != null)
                {
                    GooglePlayManager.Get().LoginCall(AuthCallBack_Google);
                }
            }
        });
    }

    /// <summary>
    /// After confirmation, clears all four stored ids, logs out of Google Play and reloads
    /// SceneLogin.
    /// </summary>
    public void OnButton_Google_OFF()
    {
        UI.OpenMessageBox(10000, 20096, false, false, (state) =>
        {
            if (state)
            {
                m_Account_Goolge.SetActive(false);
                OptionManager.Account_Guest = string.Empty;
                OptionManager.Account_Facebook = string.Empty;
                OptionManager.Account_GameCenter = string.Empty;
                OptionManager.Account_Google = string.Empty;

                if (GooglePlayManager.Get() != null)
                {
                    GooglePlayManager.Get().LogOut();
                }

                SceneManager.LoadScene("SceneLogin");
            }
        });

        
    }

    public void OnButton_Facebook_ON()
    {
        UI.OpenMessageBox(10000, 20093, false, false, (state) =>
        {
            if (state)
            {
                if (FaceBookManager.Get() != null)
                {
                    FaceBookManager.Get().LoginCall(AuthCallBack_Facebook);
                }
            }
        });
    }

    /// <summary>
    /// Same as the Google OFF flow, but it logs out of Facebook and hides no row.
    /// </summary>
    public void OnButton_Facebook_OFF()
    {
        UI.OpenMessageBox(10000, 20094, false, false, (state) =>
        {
            if (state)
            {
                OptionManager.Account_Guest = string.Empty;
                OptionManager.Account_Facebook = string.Empty;
                OptionManager.Account_GameCenter = string.Empty;
                OptionManager.Account_Google = string.Empty;

                if (FaceBookManager.Get() != null)
                {
                    FaceBookManager.Get().LogOut();
                }

                SceneManager.LoadScene("SceneLogin");
            }
        });
    }
    #endregion

    /// <summary>
    /// Opens the add item panel and hides this one; the help button leaves this panel open.
    /// </summary>
    public void OnButton_AddItem()
    {
        UI.SetVisiblePanel<UIPanel_AddItem>(true);
        SetVisible(false);
    }

    /// <summary>
    /// Builds a mailto link. The subject is localized text, and the body holds the session id,
    /// client version, nickname, user id, device model and OS, followed by localized text. Each
    /// part is escaped separately before joining.
    /// </summary>
    public void OnButton_Inquiry()
    {
        string mailTo = "cs@support.example";
        string EncodingSubject = EscapeURL(LocalizationManager.Instance.GetTextValue(21500));
        string contents = EscapeURL("SID : " + DataManager.Instance.m_RecvLoginData.m_strSessionID+ "\nVer : " + OptionManager.ClientVersion
            + "\nNick : " + DataManager.Instance.m_RecvUserData.m_strUserName + "\nId : " + DataManager.Instance.m_RecvUserData.m_ID + "\nDevice Model : " + SystemInfo.deviceModel + "\nDevice OS : " + SystemInfo.operatingSystem + "\n\n\n"
            + LocalizationManager.Instance.GetTextValue(21501));
        Application.OpenURL("mailto:" + mailTo +"?subject=" + EncodingSubject + "&body=" + contents);
    }

    // 특수문자로 바꾸기
    private string EscapeURL(string url)
    {
        return WWW.EscapeURL(url).Replace("+", "%20");
    }

    public void OnButton_Help()
    {
        UI.SetVisiblePanel<UIPanel_Help>(true);
    }
    #endregion

    
}
