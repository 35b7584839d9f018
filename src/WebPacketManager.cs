/*
 * Carries all traffic between the game and its web server. Each Send_ method builds a request
 * object with its static Create, serializes it with JsonHelper.ToJson, joins a category enum name
 * and an API enum name into a path such as "hero/get", and passes both to
 * WebServerCommon.SendPacket with a success handler and a failure handler. The matching Recv_
 * method gets the reply text. Most handlers return at once on an empty reply, deserialize it into
 * a typed reply, act only on the Success code, store the system block and the changed data in
 * DataManager.Instance, and then refresh panels through UI.GetPanel or UI.SetVisiblePanel. Several
 * handlers send the next request themselves, which chains the startup loads: login, enter, then a
 * full fetch that ends by loading the main menu, plus a stepwise fetch of user, equipment, hero,
 * unit, deck, item and stage data. The component publishes itself through the static Instance
 * field while its object lives.
 */
using UnityEngine;
using UnityEngine.Events;
using System.Collections;
using System.Collections.Generic;
using ZALRANEX.JSON;
using ICSharpCode.SharpZipLib.Zip;
using System;

public class WebPacketManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake and cleared in OnDestroy, so callers see null before this component wakes and
    /// after its object is destroyed. With two live copies, the later Awake holds the field and
    /// either copy's OnDestroy sets it back to null.
    /// </summary>
    public static WebPacketManager Instance = null;

    void Awake()
    {
        Instance = this;
    }

    void OnDestroy()
    {
        Instance = null;
    }

    #region Recv
    /// <summary>
    /// Failure callback used only by Send_Packet_Login; every other request uses Recv_Packet_Fail.
    /// It writes an empty string to the saved "Account_Password" option, so a later read of that
    /// option gets nothing. It then closes the loading indicator and logs the error text. It shows
    /// no message to the user.
    /// </summary>
    public void Recv_Packet_Login_Fail(string strError)
    {
        OptionManager.SetString("Account_Password", string.Empty);
        UI.CloseIndicator();

        Debug.Log("Recv_Packet_Login_Fail : " + strError);
    }
    /// <summary>
    /// Shared failure callback for every request except Send_Packet_Login. It reacts only when
    /// GameSceneManager's pending scene name is exactly "ScenePVE", and then shows the error text
    /// in a PVE message box. In any other scene it does nothing, and in no case does it close the
    /// indicator.
    /// </summary>
    public void Recv_Packet_Fail(string strError)
    {
        if (GameSceneManager.Instance.LoadAfterScene == "ScenePVE")
        {
            PVEUIManager.Get().OpenMessageBox(10001, strError, true);
        }
    }
    /// <summary>
    /// Reply to Send_Packet_Login. On success it stores the system block and then the whole reply
    /// as login data, and goes on to Send_Packet_Enter. On a non-success code it closes the
    /// indicator and stops the chain. An empty reply returns before either branch and leaves the
    /// indicator as it was.
    /// </summary>
    public void Recv_Packet_Login(string packet)
    {
        if (string.IsNullOrEmpty(packet) == true)
            return;

        Recv_Login data = JsonHelper.Deserialize<Recv_Login>(packet);
        if (data.rs.Equals(ResultCode.Success) == true)
        {
            DataManager.Instance.m_RecvSystemData.SetData(data.sys);
            DataManager.Instance.m_RecvLoginData.SetData(data);
        }
        else
        {
            UI.CloseIndicator();
            return;
        }

        // Reached only on success, because the else branch returns. This is the step from login to
        // enter in the Login → Enter → GetAll chain.
        Send_Packet_Enter();
    }
    /// <summary>
    /// This is the new-login chain: NewLogin → NewEnter → either GetAll or tutorial start. As in
    /// Recv_Packet_Login, a failure here closes the indicator.
    /// </summary>
    public void Recv_Packet_NewLogin(string packet)
    {
        // An empty reply ends the chain here without closing the indicator, unlike the non-success
        // branch below.
        if (string.IsNullOrEmpty(packet) == true)
            return;

        Recv_Login data = JsonHelper.Deserialize<Recv_Login>(packet);
        if (data.rs.Equals(ResultCode.Success) == true)
        {
            DataManager.Instance.m_RecvSystemData.SetData(data.sys);
            DataManager.Instance.m_RecvLoginData.SetData(data);
            // The account may have changed since the last login: its tutorial starts from its own step.
            if (TutorialManager.Get() != null)
                TutorialManager.Get().init();
        }
        else
        {
            UI.CloseIndicator();
            return;
        }

        // Reached only on success. TutorialManager.init has already run by this point, so the
        // tutorial manager is set up before Recv_Packet_NewEnter passes it a starting step.
        Send_Packet_NewEnter();
    }
    /// <summary>
    /// Reply to Send_Packet_MetaInfo, which goes to the selected server's game URL. The status
    /// field chooses one of three cases. With 0, the system block and meta info are stored and
    /// LoadingManager starts its data-file check. With 1, a box offers two answers: confirm opens
    /// data.url and cancel quits. With 10, the reply's message is shown and the app quits on either
    /// answer. Any other status, and any non-success code, does nothing, so loading does not move
    /// on.
    /// </summary>
    public void Recv_Packet_MetaInfo(string packet)
    {
        if (string.IsNullOrEmpty(packet) == true)
            return;

        Recv_MetaInfo data = JsonHelper.Deserialize<Recv_MetaInfo>(packet);
        if (data.rs.Equals(ResultCode.Success) == true)
        {
            if (data.status == 0)
            {
                //  일단 정상 상태.
                DataManager.Instance.m_RecvSystemData.SetData(data.sys);
                DataManager.Instance.m_RecvMetaInfo.SetData(data);

                // Only this branch lets loading continue; the other two statuses end in an opened
                // link or a quit.
                LoadingManager.Get().CheckDataFileStart();
            }
            else
            if (data.status == 1)
            {
                //  업데이트 가능 알림.
                string title = LocalizationManager.Instance.GetTextValue(10000, LanguageDefine.Type.Login, LanguageDefine.StringType.name);
                string desc = LocalizationManager.Instance.GetTextValue(20205, LanguageDefine.Type.Login, LanguageDefine.StringType.name);
                // The answer decides between opening the link and quitting, so the user cannot go
                // on with the current build from this box.
                UI.OpenLoginMessageBox(title, desc, true, delegate (bool state)
                {
                    if (state == true)
                    {
                        Application.OpenURL(data.url);
                    }
                    else
                    {
                        Application.Quit();
                    }
                });
            }
            else
            if (data.status == 10)
            {
                //  업데이트 강제 알림.
                string title = LocalizationManager.Instance.GetTextValue(10000, LanguageDefine.Type.Login, LanguageDefine.StringType.name);
                string desc = LocalizationManager.Instance.GetTextValue(20206, LanguageDefine.Type.Login, LanguageDefine.StringType.name);
                // string.Format is given a single argument here, so the localized text may use
                // only the {0} placeholder; a higher index would throw FormatException.
                desc = string.Format(desc, data.message);

                UI.OpenLoginMessageBox(title, desc, true, delegate (bool state)
                {
                    // The state argument is ignored: either button quits.
                    Application.Quit();
                });
            }
        }
    }
    /// <summary>
    /// Reply to Send_Packet_Notice. On success it stores the system block and opens the notice
    /// panel only when notice.img has a Length above 0. data.notice and its img must be non-null,
    /// because Length is read directly. A non-success code does nothing.
    /// </summary>
    public void Recv_Packet_Notice(string packet)
    {
        if(string.IsNullOrEmpty(packet) == true)
            return;

        Recv_Notice data = JsonHelper.Deserialize<Recv_Notice>(packet);
        if(data.rs.Equals(ResultCode.Success) == true)
        {
            DataManager.Instance.m_RecvSystemData.SetData(data.sys);

            if(data.notice.img.Length > 0)
            {
                // The notice is passed to the panel from inside the callback, after the panel is
                // made visible.
                UI.SetVisiblePanel<UIPanel_Notice>(true, delegate (UIPanel_Notice panel) {
                    if(panel != null)
                        panel.ViewNotice(data.notice);
                });
            }
        }
        else
        {
            return;
        }
    }
    /// <summary>
    /// The enter step of the Send_Packet_Login chain. On success it stores the system block and
    /// sends GetAll; on a non-success code it closes the indicator and stops.
    /// </summary>
    public void Recv_Packet_Enter(string packet)
    {
        if(string.IsNullOrEmpty(packet) == true)
            return;

        Recv_Enter data = JsonHelper.Deserialize<Recv_Enter>(packet);
        if(data.rs.Equals(ResultCode.Success) == true)
        {
            DataManager.Instance.m_RecvSystemData.SetData(data.sys);
        }
        else
        {
            UI.CloseIndicator();
            return;
        }

        // Reached only on success; Recv_Packet_GetAll then fills DataManager and loads the main
        // menu.
        Send_Packet_GetAll();
    }
    /// <summary>
    /// Reply to Send_Packet_NewEnter. status is the tutorial step. 100 means the tutorial is done
    /// and leads to the full GetAll fetch. Any other value starts the tutorial at that step and
    /// loads SceneMainMenu at once, without waiting for GetAll data. For example, status 3 calls
    /// SetTutorialStart(3) and loads the menu, while status 100 sends GetAll, whose reply loads the
    /// same scene only after storing everything.
    /// </summary>
    public void Recv_Packet_NewEnter(string packet)
    {
        if (string.IsNullOrEmpty(packet) == true)
            return;

        Recv_NewEnter data = JsonHelper.Deserialize<Recv_NewEnter>(packet);
        if (data.rs.Equals(ResultCode.Success) == true)
        {
            DataManager.Instance.m_RecvSystemData.SetData(data.sys);
            if (data.status.Equals(100) == true)//튜토리얼 끝
            {
                Send_Packet_GetAll();

            }
            else
            {
                // The tutorial manager is checked for null before it is given the step; without it
                // the scene still loads.
                if(TutorialManager.Get() != null)
                    TutorialManager.Get().SetTutorialStart(data.status);

                var loader = GameSceneManager.Instance;
                loader.LoadScene("SceneMainMenu");
            }
            // Runs after both branches, so the stored step matches the server even after a scene
            // load has been requested.
            DataManager.Instance.m_RecvUserData.SetTutorialStep(data.status);
        }
        else
        {
            // Non-success code: the indicator is closed and no scene is loaded.
            UI.CloseIndicator();
            return;
        }

    }
    /// <summary>
    /// Reply to both Send_Packet_TutorialStep and Send_Packet_TutorialLastStep. Each success stores
    /// the system block and the new step. Only step 100 finishes the tutorial. In that case the
    /// name-entry panel is hidden while the tutorial is still playing, EndTuto runs, GetAll is sent
    /// (its reply loads SceneMainMenu), and AdJustManager gets an event under the token name shown.
    /// Any other step only updates the stored step.
    /// </summary>
    public void Recv_Packet_TutorialStep(string packet)
    {
        if (string.IsNullOrEmpty(packet) == true)
            return;

        Recv_TutorialStep data = JsonHelper.Deserialize<Recv_TutorialStep>(packet);
        if (data.rs.Equals(ResultCode.Success) == true)
        {
            DataManager.Instance.m_RecvSystemData.SetData(data.sys);
            DataManager.Instance.m_RecvUserData.SetTutorialStep(data.step);
            if(data.step == 100)
            {
                // The isPlay check comes before EndTuto is called below, so it tests the tutorial
                // as it was when the final step arrived.
                if(TutorialManager.Get() != null && TutorialManager.Get().isPlay() == true)
                    UI.SetVisiblePanel<UIPanel_SetUserName>(false);
                if(TutorialManager.Get() != null)
                    TutorialManager.Get().EndTuto();
                // The full data set is fetched only at step 100. Earlier steps run on the data the
                // tutorial path already has.
                Send_Packet_GetAll();
                if (AdJustManager.Get() != null)
                    AdJustManager.Get().SetEvent("ADJUST_TUTORIAL_FINISH_TOKEN", 0);
                
            }
            
        }
        else
        {
            return;
        }

    }
    /// <summary>
    /// Reply to Send_Packet_TrySocial. The reply's status chooses one of three UIs. With 0, a fixed
    /// message box appears. With 1, the settings panel is told the status through Recv_Callback.
    /// Any other value opens the account panel with the current account, the other account and the
    /// status. Non-success replies do nothing, and this handler stores nothing, not even the system
    /// block.
    /// </summary>
    public void Recv_Packet_TrySocial(string packet)
    {
        if(string.IsNullOrEmpty(packet) == true)
            return;

        Recv_TrySocial data = JsonHelper.Deserialize<Recv_TrySocial>(packet);
        if(data.rs.Equals(ResultCode.Success) == true)
        {
            if (data.status.Equals(0) == true)
            {//재로그인
                UI.OpenMessageBox(10000, 20097, true, false);
            }
            else
            if(data.status.Equals(1) == true)
            {//연결가능. 설정의 버튼 체크.

                UI.SetVisiblePanel<UIPanel_Setting>(true, delegate (UIPanel_Setting panel) {
                    if (panel != null)
                        panel.Recv_Callback(data.status);
                });
            }
            else
            {//login 패널.

                // The account panel gets both account records from the reply and the status, which
                // lets it know which case it is in.
                UI.SetVisiblePanel<UIPanel_Account>(true, delegate (UIPanel_Account panel) {
                    if (panel != null)
                        panel.SetData(data.current, data.other, data.status);
                });
            }            
        }
    }
    /// <summary>
    /// Reply to Send_Packet_ConnectSocial. A success makes the settings panel visible and tells it
    /// to log out the current account. Nothing is stored here, not even the system block, and a
    /// non-success code does nothing.
    /// </summary>
    public void Recv_Packet_ConnectSocial(string packet)
    {
        if (string.IsNullOrEmpty(packet) == true)
            return;

        Recv_ConnectSocial data = JsonHelper.Deserialize<Recv_ConnectSocial>(packet);
        if (data.rs.Equals(ResultCode.Success) == true)
        {
            //  로그아웃 Confrom 하고 처리.
            UI.SetVisiblePanel<UIPanel_Setting>(true, delegate (UIPanel_Setting panel) {
                if (panel != null)
                    panel.SetCurrentLogOut();
            });
        }
    }
    /// <summary>
    /// Reply to Send_Packet_SetConfig. Only the system block is kept, and no panel is refreshed.
    /// </summary>
    public void Recv_Packet_SetConfig(string packet)
    {
        if (string.IsNullOrEmpty(packet) == true)
            return;

        Recv_Config data = JsonHelper.Deserialize<Recv_Config>(packet);
        if (data.rs.Equals(ResultCode.Success) == true)
        {
            DataManager.Instance.m_RecvSystemData.SetData(data.sys);
        }
    }
    /// <summary>
    /// The last step of both login chains. On success one reply fills every part of DataManager:
    /// user and growth, decks, equipment, heroes, units and running unit upgrades, chapter, act and
    /// stage openings, stage clears, items, mission alerts, hot-time info and notices. It then
    /// loads SceneMainMenu. A non-success code stores nothing, loads no scene and leaves the
    /// indicator as it is.
    /// </summary>
    public void Recv_Packet_GetAll(string packet)
    {
        if(string.IsNullOrEmpty(packet) == true)
            return;

        Recv_GetAll data = JsonHelper.Deserialize<Recv_GetAll>(packet);
        if(data.rs.Equals(ResultCode.Success) == true)
        {
            DataManager.Instance.m_RecvSystemData.SetData(data.sys);
            DataManager.Instance.m_RecvUserData.SetData(data.user);
            DataManager.Instance.m_RecvUserData.SetData_Grow(data.grow);
            DataManager.Instance.m_RecvDeckData.SetData(data.decks);
            // GetAll passes false as the second SetData argument for equipment and units, while
            // later single-kind updates such as Recv_Packet_EquipInfo pass true.
            DataManager.Instance.m_RecvEquipData.SetData(data.equips, false);
            DataManager.Instance.m_RecvHeroData.SetData(data.heroes);
            DataManager.Instance.m_RecvUnitData.SetData(data.units, false);
            DataManager.Instance.m_RecvUnitData.SetUpgradeUnitList(data.unitupg);
            DataManager.Instance.m_RecvStageData.SetOpenStageData_Chpater(data.cs);
            DataManager.Instance.m_RecvStageData.SetOpenStageData_Act(data.acs);
            DataManager.Instance.m_RecvStageData.SetOpenStageData_Stage(data.ss);
            DataManager.Instance.m_RecvStageData.SetClearStageData(data.cls);
            DataManager.Instance.m_RecvItemData.SetData(data.items, true, false);
            DataManager.Instance.m_RecvUserData.SetAlertMission(data.alertmission);
            DataManager.Instance.m_HotTimeInfoData.SetData(data.ht);
            DataManager.Instance.m_RecvUserData.SetNotice(data.notice);

            // Loading starts only after every store is set, so the menu scene opens with the
            // complete data from this reply.
            StartLoading();
        }
    }
    /// <summary>
    /// Reply to Send_Packet_MainLobby. After storing attendance and ad info, it picks at most one
    /// popup, in this order: the tutorial's closing effect when TutorialManager.okpop is set;
    /// otherwise the notice panel when notices are unread and the list is not empty; otherwise the
    /// attendance panel when attendance entries came back; otherwise a pending PVP rank-up on the
    /// attendance panel, or the season-start panel when newssgrade is above 0. The main UI's notice
    /// markers are refreshed in every success case.
    /// </summary>
    public void Recv_Packet_MainLobby(string packet)
    {
        if (string.IsNullOrEmpty(packet) == true)
            return;

        Recv_MainLobby data = JsonHelper.Deserialize<Recv_MainLobby>(packet);
        if (data.rs.Equals(ResultCode.Success) == true)
        {
            DataManager.Instance.m_RecvSystemData.SetData(data.sys);
            // Attendance data is stored with newssgrade before any popup reads it, so the panels
            // below work from the stored lists.
            DataManager.Instance.m_RecvAttendanceData.SetData(data.attends, data.newssgrade);
            DataManager.Instance.m_RecvUserData.SetAdsInfo(data.adv);

            //튜토리얼
            if (TutorialManager.Get() != null && TutorialManager.Get().okpop == true)
            {
                // The flag is cleared before the effect plays, so the closing message shows once;
                // the next lobby reply takes the normal popup path.
                TutorialManager.Get().okpop = false;
                if (TutorialUi.Get() != null)
                    TutorialUi.Get().SetIntValue(data.newssgrade);
                // UIEffPlayerManager.Get() is used without a null check, unlike the tutorial
                // managers above.
                UIEffPlayerManager.Get().play("tutoLastMsg");
                    
                
            }
            else 
            {
                // Once the notice panel opens, isNotice skips every attendance and season popup
                // for this reply.
                bool isNotice = false;
                // Notices are shown only while m_ViewNotice is false; what sets it true is outside
                // this class.
                if(DataManager.Instance.m_RecvUserData.m_ViewNotice == false)
                {
                    if(DataManager.Instance.m_RecvUserData.m_NoticeList.Count > 0)
                    {
                        isNotice = true;
                        
                        UI.SetVisiblePanel<UIPanel_Notice>(true, false, delegate (UIPanel_Notice panel) {
                            if(panel != null)
                                panel.SetData();
                        });
                    }
                }

                if(isNotice == false)
                {
                    if (data.attends.Count > 0)
                    {            
                        // -1 means no rank-up is waiting. A pending grade is shown instead of
                        // newssgrade and is reset to -1 inside the callback, so it shows once. If
                        // the panel is null, the grade stays pending for a later lobby reply. For
                        // example, with grade 4 pending, SetData(4, false) runs and the field goes
                        // back to -1.
                        if(DataManager.Instance.m_GameResultData.m_PVPRankUPGrade != -1)
                        {
                            UI.SetVisiblePanel<UIPanel_Attendance>(true, delegate (UIPanel_Attendance panel) {
                                if(panel != null)
                                {
                                    panel.SetData(DataManager.Instance.m_GameResultData.m_PVPRankUPGrade, false);
                                    DataManager.Instance.m_GameResultData.m_PVPRankUPGrade = -1;
                                }
                            });
                        }
                        else
                        {
                            // No rank-up is pending, so the panel gets the new season grade with
                            // true as the second argument.
                            UI.SetVisiblePanel<UIPanel_Attendance>(true, delegate (UIPanel_Attendance panel) {
                                if (panel != null)
                                    panel.SetData(data.newssgrade, true);
                            });
                        }                    
                    }
                    else
                    {
                        // With no attendance entries, the attendance panel is hidden first and
                        // then reopened only when a rank-up is pending.
                        UI.SetVisiblePanel<UIPanel_Attendance>(false);

                        if (DataManager.Instance.m_GameResultData.m_PVPRankUPGrade != -1)
                        {
                            UI.SetVisiblePanel<UIPanel_Attendance>(true, delegate (UIPanel_Attendance panel) {
                                if (panel != null)
                                {
                                    panel.SetData(DataManager.Instance.m_GameResultData.m_PVPRankUPGrade, false);
                                    DataManager.Instance.m_GameResultData.m_PVPRankUPGrade = -1;
                                }
                            });
                        }
                        else
                        if (data.newssgrade > 0)
                        {
                            // Season start shows only for a positive newssgrade and only when no
                            // rank-up is pending; a value of 0 or below shows nothing.
                            UI.SetVisiblePanel<UIPanel_Season_Start>(true, delegate (UIPanel_Season_Start panel) {
                                if (panel != null)
                                    panel.SetData(data.newssgrade, true);
                            });
                        }
                    }
                }
            }            

            // Runs after whichever popup branch was taken, including the tutorial case.
            UI.GetPanel<UIPanel_MainUI>(delegate (UIPanel_MainUI panel) {
                if(panel != null)
                    panel.SetNotices();
            });
        }
        else
        {
            return;
        }
    }
    /// <summary>
    /// Reply to Send_Packet_ViewADS. It stores ad info and reward items. It then finds the gold and
    /// elixir gained by subtracting the stored amounts from the reply's totals, before the stored
    /// user data is replaced. For example, stored gold 1,000 and reply gold 1,250 give gold = 250,
    /// a toast showing 250, and a gold refresh for the top bar. Stored currencies are replaced with
    /// data.user only when one of the gains is positive. Afterwards the ad message panel is closed,
    /// the mail panel reset and a message box formatted with the gold gain shown.
    /// </summary>
    public void Recv_Packet_ViewAD(string packet)
    {
        if (string.IsNullOrEmpty(packet) == true)
            return;
        
        Recv_ViewAD data = JsonHelper.Deserialize<Recv_ViewAD>(packet);
        if (data.rs.Equals(ResultCode.Success) == true)
        {
            DataManager.Instance.m_RecvSystemData.SetData(data.sys);
            DataManager.Instance.m_RecvUserData.SetAdsInfo(data.adv);
            DataManager.Instance.m_RecvItemData.SetData(data.rewards, false, false);

            int gold = 0;
            int elixir = 0;
            // A reply total of 0 leaves the gain at 0 instead of producing a negative difference.
            if(data.user.gold > 0)
            {
                gold = data.user.gold - DataManager.Instance.m_RecvUserData.m_nGold;
            }
            if(data.user.elx > 0)
            {
                elixir = data.user.elx - DataManager.Instance.m_RecvUserData.m_nElixir;
            }

            // GOLD is the default, so when neither currency rose the top bar is still told to
            // refresh gold.
            int type = (int)MainTopBarType.GOLD;
            // Both checks can pass, and the elixir check runs second, so when both rise the top
            // bar refreshes elixir. For example, gold +250 and elixir +40 show two toasts and
            // leave type at ELIXIR.
            if (gold > 0)
            {
                // The same data.user is applied here and, when elixir also rose, again below.
                DataManager.Instance.m_RecvUserData.SetUserProperty(data.user);

                string strDesc = string.Format(LocalizationManager.Instance.GetTextValue(20077, LanguageDefine.Type.Common, LanguageDefine.StringType.name), gold);
                UI.OpenToastNotice(strDesc, new Vector3(0.0f, 200.0f, 0.0f));

                type = (int)MainTopBarType.GOLD;
            }
            if(elixir > 0)
            {
                DataManager.Instance.m_RecvUserData.SetUserProperty(data.user);

                string strDesc = string.Format(LocalizationManager.Instance.GetTextValue(20078, LanguageDefine.Type.Common, LanguageDefine.StringType.name), elixir);
                UI.OpenToastNotice(strDesc, new Vector3(0.0f, 200.0f, 0.0f));

                type = (int)MainTopBarType.ELIXIR;
            }

            // Growth data is stored whatever the gains were.
            DataManager.Instance.m_RecvUserData.SetData_Grow(data.grow);

            UI.GetPanel<UIPanel_MainUI>(delegate (UIPanel_MainUI panel) {
                if (panel != null)
                    panel.RefreshResource(type);
            });
            UI.GetPanel<UIPanel_Message_IAA>(delegate (UIPanel_Message_IAA panel) {
                if(panel != null)
                    panel.OnButtonClose();
            });
            UI.GetPanel<UIPanel_Mail>(delegate (UIPanel_Mail panel) {
                if(panel != null)
                    panel.ResetSetting();
            });

            // This box is formatted with the gold gain only, which is 0 when no gold came in.
            string strMsg = string.Format(LocalizationManager.Instance.GetTextValue(21005, LanguageDefine.Type.Common, LanguageDefine.StringType.name), gold);
            UI.OpenMessageBox(10000, strMsg, true, false, false);
        }
    }
    /// <summary>
    /// First step of the stepwise refresh chain: user → equipment → heroes → units → decks → items
    /// → stage openings. Each handler stores its part and sends the next request only on success. A
    /// non-success code stops the chain at that step without closing the indicator or showing
    /// anything here.
    /// </summary>
    public void Recv_Packet_UserData(string packet)
    {
        if(string.IsNullOrEmpty(packet) == true)
            return;

        Recv_UserInfo data = JsonHelper.Deserialize<Recv_UserInfo>(packet);
        if(data.rs.Equals(ResultCode.Success) == true)
        {
            DataManager.Instance.m_RecvSystemData.SetData(data.sys);
            DataManager.Instance.m_RecvUserData.SetData(data.user);
            DataManager.Instance.m_RecvUserData.SetData_Grow(data.grow);
            DataManager.Instance.m_RecvUserData.SetAlertMission(data.alertmission);
        }
        else
        {
            return;
        }

        // Reached only on success; continues the chain with the equipment request.
        Send_Packet_EquipInfo();
    }
    public void Recv_Packet_EquipInfo(string packet)
    {
        if(string.IsNullOrEmpty(packet) == true)
            return;

        Recv_EquipInfo data = JsonHelper.Deserialize<Recv_EquipInfo>(packet);
        if(data.rs.Equals(ResultCode.Success) == true)
        {
            DataManager.Instance.m_RecvSystemData.SetData(data.sys);
            // Stores the full equipment list from this step before the hero request goes out.
            DataManager.Instance.m_RecvEquipData.SetData(data.equips, true);
        }
        else
        {
            return;
        }

        // true selects the plain "hero/get" path, with no code appended.
        Send_Packet_HeroInfo(true);
    }
    public void Recv_Packet_HeroInfo(string packet)
    {
        if (string.IsNullOrEmpty(packet) == true)
            return;

        Recv_HeroInfo data = JsonHelper.Deserialize<Recv_HeroInfo>(packet);
        if (data.rs.Equals(ResultCode.Success) == true)
        {
            DataManager.Instance.m_RecvSystemData.SetData(data.sys);
            DataManager.Instance.m_RecvHeroData.SetData(data.heroes);
        }
        else
        {
            return;
        }

        // Reached only on success; continues the chain with the unit request.
        Send_Packet_UnitInfo();
    }
    public void Recv_Packet_UnitInfo(string packet)
    {
        if(string.IsNullOrEmpty(packet) == true)
            return;

        Recv_UnitInfo data = JsonHelper.Deserialize<Recv_UnitInfo>(packet);
        if (data.rs.Equals(ResultCode.Success) == true)
        {
            DataManager.Instance.m_RecvSystemData.SetData(data.sys);
            DataManager.Instance.m_RecvUnitData.SetData(data.units, false);
            // The running upgrade list comes in the same reply as the units, and both are stored
            // before the deck step.
            DataManager.Instance.m_RecvUnitData.SetUpgradeUnitList(data.unitupg);
        }
        else
        {
            return;
        }

        // Asks for all decks (true). Recv_Packet_RuneInfo reaches this same request, so both
        // chains meet at the deck step.
        Send_Packet_UserDeckInfo(true);
    }
    /// <summary>
    /// This reply uses the field names result and system instead of rs and sys. It stores the table
    /// data in m_RecvCrestData and then sends Send_Packet_RuneInfo. That reply goes on to the
    /// all-decks request and so joins the stepwise chain from the deck step onward.
    /// </summary>
    public void Recv_Packet_RuneTableInfo(string packet)
    {
        if (string.IsNullOrEmpty(packet) == true)
            return;

        Recv_RuneTableInfo data = JsonHelper.Deserialize<Recv_RuneTableInfo>(packet);
        if (data.result.Equals(ResultCode.Success) == true)
        {
            DataManager.Instance.m_RecvSystemData.SetData(data.system);
            DataManager.Instance.m_RecvCrestData.SetData(data.rtables);
        }
        else
        {
            return;
        }

        Send_Packet_RuneInfo();
    }
    /// <summary>
    /// Only the system block is stored from this reply; success just moves on to the all-decks
    /// request.
    /// </summary>
    public void Recv_Packet_RuneInfo(string packet)
    {
        if (string.IsNullOrEmpty(packet) == true)
            return;

        Recv_RuneInfo data = JsonHelper.Deserialize<Recv_RuneInfo>(packet);
        if (data.result.Equals(ResultCode.Success) == true)
        {
            DataManager.Instance.m_RecvSystemData.SetData(data.system);
        }
        else
        {
            return;
        }
        Send_Packet_UserDeckInfo(true);
    }
    /// <summary>
    /// After storing the deck list, this marks the PVP deck from the user's m_nUsedDeck, so user
    /// data must already hold that id. In the stepwise chain, Recv_Packet_UserData stored it
    /// earlier. Then the item request is sent.
    /// </summary>
    public void Recv_Packet_UserDeckInfo(string packet)
    {
        if(string.IsNullOrEmpty(packet) == true)
            return;

        Recv_ListDeckInfo data = JsonHelper.Deserialize<Recv_ListDeckInfo>(packet);
        if(data.rs.Equals(ResultCode.Success) == true)
        {
            DataManager.Instance.m_RecvSystemData.SetData(data.sys);
            DataManager.Instance.m_RecvDeckData.SetData(data.decks);

            int nUsedDeckID = DataManager.Instance.m_RecvUserData.m_nUsedDeck;
            // The deck list is stored before this call, so the used deck id can be matched against
            // the new list.
            DataManager.Instance.m_RecvDeckData.SetPVPDeckInfo(nUsedDeckID);
        }
        else
        {
            return;
        }

        Send_Packet_ItemInfo();
    }
    /// <summary>
    /// Stores the full item list and moves on to the stage-opening request. That is the last step,
    /// because Recv_Packet_StageOpenInfo sends nothing further.
    /// </summary>
    public void Recv_Packet_ItemInfo(string packet)
    {
        if(string.IsNullOrEmpty(packet) == true)
            return;

        Recv_ItemInfo data = JsonHelper.Deserialize<Recv_ItemInfo>(packet);
        if(data.rs.Equals(ResultCode.Success) == true)
        {
            DataManager.Instance.m_RecvSystemData.SetData(data.sys);
            DataManager.Instance.m_RecvItemData.SetData(data.items, true, false);
        }
        else
        {
            return;
        }

        Send_Pack_StageOpenInfo();
    }
    /// <summary>
    /// Reply to Send_Packet_Shop_Info. It stores the limited-buy list, the limits, the daily list
    /// and the dp list. Then, inside the shop panel callback, it refreshes the panel. If
    /// InAppPurchaser reports a saved receipt, it also opens a box whose callback restores
    /// purchases from the save file whatever button is pressed.
    /// </summary>
    public void Recv_Packet_Shop_Info(string packet)
    {
        if(string.IsNullOrEmpty(packet) == true)
            return;

        Recv_Shop_Info data = JsonHelper.Deserialize<Recv_Shop_Info>(packet);
        if(data.rs.Equals(ResultCode.Success) == true)
        {
            DataManager.Instance.m_RecvSystemData.SetData(data.sys);
            DataManager.Instance.m_RecvUserData.SetShopBuyList(data.limitbuy);
            DataManager.Instance.m_RecvUserData.SetShopLimit(data.limit);
            DataManager.Instance.m_RecvUserData.SetShopDaily(data.dailydue);
            DataManager.Instance.m_RecvUserData.SetShopDP(data.dp);

            UI.GetPanel<UIPanel_Shop>(delegate (UIPanel_Shop panel) {
                if(panel != null)
                    panel.Recv_Packet_Shop_Info();

                // The receipt check runs inside the shop panel callback, so it happens only when
                // that callback is called.
                if(InAppPurchaser.Get() != null && InAppPurchaser.Get().CheckSaveReceipt() == true)
                {
                    UI.OpenMessageBox(10000, 21200, true, true, delegate (bool state) {
                        InAppPurchaser.Get().RestorePurchaseSaveFile();
                    });
                }
            });
        }
    }
	/// <summary>
	/// Reply shared by Send_Packet_Shop_Buy and Send_Packet_Shop_BuyInApp. On success it plays the
	/// purchase sound, stores items, currencies and the three shop lists, shows a toast and
	/// refreshes the shop panel. A saved in-app receipt is removed on Success and also on Success2,
	/// which skips the data updates. The indicator is closed in every outcome past the empty-reply
	/// check.
	/// </summary>
	public void Recv_Packet_Shop_Buy(string packet)
	{
        if(string.IsNullOrEmpty(packet) == true)
            return;

        Recv_Shop_Buy data = JsonHelper.Deserialize<Recv_Shop_Buy>(packet);
        if(data.rs.Equals(ResultCode.Success) == true)
        {
            SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_Shop_BuyItem, false);

            DataManager.Instance.m_RecvSystemData.SetData(data.sys);
            DataManager.Instance.m_RecvItemData.SetData(data.items, false, false);
            DataManager.Instance.m_RecvUserData.SetUserProperty(data.user);
            DataManager.Instance.m_RecvUserData.SetShopBuyList(data.limitbuy);
            DataManager.Instance.m_RecvUserData.SetShopDaily(data.dailydue);
            DataManager.Instance.m_RecvUserData.SetShopLimit(data.limit);

            UI.OpenToastNotice(745);

            UI.GetPanel<UIPanel_Shop>(delegate (UIPanel_Shop panel) {
                if(panel != null)
                    panel.RefreshSettring();
            });
        }
        
        // A separate check from the one above, so Success2 reaches the receipt removal without
        // storing any data.
        if(data.rs.Equals(ResultCode.Success) == true || data.rs.Equals(ResultCode.Success2) == true )
        {
            if(InAppPurchaser.Get() != null)
                InAppPurchaser.Get().RemoveReceipt();
        }

        // Closed for any code, including failures, so the purchase indicator never stays open
        // after a non-empty reply.
        UI.CloseIndicator();
	}
    /// <summary>
    /// Last step of the stepwise chain, and also the step after Recv_Packet_InvenInfo. It stores
    /// the whole reply as stage-opening data and asks the world map panel through UI.GetPanel to
    /// read it. It sends nothing further.
    /// </summary>
    public void Recv_Packet_StageOpenInfo(string packet)
    {
        if(string.IsNullOrEmpty(packet) == true)
            return;

        Recv_StageOpenInfo data = JsonHelper.Deserialize<Recv_StageOpenInfo>(packet);
        if(data.rs.Equals(ResultCode.Success) == true)
        {
            DataManager.Instance.m_RecvSystemData.SetData(data.sys);
            DataManager.Instance.m_RecvStageData.SetOpenStageData(data);

            UI.GetPanel<UIPanel_PVEWorldMap>(delegate (UIPanel_PVEWorldMap panel) {
                if(panel != null)
                    panel.RecvStageOpenInfo();
            });
        }
        else
        {
            return;
        }
    }
    /// <summary>
    /// Reply to Send_Packet_SaveUserName. Only the name field of data.user is stored. A message box
    /// is then formatted with the new name, and the three panels that show the name are refreshed.
    /// </summary>
    public void Recv_Packet_SaveUserName(string packet)
    {
        if(string.IsNullOrEmpty(packet) == true)
            return;

        Recv_UserInfo data = JsonHelper.Deserialize<Recv_UserInfo>(packet);
        if(data.rs.Equals(ResultCode.Success) == true)
        {
            DataManager.Instance.m_RecvSystemData.SetData(data.sys);
            DataManager.Instance.m_RecvUserData.SetChangeUserName(data.user.name);

            // The localized text gets the new name as its only argument.
            string strDesc = string.Format(LocalizationManager.Instance.GetTextValue(20003, LanguageDefine.Type.Common, LanguageDefine.StringType.name), data.user.name);
            UI.OpenMessageBox(10002, strDesc, true, false, false);

            UI.GetPanel<UIPanel_UserInfoChange>(delegate (UIPanel_UserInfoChange panel) {
                if(panel != null)
                    panel.RefreshSetting();
            });

            UI.GetPanel<UIPanel_PVPRanking_Info>(delegate (UIPanel_PVPRanking_Info panel) {
                if(panel != null)
                    panel.RefreshUserName();
            });

            UI.GetPanel<UIPanel_MainUI>(delegate (UIPanel_MainUI panel) {
                if(panel != null)
                    panel.RefreshTopBarInfo();
            });
        }
        else
        {
            return;
        }
    }
    /// <summary>
    /// Reply to Send_Packet_SaveUserPic. It stores the picture data from data.user and shows a
    /// fixed message. It hides the profile-change and world user-info panels and refreshes the
    /// panels that show the picture. A non-success code does nothing.
    /// </summary>
    public void Recv_Packet_SaveUserPic(string packet)
    {
        if(string.IsNullOrEmpty(packet) == true)
            return;

        Recv_UserInfo_Pic data = JsonHelper.Deserialize<Recv_UserInfo_Pic>(packet);
        if (data.rs.Equals(ResultCode.Success) == true)
        {
            DataManager.Instance.m_RecvSystemData.SetData(data.sys);
            DataManager.Instance.m_RecvUserData.SetChangeUserPic(data.user);

            UI.OpenMessageBox(10003, 20004, true, false);

            UI.SetVisiblePanel<UIPanel_UserProfileChange>(false);
            UI.SetVisiblePanel<UIPanel_UserInfoWorld>(false);

            UI.GetPanel<UIPanel_UserInfoChange>(delegate (UIPanel_UserInfoChange panel) {
                if(panel != null)
                    panel.Refresh();
            });
            UI.GetPanel<UIPanel_PVPRanking_Info>(delegate (UIPanel_PVPRanking_Info panel) {
                if(panel != null)
                    panel.Refresh();
            });

            UI.GetPanel<UIPanel_MainUI>(delegate (UIPanel_MainUI panel) {
                if(panel != null)
                    panel.RefreshTopBarInfo();
            });
        }
    }
    /// <summary>
    /// Reply to Send_Pack_SaveUseDeck, which Recv_Packet_SetDeck also sends. The deck id in
    /// data.user.deck becomes both the user's used deck and the PVP deck. The deck mode panel then
    /// has OnButtonClose run and is hidden as well.
    /// </summary>
    public void Recv_Packet_SaveUseDeck(string packet)
    {
        if(string.IsNullOrEmpty(packet) == true)
            return;

        Recv_UserInfo data = JsonHelper.Deserialize<Recv_UserInfo>(packet);
        if(data.rs.Equals(ResultCode.Success) == true)
        {
            DataManager.Instance.m_RecvSystemData.SetData(data.sys);
            DataManager.Instance.m_RecvUserData.SetChangeUserUseDeck(data.user.deck);
            DataManager.Instance.m_RecvDeckData.SetPVPDeckInfo(data.user.deck);

            UI.GetPanel<UIPanel_DeckMode>(delegate (UIPanel_DeckMode panel) {
                if(panel != null)
                    panel.OnButtonClose();
            });
            UI.SetVisiblePanel<UIPanel_DeckMode>(false);
        }
        else
        {
            return;
        }
    }
    /// <summary>
    /// Reply to Send_Packet_GetGrow. It uses the same gain logic as Recv_Packet_ViewAD, without the
    /// ad, reward, mail and message-box steps. For example, stored elixir 300 and reply elixir 420
    /// give elixir = 120, one toast, and an elixir refresh for the top bar. Stored currencies
    /// change only when a gain is positive.
    /// </summary>
    public void Recv_Packet_GetGrow(string packet)
    {
        if (string.IsNullOrEmpty(packet) == true)
            return;

        Recv_GetGrow data = JsonHelper.Deserialize<Recv_GetGrow>(packet);
        if (data.rs.Equals(ResultCode.Success) == true)
        {
            DataManager.Instance.m_RecvSystemData.SetData(data.sys);

            int gold = 0;
            int elixir = 0;
            // As in Recv_Packet_ViewAD, a reply total of 0 leaves the gain at 0.
            if (data.user.gold > 0)
            {
                gold = data.user.gold - DataManager.Instance.m_RecvUserData.m_nGold;
            }
            if (data.user.elx > 0)
            {
                elixir = data.user.elx - DataManager.Instance.m_RecvUserData.m_nElixir;
            }

            // GOLD is the default, and the elixir check runs last, so a rise in both refreshes
            // elixir.
            int type = (int)MainTopBarType.GOLD;
            if (gold > 0)
            {
                DataManager.Instance.m_RecvUserData.SetUserProperty(data.user);

                string strDesc = string.Format(LocalizationManager.Instance.GetTextValue(20077, LanguageDefine.Type.Common, LanguageDefine.StringType.name), gold);
                UI.OpenToastNotice(strDesc, new Vector3(0.0f, 200.0f, 0.0f));

                type = (int)MainTopBarType.GOLD;
            }
            if (elixir > 0)
            {
                DataManager.Instance.m_RecvUserData.SetUserProperty(data.user);

                string strDesc = string.Format(LocalizationManager.Instance.GetTextValue(20078, LanguageDefine.Type.Common, LanguageDefine.StringType.name), elixir);
                UI.OpenToastNotice(strDesc, new Vector3(0.0f, 200.0f, 0.0f));

                type = (int)MainTopBarType.ELIXIR;
            }
            // Growth data is stored even when no currency rose.
            DataManager.Instance.m_RecvUserData.SetData_Grow(data.grow);

            UI.GetPanel<UIPanel_MainUI>(delegate (UIPanel_MainUI panel) {
                if (panel != null)
                    panel.RefreshResource(type);
            });
            UI.GetPanel<UIPanel_Message_IAA>(delegate (UIPanel_Message_IAA panel) {
                if (panel != null)
                    panel.OnButtonClose();
            });
        }
    }

    /// <summary>
    /// Reply to Send_Packet_SetDeck. When the tooltip panel is visible, the tooltip handles the
    /// saved deck. Otherwise the saved deck's id becomes the used deck through
    /// Send_Pack_SaveUseDeck, whose reply updates user and PVP deck data. The deck list itself is
    /// not updated from this reply. A non-success code only closes the indicator.
    /// </summary>
    public void Recv_Packet_SetDeck(string packet)
    {
        if (string.IsNullOrEmpty(packet) == true)
            return;

        Recv_DeckInfo data = JsonHelper.Deserialize<Recv_DeckInfo>(packet);
        if (data.rs.Equals(ResultCode.Success) == true)
        {
            DataManager.Instance.m_RecvSystemData.SetData(data.sys);

            if (UI.IsVisiblePanel<UIPanel_Tooltip>() == true)
            {
                UI.GetPanel<UIPanel_Tooltip>(delegate (UIPanel_Tooltip panel) {
                    if(panel != null)
                        panel.RecvSaveDeck();
                });
            }
            else
            {
                // Chains a second request, so the deck mode panel closes only after
                // Recv_Packet_SaveUseDeck arrives.
                Send_Pack_SaveUseDeck(data.deck.did);
            }
        }
        else
        {
            UI.CloseIndicator();
            return;
        }
    }

    /// <summary>
    /// Reply to Send_Packet_SaveDeck, which posts to the same deck/setdeck path as
    /// Send_Packet_SetDeck. Only this handler differs: it passes the deck id to the deck mode panel
    /// instead of changing the used deck. A non-success code closes the indicator.
    /// </summary>
    public void Recv_Packet_SaveDeck(string packet)
    {
        if (string.IsNullOrEmpty(packet) == true)
            return;

        Recv_DeckInfo data = JsonHelper.Deserialize<Recv_DeckInfo>(packet);
        if (data.rs.Equals(ResultCode.Success) == true)
        {
            DataManager.Instance.m_RecvSystemData.SetData(data.sys);
            UI.GetPanel<UIPanel_DeckMode>(delegate (UIPanel_DeckMode panel) {
                if(panel != null)
                    panel.Recv_SaveDeck(data.deck.did);
            });
        }
        else
        {
            UI.CloseIndicator();
            return;
        }
    }
    /// <summary>
    /// Reply to Send_Packet_AddDeckInfo. Unlike most handlers here, it does not store the system
    /// block. It adds the new deck, stores the user's currencies and has the deck mode panel redraw
    /// its deck info with true.
    /// </summary>
    public void Recv_Packet_AddDeck(string packet)
    {
        if (string.IsNullOrEmpty(packet) == true)
            return;

        Recv_DeckInfo data = JsonHelper.Deserialize<Recv_DeckInfo>(packet);
        if (data.rs.Equals(ResultCode.Success) == true)
        {
            DataManager.Instance.m_RecvDeckData.SetData(data.deck);
            DataManager.Instance.m_RecvUserData.SetUserProperty(data.user);

            UI.GetPanel<UIPanel_DeckMode>(delegate (UIPanel_DeckMode panel) {
                if(panel != null)
                    panel.RefreshDeckInfo(true);
            });
        }
        else
        {
            return;
        }
    }
    /// <summary>
    /// Replaces the hero list (hs) of the deck with this id. No panel is refreshed here.
    /// </summary>
    public void Recv_Packet_SaveDeckHeroes(string packet)
    {
        if (string.IsNullOrEmpty(packet) == true)
            return;

        Recv_DeckInfo data = JsonHelper.Deserialize<Recv_DeckInfo>(packet);
        if (data.rs.Equals(ResultCode.Success) == true)
        {
            DataManager.Instance.m_RecvSystemData.SetData(data.sys);
            DataManager.Instance.m_RecvDeckData.SetChangeDeckHero(data.deck.did, data.deck.hs);
        }
        else
        {
            return;
        }
    }
    /// <summary>
    /// Replaces the unit list (us) of the deck with this id. No panel is refreshed here.
    /// </summary>
    public void Recv_Packet_SaveDeckUnits(string packet)
    {
        if (string.IsNullOrEmpty(packet) == true)
            return;

        Recv_DeckInfo data = JsonHelper.Deserialize<Recv_DeckInfo>(packet);
        if (data.rs.Equals(ResultCode.Success) == true)
        {
            DataManager.Instance.m_RecvSystemData.SetData(data.sys);
            DataManager.Instance.m_RecvDeckData.SetChangeDeckUnit(data.deck.did, data.deck.us);
        }
        else
        {
            return;
        }
    }
    /// <summary>
    /// Reply to Send_Packet_SaveCrest. Only the system block is stored; deck data is not touched by
    /// this handler.
    /// </summary>
    public void Recv_Packet_SaveCrest(string packet)
    {
        if (string.IsNullOrEmpty(packet) == true)
            return;

        Recv_DeckInfo data = JsonHelper.Deserialize<Recv_DeckInfo>(packet);
        if (data.rs.Equals(ResultCode.Success) == true)
        {
            DataManager.Instance.m_RecvSystemData.SetData(data.sys);
        }
        else
        {
            return;
        }
    }
    /// <summary>
    /// Stores the new deck name and then shows a box formatted with the deck id and name. The deck
    /// mode panel is redrawn only when the box returns true.
    /// </summary>
    public void Recv_Packet_SaveDeckName(string packet)
    {
        if (string.IsNullOrEmpty(packet) == true)
            return;

        Recv_DeckInfo data = JsonHelper.Deserialize<Recv_DeckInfo>(packet);
        if (data.rs.Equals(ResultCode.Success) == true)
        {
            DataManager.Instance.m_RecvSystemData.SetData(data.sys);
            DataManager.Instance.m_RecvDeckData.SetChangeDeckName(data.deck.did, data.deck.name);

            // The localized text gets two arguments: {0} is the deck id and {1} is the name.
            string strDesc = string.Format(LocalizationManager.Instance.GetTextValue(20009, LanguageDefine.Type.Common, LanguageDefine.StringType.name), data.deck.did, data.deck.name);
            UI.OpenMessageBox(10008, strDesc, true, false, false, delegate (bool state) {
                if(state == true)
                {
                    UI.GetPanel<UIPanel_DeckMode>(delegate (UIPanel_DeckMode panel) {
                        if(panel != null)
                            panel.RefreshDeckInfo(false);
                    });
                }
            });
        }
        else
        {
            return;
        }
    }
    /// <summary>
    /// Reply to Send_Pack_StageEnter. It stores stamina, clears any special-stage info, stores the
    /// normal stage info and asks the PVE act panel to start the battle.
    /// </summary>
    public void Recv_Packet_StageEnter(string packet)
    {
        if(string.IsNullOrEmpty(packet) == true)
            return;

        Recv_StageInfo data = JsonHelper.Deserialize<Recv_StageInfo>(packet);
        if(data.rs.Equals(ResultCode.Success) == true)
        {
            DataManager.Instance.m_RecvSystemData.SetData(data.sys);
            DataManager.Instance.m_RecvUserData.SetStamina(data.user);
            // Each enter reply nulls the other kind's stage info, so only the stage just entered
            // is held.
            DataManager.Instance.m_RecvStageData.m_Special_Stage_Info = null;
            DataManager.Instance.m_RecvStageData.SetStageInfoData(data.stage);

            UI.GetPanel<UIPanel_PVEAct>(delegate (UIPanel_PVEAct panel) {
                if(panel != null)
                    panel.Callback_BattleStart();
            });
        }
        else
        {
            return;
        }
    }
    /// <summary>
    /// Reply to Send_Pack_StageExit. It stores experience and gold, items, rewards, next-stage data
    /// and equipment, then lets the running PVE game move on through PVEProcessDo. With no PVEGame,
    /// the data is still stored. A non-success code closes the indicator.
    /// </summary>
    public void Recv_Packet_StageExit(string packet)
    {
        if (string.IsNullOrEmpty(packet) == true)
            return;

        Recv_StageReward data = JsonHelper.Deserialize<Recv_StageReward>(packet);
        if (data.rs.Equals(ResultCode.Success) == true)
        {
            DataManager.Instance.m_RecvSystemData.SetData(data.sys);
            DataManager.Instance.m_RecvUserData.SetExpGold(data.user);
            DataManager.Instance.m_RecvItemData.SetData(data.items, false, false);
            DataManager.Instance.m_RecvStageData.SetStageRewardData(data.rewards);
            // next and ns are read from the rewards block, so data.rewards must be non-null here.
            DataManager.Instance.m_RecvStageData.SetNextStageData(data.rewards.next, data.rewards.ns);
            DataManager.Instance.m_RecvEquipData.SetData(data.equips, true);

            // Runs after every store is updated, so the game's next phase reads the new rewards
            // and next-stage data.
            if (PVEGame.Get() != null)
                PVEGame.Get().PVEProcessDo();
        }
        else
        {
            UI.CloseIndicator();
            return;
        }
    }
    /// <summary>
    /// Special-stage counterpart of Recv_Packet_StageEnter. It nulls the normal stage info, stores
    /// the special one and starts the battle through the main UI panel instead of the act panel.
    /// </summary>
    public void Recv_Packet_SpecialStageEnter(string packet)
    {
        if (string.IsNullOrEmpty(packet) == true)
            return;

        Recv_SpecialStageInfo data = JsonHelper.Deserialize<Recv_SpecialStageInfo>(packet);
        if (data.rs.Equals(ResultCode.Success) == true)
        {
            DataManager.Instance.m_RecvSystemData.SetData(data.sys);
            DataManager.Instance.m_RecvUserData.SetStamina(data.user);
            // Cleared for the same reason as in the normal enter: only the stage just entered
            // keeps its info.
            DataManager.Instance.m_RecvStageData.m_Stage_Info = null;
            DataManager.Instance.m_RecvStageData.SetSpecialStageInfoData(data.stage);

            UI.GetPanel<UIPanel_MainUI>(delegate (UIPanel_MainUI panel) {
                if(panel != null)
                    panel.Callback_BattleStart();
            });
        }
        else
        {
            return;
        }
    }
    /// <summary>
    /// Works like Recv_Packet_StageExit, but stores only experience, gold and the special rewards.
    /// Items, next-stage data and equipment are not updated from this reply. A non-success code
    /// closes the indicator.
    /// </summary>
    public void Recv_Packet_SpecialStageExit(string packet)
    {
        if (string.IsNullOrEmpty(packet) == true)
            return;

        Recv_SpecialStageReward data = JsonHelper.Deserialize<Recv_SpecialStageReward>(packet);
        if (data.rs.Equals(ResultCode.Success) == true)
        {
            DataManager.Instance.m_RecvSystemData.SetData(data.sys);
            DataManager.Instance.m_RecvUserData.SetExpGold(data.user);
            DataManager.Instance.m_RecvStageData.SetSpecialStageRewardData(data.rewards);

            if (PVEGame.Get() != null)
                PVEGame.Get().PVEProcessDo();
        }
        else
        {
            UI.CloseIndicator();
            return;
        }
    }

    /// <summary>
    /// This reply uses the result and system fields. It stores the inventory list and then requests
    /// stage openings, the same last step that ends the stepwise chain.
    /// </summary>
    public void Recv_Packet_InvenInfo(string packet)
    {
        if (string.IsNullOrEmpty(packet) == true)
            return;

        Recv_InvenInfo data = JsonHelper.Deserialize<Recv_InvenInfo>(packet);
        if (data.result.Equals(ResultCode.Success) == true)
        {
            DataManager.Instance.m_RecvSystemData.SetData(data.system);
            DataManager.Instance.m_RecvInvenData.SetData(data.invens);
        }
        else
        {
            return;
        }

        Send_Pack_StageOpenInfo();
    }

    /// <summary>
    /// Adds one inventory entry from the reply. Nothing is refreshed and no other request is sent.
    /// </summary>
    public void Recv_Packet_InvenAddItem(string packet)
    {
        if (string.IsNullOrEmpty(packet) == true)
            return;

        Recv_InvenAddItem data = JsonHelper.Deserialize<Recv_InvenAddItem>(packet);
        if (data.result.Equals(ResultCode.Success) == true)
        {
            DataManager.Instance.m_RecvSystemData.SetData(data.system);
            DataManager.Instance.m_RecvInvenData.SetInvenAddItem(data.inven);
        }
        else
        {
            return;
        }
    }

    /// <summary>
    /// Reply to Send_Packet_EquipUpgrade. data.equip[0] is the upgraded piece, and its q finds the
    /// stored entry as it was before. The lookup tries GetRecvEquipInfo_EquipID with 0, 1, 2 and 3
    /// as the first argument and stops at the first non-null result. The lookup and the new
    /// RecvEquipInfo built from its result happen before AddData, so the result panel gets the
    /// earlier state and the new one together. data.equip must hold at least one element.
    /// </summary>
    public void Recv_Packet_EquipUpgrade(string packet)
    {
        if (string.IsNullOrEmpty(packet) == true)
            return;

        Recv_EquipUpgrade data = JsonHelper.Deserialize<Recv_EquipUpgrade>(packet);
        if (data.rs.Equals(ResultCode.Success) == true)
        {
            DataManager.Instance.m_RecvSystemData.SetData(data.sys);
            DataManager.Instance.m_RecvUserData.SetUserProperty(data.user);

            RecvEquipInfo beforeInfo = null;
            if (beforeInfo == null)
                beforeInfo = DataManager.Instance.m_RecvEquipData.GetRecvEquipInfo_EquipID(0, data.equip[0].q);
            if (beforeInfo == null)
                beforeInfo = DataManager.Instance.m_RecvEquipData.GetRecvEquipInfo_EquipID(1, data.equip[0].q);
            if (beforeInfo == null)
                beforeInfo = DataManager.Instance.m_RecvEquipData.GetRecvEquipInfo_EquipID(2, data.equip[0].q);
            if (beforeInfo == null)
                beforeInfo = DataManager.Instance.m_RecvEquipData.GetRecvEquipInfo_EquipID(3, data.equip[0].q);

            // Built before AddData and SetRemoveEquipItem change the store, while the lookup still
            // points at the stored entry.
            beforeInfo = new RecvEquipInfo(beforeInfo);
                

            // Only now does the store take the upgraded piece and drop the pieces listed as
            // removed.
            DataManager.Instance.m_RecvEquipData.AddData(data.equip);
            DataManager.Instance.m_RecvEquipData.SetRemoveEquipItem(data.removed);

            // The upgraded piece from the reply, wrapped once and shared by the result and
            // level-up panels.
            RecvEquipInfo item = new RecvEquipInfo(data.equip[0]);
            
            UI.SetVisiblePanel<UIPanel_HeroEquipLevelUP_Result>(true, delegate (UIPanel_HeroEquipLevelUP_Result uiPanel) {
                if (uiPanel != null)
                    uiPanel.SetInfo(beforeInfo, item);
            });

            UI.GetPanel<UIPanel_HeroEquipLevelUP>( delegate (UIPanel_HeroEquipLevelUP panel) {
                if (panel != null)
                    panel.RefreshInfo(item);
            });
            // The hero manage list is redrawn with true after the equipment store changed.
            UI.GetPanel<UIPanel_HeroManage>(delegate (UIPanel_HeroManage panel) {
                if (panel != null)
                    panel.RefreshList(true);
            });

        }
        else
        {
            return;
        }
    }

    /// <summary>
    /// Reply to Send_Packet_EquipSell. It removes the sold pieces listed in data.removed, stores
    /// the currencies, shows a fixed message and refreshes the division panel. A non-success code
    /// does nothing.
    /// </summary>
    public void Recv_Packet_EquipSell(string packet)
    {
        if (string.IsNullOrEmpty(packet) == true)
            return;

        Recv_EquipSell data = JsonHelper.Deserialize<Recv_EquipSell>(packet);
        if (data.rs.Equals(ResultCode.Success) == true)
        {
            DataManager.Instance.m_RecvSystemData.SetData(data.sys);
            DataManager.Instance.m_RecvEquipData.SetRemoveEquipItem(data.removed);
            DataManager.Instance.m_RecvUserData.SetUserProperty(data.user);

            UI.OpenMessageBox(10000, 372, true, false);

            UI.GetPanel<UIPanel_HeroEquipDivision>(delegate (UIPanel_HeroEquipDivision panel) {
                if(panel != null)
                    panel.RefreshInfo();
            });
        }
    }

    /// <summary>
    /// This reply uses the result and system fields. It stores the enhanced equipment, removes the
    /// consumed pieces and stores currencies and items. Then, for each returned piece, it shows the
    /// enchant result panel and refreshes the enchant panel with that piece. With several pieces,
    /// the last pass hands both panels the last piece.
    /// </summary>
    public void Recv_Packet_EquipEnhance(string packet)
    {
        if (string.IsNullOrEmpty(packet) == true)
            return;

        Recv_EquipEnhance data = JsonHelper.Deserialize<Recv_EquipEnhance>(packet);
        if(data.result.Equals(ResultCode.Success) == true)
        {
            DataManager.Instance.m_RecvSystemData.SetData(data.system);
            DataManager.Instance.m_RecvEquipData.SetData(data.equip, true);
            DataManager.Instance.m_RecvEquipData.SetRemoveEquipItem(data.removed);
            DataManager.Instance.m_RecvUserData.SetUserProperty(data.user);
            DataManager.Instance.m_RecvItemData.SetData(data.items, false, false);

            for(int i=0; i<data.equip.Count; ++i)
            {
                // A new local on each pass, so each callback captures its own piece and not a
                // variable shared across passes.
                RecvEquipInfo temp = new RecvEquipInfo(data.equip[i]);
                UI.SetVisiblePanel<UIPanel_HeroEquipEnchant_Result>(true, delegate (UIPanel_HeroEquipEnchant_Result uiPanel) {
                    if(uiPanel != null)
                        uiPanel.SetData(temp);
                });

                UI.GetPanel<UIPanel_HeroEquipEnchant>(delegate (UIPanel_HeroEquipEnchant panel) {
                    if(panel != null)
                        panel.SetRefresh(temp);
                });
            }
        }
        else
        {
            return;
        }
    }
    /// <summary>
    /// This reply uses the result and system fields. It removes the disassembled pieces, records
    /// the newly gained items with SetNewData and adds the item stacks. It then shows the gains on
    /// the division result panel and refreshes the division panel.
    /// </summary>
    public void Recv_Packet_EquipDisassemble(string packet)
    {
        if (string.IsNullOrEmpty(packet) == true)
            return;

        Recv_EquipDisassemble data = JsonHelper.Deserialize<Recv_EquipDisassemble>(packet);
        if (data.result.Equals(ResultCode.Success) == true)
        {
            DataManager.Instance.m_RecvSystemData.SetData(data.system);
            DataManager.Instance.m_RecvEquipData.SetRemoveEquipItem(data.removed);
            // SetNewData and AddData both receive item data: the new items list is also what the
            // result panel shows below.
            DataManager.Instance.m_RecvItemData.SetNewData(data.newitems);
            DataManager.Instance.m_RecvItemData.AddData(data.items);

            UI.SetVisiblePanel<UIPanel_HeroEquipDivision_Result>(true, delegate (UIPanel_HeroEquipDivision_Result uiPanel) {
                if(uiPanel != null)
                    uiPanel.SetData(data.newitems);
            });

            UI.GetPanel<UIPanel_HeroEquipDivision>(delegate (UIPanel_HeroEquipDivision panel) {
                if(panel != null)
                    panel.RefreshInfo();
            });
        }
        else
        {
            return;
        }
    }

    /// <summary>
    /// Reply to Send_Packet_EquipAdds. It stores the equipment list and shows it on the gacha
    /// result panel with false as the second argument.
    /// </summary>
    public void Recv_Packet_EquipAdds(string packet)
    {
        if(string.IsNullOrEmpty(packet) == true)
            return;

        Recv_EquipAdds data = JsonHelper.Deserialize<Recv_EquipAdds>(packet);
        if(data.rs.Equals(ResultCode.Success) == true)
        {
            DataManager.Instance.m_RecvSystemData.SetData(data.sys);
            DataManager.Instance.m_RecvEquipData.SetData(data.equips, true);

            UI.SetVisiblePanel<UIPanel_Gacha_Result>(true, delegate (UIPanel_Gacha_Result panel) {
                if(panel != null)
                    panel.SetData(data.equips, false);
            });
        }
        else
        {
            return;
        }
    }

    /// <summary>
    /// Reply to Send_Packet_ItemAdds. It stores the items and shows them on the gacha result panel
    /// with false as the second argument.
    /// </summary>
    public void Recv_Packet_ItemAdds(string packet)
    {
        if(string.IsNullOrEmpty(packet) == true)
            return;

        Recv_ItemAdds data = JsonHelper.Deserialize<Recv_ItemAdds>(packet);
        if(data.rs.Equals(ResultCode.Success) == true)
        {
            DataManager.Instance.m_RecvSystemData.SetData(data.sys);
            DataManager.Instance.m_RecvItemData.SetData(data.items, false, false);

            UI.SetVisiblePanel<UIPanel_Gacha_Result>(true, delegate (UIPanel_Gacha_Result panel) {
                if(panel != null)
                    panel.SetData(data.items, false);
            });
        }
        else
        {
            return;
        }
    }

    /// <summary>
    /// Stores PVP info and server data and also folds the PVP info into user data. It then tells
    /// the battle lobby panel and the ranking info panel that the reply has arrived, through
    /// UI.GetPanel.
    /// </summary>
    public void Recv_Packet_PVP_Lobby(string packet)
    {
        if(string.IsNullOrEmpty(packet) == true)
            return;

        Recv_PVP_Lobby data = JsonHelper.Deserialize<Recv_PVP_Lobby>(packet);
        if (data.rs.Equals(ResultCode.Success) == true)
        {
            DataManager.Instance.m_RecvSystemData.SetData(data.sys);
            DataManager.Instance.m_RecvPvpInfo.SetData(data.pvpinfo);
            DataManager.Instance.m_RecvPvpServer.SetData(data.pvpsvr);

            DataManager.Instance.m_RecvUserData.RefreshPVPInfo(data.pvpinfo);

            UI.GetPanel<UIPanel_PVPBattleLobby>(delegate (UIPanel_PVPBattleLobby panel) {
                if(panel != null)
                    panel.RecvPacketEnd();
            });
            UI.GetPanel<UIPanel_PVPRanking_Info>(delegate (UIPanel_PVPRanking_Info panel) {
                if(panel != null)
                    panel.RecvPacketEnd();
            });
        }
        else
        {
            return;
        }
    }

    /// <summary>
    /// Passes the rank list straight to the ranking panel without storing it. A non-success code
    /// closes the indicator.
    /// </summary>
    public void Recv_Packet_PVP_TopRank(string packet)
    {
        if(string.IsNullOrEmpty(packet) == true)
            return;

        Recv_PVP_TopRank data = JsonHelper.Deserialize<Recv_PVP_TopRank>(packet);
        if (data.rs.Equals(ResultCode.Success) == true)
        {
            DataManager.Instance.m_RecvSystemData.SetData(data.sys);

            UI.GetPanel<UIPanel_PVPRanking>(delegate (UIPanel_PVPRanking panel) {
                if(panel != null)
                    panel.RecvPacketEnd(data.ranklist);
            });
        }
        else
        {
            UI.CloseIndicator();
            return;
        }
    }

    /// <summary>
    /// Only the system block is stored on success, and nothing else from the reply is used here. A
    /// non-success code closes the indicator.
    /// </summary>
    public void Recv_Packet_PVP_DetailRank(string packet)
    {
        if (string.IsNullOrEmpty(packet) == true)
            return;

        Recv_PVP_DetailRank data = JsonHelper.Deserialize<Recv_PVP_DetailRank>(packet);
        if (data.rs.Equals(ResultCode.Success) == true)
        {
            DataManager.Instance.m_RecvSystemData.SetData(data.sys);
        }
        else
        {
            UI.CloseIndicator();
            return;
        }
    }
    /// <summary>
    /// Reply to Send_Packet_Hero_SetEquip. It stores the equipment and hero from the reply, plays
    /// the equip sound and redraws the hero manage panel's equipment view.
    /// </summary>
    public void Recv_Packet_Hero_SetEquip(string packet)
    {
        if(string.IsNullOrEmpty(packet) == true)
            return;

        Recv_Hero_SetEquip data = JsonHelper.Deserialize<Recv_Hero_SetEquip>(packet);
        if (data.rs.Equals(ResultCode.Success) == true)
        {
            DataManager.Instance.m_RecvSystemData.SetData(data.sys);
            DataManager.Instance.m_RecvEquipData.SetData(data.equip, false);
            DataManager.Instance.m_RecvHeroData.SetData(data.hero);

            SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_Item_Equip, false);

            UI.GetPanel<UIPanel_HeroManage>(delegate (UIPanel_HeroManage panel) {
                if(panel != null)
                    panel.ViewHeroEquipInfo();
            });
        }
        else
        {
            return;
        }
    }
    /// <summary>
    /// Reply to Send_Packet_Hero_Unequip. It reads the set-equip reply type but stores only the
    /// hero, not equipment. It then plays the unequip sound and refreshes the hero manage panel and
    /// the item tooltip.
    /// </summary>
    public void Recv_Packet_Hero_Unquip(string packet)
    {
        if(string.IsNullOrEmpty(packet) == true)
            return;

        Recv_Hero_SetEquip data = JsonHelper.Deserialize<Recv_Hero_SetEquip>(packet);
        if (data.rs.Equals(ResultCode.Success) == true)
        {
            DataManager.Instance.m_RecvSystemData.SetData(data.sys);
            DataManager.Instance.m_RecvHeroData.SetData(data.hero);

            SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_Item_UnEquip, false);

            UI.GetPanel<UIPanel_HeroManage>(delegate (UIPanel_HeroManage panel) {
                if(panel != null)
                    panel.ViewHeroEquipInfo();
            });

            UI.GetPanel<UIPanel_Tooltip_Item>(delegate (UIPanel_Tooltip_Item uiPanel) {
                if(uiPanel != null)
                    uiPanel.RefreshData();
            });
        }
        else
        {
            return;
        }
    }
    /// <summary>
    /// Reply to Send_Packet_Hero_SetTalent. It stores the hero, refreshes the temper panel, runs
    /// the temper-upgrade callback, closes the change-temper panel, refreshes hero info and the
    /// skill tooltip, then shows a fixed message box.
    /// </summary>
    public void Recv_Packet_Hero_SetTalent(string packet)
    {
        if(string.IsNullOrEmpty(packet) == true)
            return;

        Recv_Hero_SetTalent data = JsonHelper.Deserialize<Recv_Hero_SetTalent>(packet);
        if (data.rs.Equals(ResultCode.Success) == true)
        {
            DataManager.Instance.m_RecvSystemData.SetData(data.sys);
            DataManager.Instance.m_RecvHeroData.SetData(data.hero);

            UI.GetPanel<UIPanel_HeroTemper>(delegate (UIPanel_HeroTemper panel) {
                if(panel != null)
                    panel.RefreshInfo();
            });
            UI.GetPanel<UIPanel_HeroTemper_Upgrade>(delegate (UIPanel_HeroTemper_Upgrade panel) {
                if(panel != null)
                    panel.Callback_Upgrade();
            });
            UI.GetPanel<UIPanel_ChangeTemper>(delegate (UIPanel_ChangeTemper panel) {
                if(panel != null)
                    panel.OnButtonClose();
            });
            UI.GetPanel<UIPanel_HeroManage>(delegate (UIPanel_HeroManage panel) {
                if(panel != null)
                    panel.RefreshHeroInfo();
            });

            UI.GetPanel<UIPanel_Tooltip_SKill>(delegate (UIPanel_Tooltip_SKill panel) {
                if(panel != null)
                    panel.RefreshData();
            });

            UI.OpenMessageBox(10000, 20079, true, false);
        }
        else
        {
            return;
        }
    }
    /// <summary>
    /// Loads SceneMainMenu through GameSceneManager; only Recv_Packet_GetAll calls it.
    /// </summary>
    void StartLoading()
    {
        GameSceneManager loader = GameSceneManager.Instance;
        loader.LoadScene("SceneMainMenu");
    }

    /// <summary>
    /// Coroutine started on this component by Recv_Packet_Hero_Upgrade. It waits one second of
    /// scaled game time and then refreshes the enchant panel with the upgraded hero. Unity stops it
    /// if this component's object is destroyed or deactivated first.
    /// </summary>
    IEnumerator RefreshDataDelay(UIPanel_HeroEnchant panel, RecvHeroInfo refreshHero)
    {
        yield return new WaitForSeconds(1.0f);
        panel.RefreshData(refreshHero);
    }
    /// <summary>
    /// Reply to Send_Packet_Hero_Upgrade. RefreshData returns the updated hero record, and every
    /// panel and the toast below use it. The enchant panel refresh is delayed one second through
    /// RefreshDataDelay, while the hero manage and gacha result panels update at once.
    /// </summary>
    public void Recv_Packet_Hero_Upgrade(string packet)
    {
        if(string.IsNullOrEmpty(packet) == true)
            return;

        Recv_Hero_Upgrade data = JsonHelper.Deserialize<Recv_Hero_Upgrade>(packet);
        if (data.rs.Equals(ResultCode.Success) == true)
        {
            DataManager.Instance.m_RecvSystemData.SetData(data.sys);
            // The returned record, not data.hero, is what gets passed on, so panels see the stored
            // and updated entry.
            RecvHeroInfo refreshHero = DataManager.Instance.m_RecvHeroData.RefreshData(data.hero);
            DataManager.Instance.m_RecvItemData.SetData(data.items, false, false);
            DataManager.Instance.m_RecvUserData.SetUserProperty(data.user);
            //덱에 들어간 데이터가 있 는지 확인해서 체각체크.
            DataManager.Instance.m_RecvDeckData.SetChangeDeckInfo(data.decks);

            SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_Upgrade_Hero, false);

            UI.GetPanel<UIPanel_HeroEnchant>(delegate (UIPanel_HeroEnchant panel) {
                if(panel != null)
                    StartCoroutine(RefreshDataDelay(panel, refreshHero));
            });
            // Like the other panel callbacks here, this one checks for null.
            UI.GetPanel<UIPanel_HeroManage>(delegate (UIPanel_HeroManage panel) {
                if(panel != null)
                    panel.SetHeroInfo(refreshHero, false);
            });
            UI.SetVisiblePanel<UIPanel_Gacha_Result>(true, delegate (UIPanel_Gacha_Result panel) {
                if(panel != null)
                    panel.SetEnchantHeroInfo(refreshHero);
            });

            // The toast text gets the hero's full name as {0} and its enchant value as {1}.
            string text = string.Format(LocalizationManager.Instance.GetTextValue(306, LanguageDefine.Type.Common, LanguageDefine.StringType.name), refreshHero.GetData_FullName(), refreshHero.GetData_Enchant());
            UI.OpenToastNotice(text);
        }
        else
        {
            return;
        }
    }
    /// <summary>
    /// Reply to Send_Packet_Hero_Exchange. The essence gained is the reply total minus the stored
    /// total, taken before SetUserProperty overwrites the stored value. For example, stored 200 and
    /// reply 260 show 60 in the closing message box. The enchant message panel is hidden and the
    /// enchant panel refreshed before the box opens.
    /// </summary>
    public void Recv_Packet_Hero_Exchange(string packet)
    {
        if (string.IsNullOrEmpty(packet) == true)
            return;

        Recv_Hero_Exchange data = JsonHelper.Deserialize<Recv_Hero_Exchange>(packet);
        if (data.rs.Equals(ResultCode.Success) == true)
        {
            DataManager.Instance.m_RecvSystemData.SetData(data.sys);

            // Must run before SetUserProperty below, or the difference would be taken against the
            // new value and come out 0.
            int essence = data.user.ess - DataManager.Instance.m_RecvUserData.m_Essence;

            DataManager.Instance.m_RecvItemData.SetData(data.items, false, false);
            DataManager.Instance.m_RecvUserData.SetUserProperty(data.user);

            UI.SetVisiblePanel<UIPanel_HeroEnchant_Message>(false);
            UI.GetPanel<UIPanel_HeroEnchant>(delegate (UIPanel_HeroEnchant panel) {
                if(panel != null)
                    panel.RefreshSetting();
            });

            UI.OpenMessageBox(10000, string.Format(LocalizationManager.Instance.GetTextValue(20080, LanguageDefine.Type.Common, LanguageDefine.StringType.name), essence), true, false, false);
        }
        else
        {
            return;
        }
    }

    /// <summary>
    /// Reply to Send_Packet_Hero_Make. It stores items, equipment and the new hero, hides the hero
    /// manage panel and shows the made hero on the gacha result panel.
    /// </summary>
    public void Recv_Packet_Hero_Make(string packet)
    {
        if (string.IsNullOrEmpty(packet) == true)
            return;

        Recv_Hero_Make data = JsonHelper.Deserialize<Recv_Hero_Make>(packet);
        if (data.rs.Equals(ResultCode.Success) == true)
        {
            DataManager.Instance.m_RecvSystemData.SetData(data.sys);
            DataManager.Instance.m_RecvItemData.SetData(data.items, false, false);
            DataManager.Instance.m_RecvEquipData.SetData(data.equips, true);
            RecvHeroInfo info = DataManager.Instance.m_RecvHeroData.SetData(data.hero);

            UI.SetVisiblePanel<UIPanel_HeroManage>(false);

            UI.SetVisiblePanel<UIPanel_Gacha_Result>(true, delegate (UIPanel_Gacha_Result panel) {
                if(panel != null)
                    panel.SetData_HeroMake(data.hero);
            });
        }
        else
        {
            return;
        }
    }

    /// <summary>
    /// Reply to Send_Packet_Hero_Add, read with the set-equip reply type. The single hero is
    /// stored, then wrapped in a one-element list, because the gacha result panel's SetData takes a
    /// list.
    /// </summary>
    public void Recv_Packet_Hero_Add(string packet)
    {
        if (string.IsNullOrEmpty(packet) == true)
            return;

        Recv_Hero_SetEquip data = JsonHelper.Deserialize<Recv_Hero_SetEquip>(packet);
        if (data.rs.Equals(ResultCode.Success) == true)
        {
            DataManager.Instance.m_RecvSystemData.SetData(data.sys);
            DataManager.Instance.m_RecvHeroData.SetData(data.hero);

            UI.SetVisiblePanel<UIPanel_Gacha_Result>(true, delegate (UIPanel_Gacha_Result panel) {
                if(panel != null)
                {
                    List<HeroInfo> heroList = new List<HeroInfo>();
                    heroList.Add(data.hero);
                    panel.SetData(heroList, false);
                }
            });
        }
        else
        {
            return;
        }
    }

    /// <summary>
    /// Reply to Send_Packet_Unit_StartUpgrade. It stores currencies and the running upgrade list,
    /// shows a toast, hides the upgrade panel and plays the start sound. It then refreshes the unit
    /// manage panel and both unit tooltips with data.unitupg.c.
    /// </summary>
    public void Recv_Packet_Unit_StartUpgrade(string packet)
    {
        if (string.IsNullOrEmpty(packet) == true)
            return;

        Recv_Unit_Upgrade data = JsonHelper.Deserialize<Recv_Unit_Upgrade>(packet);
        if (data.rs.Equals(ResultCode.Success) == true)
        {
            DataManager.Instance.m_RecvSystemData.SetData(data.sys);
            DataManager.Instance.m_RecvUserData.SetUserProperty(data.user);
            DataManager.Instance.m_RecvUnitData.SetUpgradeUnitList(data.unitupg);

            UI.OpenToastNotice(20061);

            UI.SetVisiblePanel<UIPanel_UnitUpgrade>(false);
            SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_Upgrade_Unit_Start, false);

            UI.GetPanel<UIPanel_UnitManage>(delegate (UIPanel_UnitManage panel) {
                if(panel != null)
                    panel.RefreshSetting();
            });
            UI.GetPanel<UIPanel_Tooltip>(delegate (UIPanel_Tooltip panel) {
                if(panel != null)
                    panel.RefreshUnitInfo(data.unitupg.c);
            });
            UI.GetPanel<UIPanel_Tooltip_Unit>(delegate (UIPanel_Tooltip_Unit panel) {
                if(panel != null)
                    panel.RefreshData(data.unitupg.c);
            });
        }
        else
        {
            return;
        }
    }

    /// <summary>
    /// Handles both Send_Packet_Unit_CompleteUpgrade and Send_Packet_Unit_JustUpgrade, which share
    /// the unit/completeupgrade path. The store is updated in order: the old unit code is replaced
    /// by the new one, its running upgrade entry is removed, deck entries holding the old code are
    /// switched, and then each deck in the reply has its unit list overwritten. Panels are
    /// refreshed with the new code, and the gacha result panel shows the old and new code together.
    /// </summary>
    public void Recv_Packet_Unit_CompleteUpgrade(string packet)
    {
        if (string.IsNullOrEmpty(packet) == true)
            return;

        Recv_Unit_CompleteUpgrade data = JsonHelper.Deserialize<Recv_Unit_CompleteUpgrade>(packet);
        if (data.rs.Equals(ResultCode.Success) == true)
        {
            DataManager.Instance.m_RecvSystemData.SetData(data.sys);
            DataManager.Instance.m_RecvUnitData.SetChangeUnit(data.oldunit, data.newunit);
            // Removal uses the old code, which the running upgrade list still holds after
            // SetChangeUnit.
            DataManager.Instance.m_RecvUnitData.SetRemoveUpgradeUnit(data.oldunit);
            DataManager.Instance.m_RecvDeckData.SetChangeDeckUnitCode(data.oldunit, data.newunit);

            for(int i=0; i<data.decks.Count; ++i)
            {
                // Runs after SetChangeDeckUnitCode, so the server's unit lists have the last word
                // for every deck in the reply.
                DataManager.Instance.m_RecvDeckData.SetChangeDeckUnit(data.decks[i].did, data.decks[i].us);
            }
            DataManager.Instance.m_RecvUserData.SetUserProperty(data.user);

            UI.OpenToastNotice(20062);

            UI.SetVisiblePanel<UIPanel_UnitUpgrade>(false);
            SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_Upgrade_Unit_End, false);

            UI.GetPanel<UIPanel_UnitManage>(delegate (UIPanel_UnitManage panel) {
                if(panel != null)
                    panel.RefreshSetting();
            });
            UI.GetPanel<UIPanel_Tooltip>(delegate (UIPanel_Tooltip panel) {
                if(panel != null)
                    panel.RefreshUnitInfo(data.newunit);
            });
            UI.GetPanel<UIPanel_Tooltip_Unit>(delegate (UIPanel_Tooltip_Unit panel) {
                if(panel != null)
                    panel.RefreshData(data.newunit);
            });

            UI.SetVisiblePanel<UIPanel_Gacha_Result>(true, delegate (UIPanel_Gacha_Result panel) {
                if(panel != null)
                    panel.SetUpgradeUnitInfo(data.oldunit, data.newunit);
            });
        }
        else
        {
            return;
        }
    }

    /// <summary>
    /// Reply to Send_Packet_Unit_Add. It stores the unit code and wraps it in a one-element list
    /// for the gacha result panel.
    /// </summary>
    public void Recv_Packet_Unit_Add(string packet)
    {
        if (string.IsNullOrEmpty(packet) == true)
            return;

        Recv_Unit_Add data = JsonHelper.Deserialize<Recv_Unit_Add>(packet);
        if (data.rs.Equals(ResultCode.Success) == true)
        {
            DataManager.Instance.m_RecvSystemData.SetData(data.sys);
            DataManager.Instance.m_RecvUnitData.SetData(data.unit, true);

            UI.SetVisiblePanel<UIPanel_Gacha_Result>(true, delegate (UIPanel_Gacha_Result panel) {
                if(panel != null)
                {
                    List<int> strings = new List<int>();
                    strings.Add(data.unit);
                    panel.SetData(strings, false);
                }
            });
        }
        else
        {
            return;
        }
    }

    /// <summary>
    /// Reply to Send_Packet_Mission_Info. The typed reply supplies mission alerts, the season index
    /// and end time, and six mission lists. The daya, seaa and acha parts are read again from the
    /// raw text with JSONObject, as objects whose keys are turned into ints. The mission panel and
    /// the main UI's mission marker are refreshed at the end.
    /// </summary>
    public void Recv_Packet_Mission_Info(string packet)
    {
        if(string.IsNullOrEmpty(packet) == true)
            return;

        Recv_Mission_Get data = JsonHelper.Deserialize<Recv_Mission_Get>(packet);
        if(data.rs.Equals(ResultCode.Success) == true)
        {
            DataManager.Instance.m_RecvSystemData.SetData(data.sys);
            DataManager.Instance.m_RecvUserData.SetAlertMission(data.alertmission);
            DataManager.Instance.m_RecvUserData.SetCurrentSeasonIndex(data.curss);
            DataManager.Instance.m_RecvUserData.SetSeasonEndTime(data.endst);
            DataManager.Instance.m_RecvMissionData.SetData_DAYC(data.dayc);
            DataManager.Instance.m_RecvMissionData.SetData_DAYO(data.dayo);
            DataManager.Instance.m_RecvMissionData.SetData_SEAC(data.seac);
            DataManager.Instance.m_RecvMissionData.SetData_SEAO(data.seao);
            DataManager.Instance.m_RecvMissionData.SetData_ACHC(data.achc);
            DataManager.Instance.m_RecvMissionData.SetData_ACHO(data.acho);

            // The same packet text is parsed a second time. If that returns null, the method stops
            // after the typed setters ran, and no list or panel below is updated.
            JSONObject jsonObject = JSONObject.Parse(packet);
            if(jsonObject == null)
                return;

            // When one of these three is null, the matching list below is still passed on, empty.
            JSONObject jsonObject_DAYA = jsonObject.GetObject("daya");
            JSONObject jsonObject_SEAA = jsonObject.GetObject("seaa");
            JSONObject jsonObject_ACHA = jsonObject.GetObject("acha");

            List<RecvMissionInfo> recvMissionInfoList_DAYA = new List<RecvMissionInfo>();
            if(jsonObject_DAYA != null)
            {
                List<string> keyList = jsonObject_DAYA.GetAllKeyList();
                for(int i=0; i<keyList.Count; ++i)
                {
                    // Each key is parsed as an int and its value cast to int. For example, "daya":
                    // {"1201": 3} gives RecvMissionInfo(Day, 1201, 3). int.Parse throws
                    // FormatException on a key that is not a whole number.
                    RecvMissionInfo info = new RecvMissionInfo(CommonDefine.MissionType.Day, int.Parse(keyList[i]), (int)jsonObject_DAYA.GetNumber(keyList[i]));
                    recvMissionInfoList_DAYA.Add(info);
                }
            }
            DataManager.Instance.m_RecvMissionData.SetData_DAYA(recvMissionInfoList_DAYA);

            List<RecvMissionInfo> recvMissionInfoList_SEAA = new List<RecvMissionInfo>();
            if (jsonObject_SEAA != null)
            {
                List<string> keyList = jsonObject_SEAA.GetAllKeyList();
                for (int i = 0; i < keyList.Count; ++i)
                {
                    // Same pattern as the daily part, tagged Season.
                    RecvMissionInfo info = new RecvMissionInfo(CommonDefine.MissionType.Season, int.Parse(keyList[i]), (int)jsonObject_SEAA.GetNumber(keyList[i]));
                    recvMissionInfoList_SEAA.Add(info);
                }
            }
            DataManager.Instance.m_RecvMissionData.SetData_SEAA(recvMissionInfoList_SEAA);

            List<RecvMissionInfo> recvMissionInfoList_ACHA = new List<RecvMissionInfo>();
            if (jsonObject_ACHA != null)
            {
                List<string> keyList = jsonObject_ACHA.GetAllKeyList();
                for (int i = 0; i < keyList.Count; ++i)
                {
                    // Same pattern again, tagged Achievement.
                    RecvMissionInfo info = new RecvMissionInfo(CommonDefine.MissionType.Achievement, int.Parse(keyList[i]), (int)jsonObject_ACHA.GetNumber(keyList[i]));
                    recvMissionInfoList_ACHA.Add(info);
                }
            }
            DataManager.Instance.m_RecvMissionData.SetData_ACHA(recvMissionInfoList_ACHA);

            UI.GetPanel<UIPanel_Mission>(delegate (UIPanel_Mission panel) {
                if(panel != null)
                    panel.Recv_Mission_Info();
            });
            UI.GetPanel<UIPanel_MainUI>(delegate (UIPanel_MainUI panel) {
                if(panel != null)
                    panel.CheckNotice_Mission();
            });
        }
        else
        {

        }
    }

    /// <summary>
    /// Reply to Send_Packet_Mission_Reward. It plays the success sound and stores currencies,
    /// items, units and the six mission lists. It then rebuilds the three keyed lists with
    /// Refresh_DAYA, Refresh_SEAA and Refresh_ACHA instead of reading them from the reply. A
    /// googleachieve value other than the empty string goes to GooglePlayManager as an achievement
    /// unlock when that manager exists. The mission panel is shown with the completion and the top
    /// bar refreshed.
    /// </summary>
    public void Recv_Packet_Mission_Reward(string packet)
    {
        if(string.IsNullOrEmpty(packet) == true)
            return;

        Recv_Mission_Get data = JsonHelper.Deserialize<Recv_Mission_Get>(packet);
        if(data.rs.Equals(ResultCode.Success) == true)
        {
            SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_Mission_Success, 0.7f, false);

            DataManager.Instance.m_RecvSystemData.SetData(data.sys);
            DataManager.Instance.m_RecvUserData.SetUserProperty(data.user);
            DataManager.Instance.m_RecvItemData.SetData(data.items, false, false);
            DataManager.Instance.m_RecvUnitData.SetData(data.units, true);
            DataManager.Instance.m_RecvMissionData.SetData_DAYC(data.dayc);
            DataManager.Instance.m_RecvMissionData.SetData_DAYO(data.dayo);
            DataManager.Instance.m_RecvMissionData.SetData_SEAC(data.seac);
            DataManager.Instance.m_RecvMissionData.SetData_SEAO(data.seao);
            DataManager.Instance.m_RecvMissionData.SetData_ACHC(data.achc);
            DataManager.Instance.m_RecvMissionData.SetData_ACHO(data.acho);
            // Rebuilt after the six lists above are stored.
            DataManager.Instance.m_RecvMissionData.Refresh_DAYA();
            DataManager.Instance.m_RecvMissionData.Refresh_SEAA();
            DataManager.Instance.m_RecvMissionData.Refresh_ACHA();

            //구글 미션 성공에 대한것.
            if (data.googleachieve != string.Empty && GooglePlayManager.Get() != null)
                GooglePlayManager.Get().UnlockAchievement(data.googleachieve);
                

            // SetVisiblePanel is used here, so the mission panel is shown, not only refreshed.
            UI.SetVisiblePanel<UIPanel_Mission>(true, delegate (UIPanel_Mission panel) {
                if(panel != null)
                    panel.ReceiveMissionComplete();
            });

            UI.GetPanel<UIPanel_MainUI>(delegate (UIPanel_MainUI panel) {
                if(panel != null)
                    panel.RefreshTopBarInfo();
            });
        }
        else
        {

        }
    }
    
    /// <summary>
    /// Reply to Send_Packet_Mission_AddEvent. A success code then shows one of two fixed messages,
    /// depending on data.result. The messages are hard-coded strings, not localized ids.
    /// </summary>
    public void Recv_Packet_Mission_AddEvent(string packet)
    {
        if(string.IsNullOrEmpty(packet) == true)
            return;

        Recv_Mission_AddEvent data = JsonHelper.Deserialize<Recv_Mission_AddEvent>(packet);
        if(data.rs.Equals(ResultCode.Success) == true)
        {
            DataManager.Instance.m_RecvSystemData.SetData(data.sys);

            if(data.result == true)
            {
                UI.OpenMessageBox("알림", "도전과제 추가 성공", true, false, false, null);
            }
            else
            {
                UI.OpenMessageBox("알림", "도전과제 추가 실패", true, false, false, null);
            }
        }
    }

    /// <summary>
    /// Stores the supply slots. The supply panel rebuilds its gacha list only while it is visible,
    /// while the main UI's supply marker is refreshed in every success case.
    /// </summary>
    public void Recv_Packet_Supply_Info(string packet)
    {
        if(string.IsNullOrEmpty(packet) == true)
            return;

        Recv_Supply_Get data = JsonHelper.Deserialize<Recv_Supply_Get>(packet);
        if(data.rs.Equals(ResultCode.Success) == true)
        {
            DataManager.Instance.m_RecvSystemData.SetData(data.sys);
            DataManager.Instance.m_RecvSupplyData.SetData(data.slots);

            if(UI.IsVisiblePanel<UIPanel_Supply>() == true)
            {
                UI.GetPanel<UIPanel_Supply>(delegate (UIPanel_Supply panel) {
                    if(panel != null)
                        panel.SetList_Gacha();
                });
            }

            UI.GetPanel<UIPanel_MainUI>(delegate (UIPanel_MainUI panel) {
                if(panel != null)
                    panel.CheckNotice_Supply();
            });
        }
        else
        {
            return;
        }
    }

    /// <summary>
    /// Reply to Send_Packet_Supply_Request. It replaces the one changed slot with SetRefreshData,
    /// stores currencies and items, shows a toast and rebuilds the supply slot list.
    /// </summary>
    public void Recv_Packet_Supply_Request(string packet)
    {
        if(string.IsNullOrEmpty(packet) == true)
            return;

        Recv_Supply_Request data = JsonHelper.Deserialize<Recv_Supply_Request>(packet);
        if (data.rs.Equals(ResultCode.Success) == true)
        {
            DataManager.Instance.m_RecvSystemData.SetData(data.sys);
            DataManager.Instance.m_RecvUserData.SetUserProperty(data.user);
            DataManager.Instance.m_RecvSupplyData.SetRefreshData(data.slot);
            DataManager.Instance.m_RecvItemData.SetData(data.items, false, false);

            UI.OpenToastNotice(847);

            UI.GetPanel<UIPanel_Supply>(delegate (UIPanel_Supply panel) {
                if(panel != null)
                    panel.SetList_SupplySlot();
            });
        }
        else
        {
            return;
        }
    }

    /// <summary>
    /// Reply to Send_Packet_Supply_Complete. It replaces the finished slot, stores equipment and
    /// the hero, and shows the hero, equipment and item gains on the gacha result panel.
    /// </summary>
    public void Recv_Packet_Supply_Complete(string packet)
    {
        if(string.IsNullOrEmpty(packet) == true)
            return;

        Recv_Supply_Complete data = JsonHelper.Deserialize<Recv_Supply_Complete>(packet);
        if (data.rs.Equals(ResultCode.Success) == true)
        {
            DataManager.Instance.m_RecvSystemData.SetData(data.sys);
            DataManager.Instance.m_RecvSupplyData.SetRefreshData(data.slot);
            DataManager.Instance.m_RecvEquipData.SetData(data.equips, true);
            DataManager.Instance.m_RecvHeroData.SetData(data.hero);
            // The reply carries whole stacks (the fee tickets left too); the result shows the gains.
            List<ItemInfo> itemList = DataManager.Instance.m_RecvItemData.CheckData(data.items, false);
            // CheckData ran above, while the store still held the old stacks; the stacks are
            // replaced only now.
            DataManager.Instance.m_RecvItemData.SetData(data.items, false, false);

            UI.GetPanel<UIPanel_Supply>(delegate (UIPanel_Supply panel) {
                if(panel != null)
                    panel.SetList_SupplySlot();
            });

            UI.SetVisiblePanel<UIPanel_Gacha_Result>(true, delegate (UIPanel_Gacha_Result panel) {
                if(panel != null)
                    panel.SetData_SupplyComplete(data.hero, data.equips, itemList);
            });
        }
        else
        {
            return;
        }
    }

    /// <summary>
    /// Reply to Send_Packet_Supply_Extend. It replaces the extended slot, stores currencies and
    /// rebuilds the slot list.
    /// </summary>
    public void Recv_Packet_Supply_Extend(string packet)
    {
        if(string.IsNullOrEmpty(packet) == true)
            return;

        Recv_Supply_Extend data = JsonHelper.Deserialize<Recv_Supply_Extend>(packet);
        if(data.rs.Equals(ResultCode.Success) == true)
        {
            DataManager.Instance.m_RecvSystemData.SetData(data.sys);
            DataManager.Instance.m_RecvSupplyData.SetRefreshData(data.slot);
            DataManager.Instance.m_RecvUserData.SetUserProperty(data.user);

            UI.GetPanel<UIPanel_Supply>(delegate (UIPanel_Supply panel) {
                if(panel != null)
                    panel.SetList_SupplySlot();
            });
        }
        else
        {
            return;
        }
    }

    /// <summary>
    /// Reply to Send_Packet_Gacha. It stores currencies and items, refreshes the supply panel's
    /// resource display and shows data.rewards on the gacha result panel with true.
    /// </summary>
    public void Recv_Packet_Gacha_Result(string packet)
    {
        if (string.IsNullOrEmpty(packet) == true)
            return;

        Recv_Gacha_Result data = JsonHelper.Deserialize<Recv_Gacha_Result>(packet);
        if(data.rs.Equals(ResultCode.Success) == true)
        {
            DataManager.Instance.m_RecvSystemData.SetData(data.sys);
            DataManager.Instance.m_RecvUserData.SetUserProperty(data.user);
            DataManager.Instance.m_RecvItemData.SetData(data.items, false, false);

            UI.GetPanel<UIPanel_Supply>(delegate (UIPanel_Supply panel) {
                if(panel != null)
                    panel.RefreshResource();
            });

            UI.SetVisiblePanel<UIPanel_Gacha_Result>(true, delegate (UIPanel_Gacha_Result panel) {
                if(panel != null)
                    panel.SetData(data.rewards, true);
            });
        }
    }

    /// <summary>
    /// Stores the mailbox without the system block and refreshes the mail panel and the main UI's
    /// mail marker.
    /// </summary>
    public void Recv_Packet_Mail_Get(string packet)
    {
        if(string.IsNullOrEmpty(packet) == true)
            return;

        Recv_Mail_Get data = JsonHelper.Deserialize<Recv_Mail_Get>(packet);
        if(data.rs.Equals(ResultCode.Success) == true)
        {
            DataManager.Instance.m_RecvMailData.SetData(data.mailbox);

            UI.GetPanel<UIPanel_Mail>(delegate (UIPanel_Mail panel) {
                if(panel != null)
                    panel.Recv_Mail_Info();
            });
            UI.GetPanel<UIPanel_MainUI>(delegate (UIPanel_MainUI panel) {
                if(panel != null)
                    panel.CheckNotice_Mail();
            });
        }
        else
        {
            return;
        }
    }

    /// <summary>
    /// Reply to Send_Packet_Mail_RecvAll. Each of the five currency gains is the reply total minus
    /// the stored total, taken only when the reply total is positive. All gains, and the item gains
    /// from CheckData, are computed before SetUserProperty and SetData replace the stored values.
    /// For example, stored diamonds 50 and reply diamonds 80 give diamond = 30, while a reply of 0
    /// leaves it at 0.
    /// </summary>
    public void Recv_Packet_Mail_RecvAll(string packet)
    {
        if(string.IsNullOrEmpty(packet) == true)
            return;

        Recv_Mail_Recv data = JsonHelper.Deserialize<Recv_Mail_Recv>(packet);
        if(data.rs.Equals(ResultCode.Success) == true)
        {
            SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_Mail_Get, 0.7f, false);

            int gold = 0;
            int elixir = 0;
            int diamond = 0;
            int essence = 0;
            int honor = 0;

            if(data.user.gold > 0)
            {
                gold = data.user.gold - DataManager.Instance.m_RecvUserData.m_nGold;
            }
            if(data.user.elx > 0)
            {
                elixir = data.user.elx - DataManager.Instance.m_RecvUserData.m_nElixir;
            }
            if(data.user.dia > 0)
            {
                diamond = data.user.dia - DataManager.Instance.m_RecvUserData.m_nCash;
            }
            if(data.user.ess > 0)
            {
                essence = data.user.ess - DataManager.Instance.m_RecvUserData.m_Essence;
            }
            if(data.user.hnr > 0)
            {
                honor = data.user.hnr - DataManager.Instance.m_RecvUserData.m_nHonor;
            }

            // CheckData runs before SetData, the same order as in Recv_Packet_Supply_Complete.
            List<ItemInfo> itemList = DataManager.Instance.m_RecvItemData.CheckData(data.items, false);


            // From here on the stored values change, so no gain can be taken after this point.
            DataManager.Instance.m_RecvUserData.SetUserProperty(data.user);
            DataManager.Instance.m_RecvEquipData.SetData(data.equips, true);
            DataManager.Instance.m_RecvItemData.SetData(data.items, false, false);
            DataManager.Instance.m_RecvHeroData.SetData(data.hero);

            UI.GetPanel<UIPanel_MainUI>(delegate (UIPanel_MainUI panel) {
                if(panel != null)
                    panel.RefreshTopBarInfo();
            });
            UI.GetPanel<UIPanel_Mail>(delegate (UIPanel_Mail panel) {
                if(panel != null)
                    panel.ResetSetting();
            });

            // The result panel gets the gains worked out before the stores changed, plus the
            // equipment and hero as they came in the reply.
            UI.SetVisiblePanel<UIPanel_Gacha_Result>(true, delegate (UIPanel_Gacha_Result panel) {
                if(panel != null)
                    panel.SetData_Mail_Recv(gold, elixir, diamond, essence, honor, data.equips, itemList, data.hero);
            });
        }
    }
    /// <summary>
    /// Single-mail counterpart of Recv_Packet_Mail_RecvAll, with the same order of gain calculation
    /// and storage. Here each difference is taken directly, without checking that the reply total
    /// is positive.
    /// </summary>
    public void Recv_Packet_Mail_Recv(string packet)
    {
        if(string.IsNullOrEmpty(packet) == true)
            return;

        Recv_Mail_Recv data = JsonHelper.Deserialize<Recv_Mail_Recv>(packet);
        if(data.rs.Equals(ResultCode.Success) == true)
        {
            SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_Mail_Get, 0.7f, false);

            // All five differences and the item check are taken before any store below changes.
            int gold = data.user.gold - DataManager.Instance.m_RecvUserData.m_nGold;
            int elixir = data.user.elx - DataManager.Instance.m_RecvUserData.m_nElixir;
            int diamond = data.user.dia - DataManager.Instance.m_RecvUserData.m_nCash;
            int essence = data.user.ess - DataManager.Instance.m_RecvUserData.m_Essence;
            int honor = data.user.hnr - DataManager.Instance.m_RecvUserData.m_nHonor;
            List<ItemInfo> itemList = DataManager.Instance.m_RecvItemData.CheckData(data.items, false);

            DataManager.Instance.m_RecvUserData.SetUserProperty(data.user);
            DataManager.Instance.m_RecvEquipData.SetData(data.equips, true);
            DataManager.Instance.m_RecvItemData.SetData(data.items, false, false);
            DataManager.Instance.m_RecvHeroData.SetData(data.hero);

            UI.GetPanel<UIPanel_MainUI>(delegate (UIPanel_MainUI panel) {
                if(panel != null)
                    panel.RefreshTopBarInfo();
            });
            UI.GetPanel<UIPanel_Mail>(delegate (UIPanel_Mail panel) {
                if (panel != null)
                    panel.ResetSetting();
            });
            UI.SetVisiblePanel<UIPanel_Gacha_Result>(true, delegate (UIPanel_Gacha_Result panel) {
                if(panel != null)
                    panel.SetData_Mail_Recv(gold, elixir, diamond, essence, honor, data.equips, itemList, data.hero);
            });
        }
    }

    /// <summary>
    /// Reply to the debug request Send_Packet_AddExp. It stores experience with SetExp, shows a
    /// fixed confirmation text and refreshes the top bar. A non-success code shows a fixed failure
    /// text instead.
    /// </summary>
    public void Recv_Packet_AddExp(string packet)
    {
        if(string.IsNullOrEmpty(packet) == true)
            return;

        Recv_AddExp data = JsonHelper.Deserialize<Recv_AddExp>(packet);
        if(data.rs.Equals(ResultCode.Success) == true)
        {
            DataManager.Instance.m_RecvSystemData.SetData(data.sys);
            DataManager.Instance.m_RecvUserData.SetExp(data.user);

            UI.OpenMessageBox("알림", "경험치를 추가 하였습니다.", true, false, false, null);

            UI.GetPanel<UIPanel_MainUI>(delegate (UIPanel_MainUI panel) {
                if(panel != null)
                    panel.RefreshTopBarInfo();
            });
        }
        else
        {
            UI.OpenMessageBox("알림", "실패 하였습니다.", true, false, false, null);
            return;
        }
    }

    /// <summary>
    /// Debug reply. The user block is applied with SetUserProperty, the same setter the other
    /// currency handlers use, and the top bar is refreshed.
    /// </summary>
    public void Recv_Packet_AddElixir(string packet)
    {
        if(string.IsNullOrEmpty(packet) == true)
            return;

        Recv_AddElixir data = JsonHelper.Deserialize<Recv_AddElixir>(packet);
        if(data.rs.Equals(ResultCode.Success) == true)
        {
            DataManager.Instance.m_RecvSystemData.SetData(data.sys);
            DataManager.Instance.m_RecvUserData.SetUserProperty(data.user);

            UI.OpenMessageBox("알림", "엘릭서를 추가 하였습니다.", true, false, false, null);

            UI.GetPanel<UIPanel_MainUI>(delegate (UIPanel_MainUI panel) {
                if(panel != null)
                    panel.RefreshTopBarInfo();
            });
        }
        else
        {
            UI.OpenMessageBox("알림", "실패 하였습니다.", true, false, false, null);
            return;
        }
    }

    /// <summary>
    /// Debug reply for gold, with the same store, message and refresh steps as the elixir handler.
    /// </summary>
    public void Recv_Packet_AddGold(string packet)
    {
        if(string.IsNullOrEmpty(packet) == true)
            return;

        Recv_AddGold data = JsonHelper.Deserialize<Recv_AddGold>(packet);
        if(data.rs.Equals(ResultCode.Success) == true)
        {
            DataManager.Instance.m_RecvSystemData.SetData(data.sys);
            DataManager.Instance.m_RecvUserData.SetUserProperty(data.user);

            UI.OpenMessageBox("알림", "골드를 추가 하였습니다.", true, false, false, null);

            UI.GetPanel<UIPanel_MainUI>(delegate (UIPanel_MainUI panel) {
                if(panel != null)
                    panel.RefreshTopBarInfo();
            });
        }
        else
        {
            UI.OpenMessageBox("알림", "실패 하였습니다.", true, false, false, null);
            return;
        }
    }

    /// <summary>
    /// Debug reply for diamonds, with the same steps as the gold handler.
    /// </summary>
    public void Recv_Packet_AddDia(string packet)
    {
        if(string.IsNullOrEmpty(packet) == true)
            return;

        Recv_AddDia data = JsonHelper.Deserialize<Recv_AddDia>(packet);
        if(data.rs.Equals(ResultCode.Success) == true)
        {
            DataManager.Instance.m_RecvSystemData.SetData(data.sys);
            DataManager.Instance.m_RecvUserData.SetUserProperty(data.user);

            UI.OpenMessageBox("알림", "다이아를 추가 하였습니다.", true, false, false, null);

            UI.GetPanel<UIPanel_MainUI>(delegate (UIPanel_MainUI panel) {
                if(panel != null)
                    panel.RefreshTopBarInfo();
            });
        }
        else
        {
            UI.OpenMessageBox("알림", "실패 하였습니다.", true, false, false, null);
            return;
        }
    }

    /// <summary>
    /// Stamina is stored with SetStamina, the setter the stage enter replies use, instead of
    /// SetUserProperty.
    /// </summary>
    public void Recv_Packet_AddStamina(string packet)
    {
        if(string.IsNullOrEmpty(packet) == true)
            return;

        Recv_AddStamina data = JsonHelper.Deserialize<Recv_AddStamina>(packet);
        if(data.rs.Equals(ResultCode.Success) == true)
        {
            DataManager.Instance.m_RecvSystemData.SetData(data.sys);
            DataManager.Instance.m_RecvUserData.SetStamina(data.user);

            UI.OpenMessageBox("알림", "스테미너를 추가 하였습니다.", true, false, false, null);

            UI.GetPanel<UIPanel_MainUI>(delegate (UIPanel_MainUI panel) {
                if(panel != null)
                    panel.RefreshTopBarInfo();
            });
        }
        else
        {
            UI.OpenMessageBox("알림", "실패 하였습니다.", true, false, false, null);
            return;
        }
    }

    /// <summary>
    /// Debug reply for honor points, applied through SetUserProperty.
    /// </summary>
    public void Recv_Packet_AddHonor(string packet)
    {
        if(string.IsNullOrEmpty(packet) == true)
            return;

        Recv_AddHonor data = JsonHelper.Deserialize<Recv_AddHonor>(packet);
        if(data.rs.Equals(ResultCode.Success) == true)
        {
            DataManager.Instance.m_RecvSystemData.SetData(data.sys);
            DataManager.Instance.m_RecvUserData.SetUserProperty(data.user);

            UI.OpenMessageBox("알림", "명예포인트를 추가 하였습니다.", true, false, false, null);

            UI.GetPanel<UIPanel_MainUI>(delegate (UIPanel_MainUI panel) {
                if(panel != null)
                    panel.RefreshTopBarInfo();
            });
        }
        else
        {
            UI.OpenMessageBox("알림", "실패 하였습니다.", true, false, false, null);
            return;
        }
    }
    /// <summary>
    /// Reads the reply with the Recv_AddHonor type, the same shape the honor handler uses, and
    /// applies its user block.
    /// </summary>
    public void Recv_Packet_AddToken(string packet)
    {
        if (string.IsNullOrEmpty(packet) == true)
            return;

        Recv_AddHonor data = JsonHelper.Deserialize<Recv_AddHonor>(packet);
        if (data.rs.Equals(ResultCode.Success) == true)
        {
            DataManager.Instance.m_RecvSystemData.SetData(data.sys);
            DataManager.Instance.m_RecvUserData.SetUserProperty(data.user);
            UI.OpenMessageBox("알림", "만능토큰을 추가 하였습니다.", true, false, false, null);

            UI.GetPanel<UIPanel_MainUI>(delegate (UIPanel_MainUI panel) {
                if(panel != null)
                    panel.RefreshTopBarInfo();
            });
        }
        else
        {
            UI.OpenMessageBox("알림", "실패 하였습니다.", true, false, false, null);
            return;
        }
    }
    #endregion

    #region Send
    public void Send_Packet_NewLogin(int ptype, string pid, int utc, string lang, string os, string devinfo)
    {
        // Starts the new-login chain. Every Send_ method uses this pattern: Create builds the
        // request, JsonHelper.ToJson serializes it, and two enum names are joined into a path
        // (here "game/newlogin", since an enum's ToString gives its member name). SendPacket then
        // gets the path, the JSON, the success handler, the failure handler and a flag. The flag
        // is true only here, in Send_Packet_Login and in Send_Packet_Notice.
        NewLogin_Request request = NewLogin_Request.Create(ptype, pid, utc, lang, os, devinfo);
        string strJSON = JsonHelper.ToJson(request);

        string strCatagory = string.Format("{0}/{1}", ZALRANEXPacketCatagory.game.ToString(), ZALRANEXPacketAPI.newlogin.ToString());
        WebServerCommon.Get().SendPacket(strCatagory, strJSON, new RecvCallbackFun(Recv_Packet_NewLogin), new RecvCallbackFun(Recv_Packet_Fail), true);
    }

    //  로그인 이후에 정상 처리 필요한 정보 요청.
    public void Send_Packet_NewEnter()
    {
        // Sends only what SID_Request.Create fills in. Its reply in Recv_Packet_NewEnter decides
        // between GetAll and a tutorial start.
        SID_Request request = SID_Request.Create();
        string strJSON = JsonHelper.ToJson(request);
        string strCatagory = string.Format("{0}/{1}", ZALRANEXPacketCatagory.game.ToString(), ZALRANEXPacketAPI.newenter.ToString());
        WebServerCommon.Get().SendPacket(strCatagory, strJSON, new RecvCallbackFun(Recv_Packet_NewEnter), new RecvCallbackFun(Recv_Packet_Fail), false);
    }
    public void Send_Packet_TutorialStep(int step)
    {
        // This request and Send_Packet_TutorialLastStep both post to game/tutorial and share
        // Recv_Packet_TutorialStep. The last-step request also carries the nickname and a hero
        // code.
        TutorialStep_Request request = TutorialStep_Request.Create(step);
        string strJSON = JsonHelper.ToJson(request);
        string strCatagory = string.Format("{0}/{1}", ZALRANEXPacketCatagory.game.ToString(), ZALRANEXPacketAPI.tutorial.ToString());
        WebServerCommon.Get().SendPacket(strCatagory, strJSON, new RecvCallbackFun(Recv_Packet_TutorialStep), new RecvCallbackFun(Recv_Packet_Fail), false);
    }
    public void Send_Packet_TutorialLastStep(int step, string nickName, long heroCode)
    {
        // Same path and reply handler as Send_Packet_TutorialStep. Only the request body differs,
        // built from the step, nickname and hero code.
        TutorialLastStep_Request request = TutorialLastStep_Request.Create(step, nickName, heroCode);
        string strJSON = JsonHelper.ToJson(request);
        string strCatagory = string.Format("{0}/{1}", ZALRANEXPacketCatagory.game.ToString(), ZALRANEXPacketAPI.tutorial.ToString());
        WebServerCommon.Get().SendPacket(strCatagory, strJSON, new RecvCallbackFun(Recv_Packet_TutorialStep), new RecvCallbackFun(Recv_Packet_Fail), false);
    }
    public void Send_Packet_TrySocial(int ptype, string pid)
    {
        // Posts ptype and pid to game/trysocial. The reply's status chooses the panel in
        // Recv_Packet_TrySocial.
        TrySocial_Request request = TrySocial_Request.Create(ptype, pid);
        string strJSON = JsonHelper.ToJson(request);
        string strCatagory = string.Format("{0}/{1}", ZALRANEXPacketCatagory.game.ToString(), ZALRANEXPacketAPI.trysocial.ToString());
        WebServerCommon.Get().SendPacket(strCatagory, strJSON, new RecvCallbackFun(Recv_Packet_TrySocial), new RecvCallbackFun(Recv_Packet_Fail), false);
    }
    public void Send_Packet_ConnectSocial(int ptype, string pid, int status)
    {
        // Posts ptype, pid and status to game/connectsocial. A success makes the settings panel
        // log out the current account.
        ConnectSocial_Request request = ConnectSocial_Request.Create(ptype, pid, status);
        string strJSON = JsonHelper.ToJson(request);
        string strCatagory = string.Format("{0}/{1}", ZALRANEXPacketCatagory.game.ToString(), ZALRANEXPacketAPI.connectsocial.ToString());
        WebServerCommon.Get().SendPacket(strCatagory, strJSON, new RecvCallbackFun(Recv_Packet_ConnectSocial), new RecvCallbackFun(Recv_Packet_Fail), false);
    }
    public void Send_Packet_SetConfig()
    {
        // SetConfig.Create takes no arguments, so whatever it sends comes from state it reads
        // itself.
        SetConfig request = SetConfig.Create();
        string strJSON = JsonHelper.ToJson(request);
        string strCatagory = string.Format("{0}/{1}", ZALRANEXPacketCatagory.game.ToString(), ZALRANEXPacketAPI.setconfig.ToString());
        WebServerCommon.Get().SendPacket(strCatagory, strJSON, new RecvCallbackFun(Recv_Packet_SetConfig), new RecvCallbackFun(Recv_Packet_Fail), false);
    }
    //  메타 정보 요청.
    public void Send_Packet_MetaInfo(string type, string ver)
    {
        // Unlike the other requests, this path starts with the game URL of the server selected in
        // DataManager: m_Server_List.servers indexed by m_Select_Server, giving
        // "{url}/game/metainfo". That index must be within the server list, or the lookup throws.
        MetaInfo data = MetaInfo.Create(type, ver);
        string strJSON = JsonHelper.ToJson(data);

        string gameUrl = DataManager.Instance.m_Server_List.servers[DataManager.Instance.m_Select_Server].game;
        string strCatagory = string.Format("{0}/{1}/{2}", gameUrl, ZALRANEXPacketCatagory.game.ToString(), ZALRANEXPacketAPI.metainfo.ToString());
        WebServerCommon.Get().SendPacket(strCatagory, strJSON, new RecvCallbackFun(Recv_Packet_MetaInfo), new RecvCallbackFun(Recv_Packet_Fail), false);
    }
    //  로그인 요청.
    public void Send_Packet_Login(int nloginType, string strID, string strPassword)
    {
        // The id and password are joined with a comma into one field, so id "a" and password "b"
        // become "a,b". The third field is the empty string. This is the only request whose
        // failure goes to Recv_Packet_Login_Fail.
        Login_Request data = Login_Request.Create(nloginType, strID + "," + strPassword, string.Empty);
        string strJSON = JsonHelper.ToJson(data);

        string strCatagory = string.Format("{0}/{1}", ZALRANEXPacketCatagory.game.ToString(), ZALRANEXPacketAPI.login.ToString());
        WebServerCommon.Get().SendPacket(strCatagory, strJSON, new RecvCallbackFun(Recv_Packet_Login), new RecvCallbackFun(Recv_Packet_Login_Fail), true);
    }
    //  공지사항정보 요청.
    public void Send_Packet_Notice()
    {
        // Posts to game/notice with the flag set to true, like the two login requests.
        SID_Request request = SID_Request.Create();
        string strJSON = JsonHelper.ToJson(request);

        string strCatagory = string.Format("{0}/{1}", ZALRANEXPacketCatagory.game.ToString(), ZALRANEXPacketAPI.notice.ToString());
        WebServerCommon.Get().SendPacket(strCatagory, strJSON, new RecvCallbackFun(Recv_Packet_Notice), new RecvCallbackFun(Recv_Packet_Fail), true);
    }
    //  로그인 이후에 정상 처리 필요한 정보 요청.
    public void Send_Packet_Enter()
    {
        // Sent from Recv_Packet_Login. Its reply sends GetAll.
        SID_Request request = SID_Request.Create();
        string strJSON = JsonHelper.ToJson(request);
        string strCatagory = string.Format("{0}/{1}", ZALRANEXPacketCatagory.game.ToString(), ZALRANEXPacketAPI.enter.ToString());
        WebServerCommon.Get().SendPacket(strCatagory, strJSON, new RecvCallbackFun(Recv_Packet_Enter), new RecvCallbackFun(Recv_Packet_Fail), false);
    }
    //  필요한 정보 요청.
    public void Send_Packet_GetAll()
    {
        // Sent from Recv_Packet_Enter, Recv_Packet_NewEnter and Recv_Packet_TutorialStep. Its
        // reply fills DataManager and loads the main menu.
        SID_Request request = SID_Request.Create();
        string strJSON = JsonHelper.ToJson(request);
        string strCatagory = string.Format("{0}/{1}", ZALRANEXPacketCatagory.game.ToString(), ZALRANEXPacketAPI.getall.ToString());
        WebServerCommon.Get().SendPacket(strCatagory, strJSON, new RecvCallbackFun(Recv_Packet_GetAll), new RecvCallbackFun(Recv_Packet_Fail), false);
    }

    public void Send_Packet_RuneTableInfo()
    {
        // Uses the rtable category with get, the head of the RuneTableInfo → RuneInfo → deck
        // chain.
        SID_Request request = SID_Request.Create();
        string strJSON = JsonHelper.ToJson(request);
        string strCatagory = string.Format("{0}/{1}", ZALRANEXPacketCatagory.rtable.ToString(), ZALRANEXPacketAPI.get.ToString());
        WebServerCommon.Get().SendPacket(strCatagory, strJSON, new RecvCallbackFun(Recv_Packet_RuneTableInfo), new RecvCallbackFun(Recv_Packet_Fail), false);
    }
    public void Send_Packet_RuneInfo()
    {
        // Uses the rune category with get and is sent from Recv_Packet_RuneTableInfo.
        SID_Request request = SID_Request.Create();
        string strJSON = JsonHelper.ToJson(request);
        string strCatagory = string.Format("{0}/{1}", ZALRANEXPacketCatagory.rune.ToString(), ZALRANEXPacketAPI.get.ToString());
        WebServerCommon.Get().SendPacket(strCatagory, strJSON, new RecvCallbackFun(Recv_Packet_RuneInfo), new RecvCallbackFun(Recv_Packet_Fail), false);
    }
    public void Send_Packet_MainLobby()
    {
        // The lobby reply decides which popup, if any, appears over the main menu.
        SID_Request request = SID_Request.Create();
        string strJSON = JsonHelper.ToJson(request);
        string strCatagory = string.Format("{0}/{1}", ZALRANEXPacketCatagory.game.ToString(), ZALRANEXPacketAPI.lobby.ToString());
        WebServerCommon.Get().SendPacket(strCatagory, strJSON, new RecvCallbackFun(Recv_Packet_MainLobby), new RecvCallbackFun(Recv_Packet_Fail), false);
    }
    public void Send_Packet_ViewADS(int adType)
    {
        // Posts the ad type to game/viewad. The reply works out the gold and elixir gained and
        // refreshes the top bar.
        ViewAD request = ViewAD.Create(adType);
        string strJSON = JsonHelper.ToJson(request);
        string strCatagory = string.Format("{0}/{1}", ZALRANEXPacketCatagory.game.ToString(), ZALRANEXPacketAPI.viewad.ToString());
        WebServerCommon.Get().SendPacket(strCatagory, strJSON, new RecvCallbackFun(Recv_Packet_ViewAD), new RecvCallbackFun(Recv_Packet_Fail), false);
    }
    //  히어로 리스트 정보 요청.
    public void Send_Packet_HeroInfo(bool bUsedCode, int code = -1)
    {
        // With bUsedCode true the path is "hero/get"; with false the code is appended, so code 7
        // gives "hero/get/7". The default -1 is appended as "-1" when bUsedCode is false and no
        // code is given.
        SID_Request request = SID_Request.Create();
        string strJSON = JsonHelper.ToJson(request);

        string strCatagory = string.Empty;
        if(bUsedCode == true)
        {
            strCatagory = string.Format("{0}/{1}", ZALRANEXPacketCatagory.hero.ToString(), ZALRANEXPacketAPI.get.ToString());
        }
        else
        {
            strCatagory = string.Format("{0}/{1}/{2}", ZALRANEXPacketCatagory.hero.ToString(), ZALRANEXPacketAPI.get.ToString(), code);
        }
        WebServerCommon.Get().SendPacket(strCatagory, strJSON, new RecvCallbackFun(Recv_Packet_HeroInfo), new RecvCallbackFun(Recv_Packet_Fail), false);
    }
    //  히어로 착용 요청.
    public void Send_Packet_Hero_SetEquip(long code, int slot, long equipID)
    {
        // Posts the hero code, slot and equipment id to hero/setequip.
        Hero_SetEquip request = Hero_SetEquip.Create(code, slot, equipID);
        string strJSON = JsonHelper.ToJson(request);

        string strCatagory = string.Format("{0}/{1}", ZALRANEXPacketCatagory.hero.ToString(), ZALRANEXPacketAPI.setequip.ToString());
        WebServerCommon.Get().SendPacket(strCatagory, strJSON, new RecvCallbackFun(Recv_Packet_Hero_SetEquip), new RecvCallbackFun(Recv_Packet_Fail), false);
    }
    //  히어로 미착용 요청.
    public void Send_Packet_Hero_Unequip(long code, int slot)
    {
        // Posts the hero code and slot to hero/unequip. The reply goes to Recv_Packet_Hero_Unquip.
        Hero_Unequip request = Hero_Unequip.Create(code, slot);
        string strJSON = JsonHelper.ToJson(request);

        string strCatagory = string.Format("{0}/{1}", ZALRANEXPacketCatagory.hero.ToString(), ZALRANEXPacketAPI.unequip.ToString());
        WebServerCommon.Get().SendPacket(strCatagory, strJSON, new RecvCallbackFun(Recv_Packet_Hero_Unquip), new RecvCallbackFun(Recv_Packet_Fail), false);
    }
    //  히어로 천부 정보 요청.
    public void Send_Packet_Hero_SetTalent(long code, long tCode)
    {
        // Posts the hero code and talent code to hero/settalent.
        Hero_SetTalent request = Hero_SetTalent.Create(code, tCode);
        string strJSON = JsonHelper.ToJson(request);
        string strCatagory = string.Format("{0}/{1}", ZALRANEXPacketCatagory.hero.ToString(), ZALRANEXPacketAPI.settalent.ToString());
        WebServerCommon.Get().SendPacket(strCatagory, strJSON, new RecvCallbackFun(Recv_Packet_Hero_SetTalent), new RecvCallbackFun(Recv_Packet_Fail), false);
    }
    //  히어로 강화 요청.
    public void Send_Packet_Hero_Upgrade(long code, int token, int essence)
    {
        // Posts the hero code and the token and essence amounts to hero/upgrade.
        Hero_Upgrade request = Hero_Upgrade.Create(code, token, essence);
        string strJSON = JsonHelper.ToJson(request);
        string strCatagory = string.Format("{0}/{1}", ZALRANEXPacketCatagory.hero.ToString(), ZALRANEXPacketAPI.upgrade.ToString());
        WebServerCommon.Get().SendPacket(strCatagory, strJSON, new RecvCallbackFun(Recv_Packet_Hero_Upgrade), new RecvCallbackFun(Recv_Packet_Fail), false);
    }
    //  히어로 분해 요청.
    public void Send_Packet_Hero_Exchange(long tokenCode, int tokenCount)
    {
        // Posts the token code and count to hero/exchange. The reply reports the essence gained.
        Hero_Exchange request = Hero_Exchange.Create(tokenCode, tokenCount);
        string strJSON = JsonHelper.ToJson(request);
        string strCatagory = string.Format("{0}/{1}", ZALRANEXPacketCatagory.hero.ToString(), ZALRANEXPacketAPI.exchange.ToString());
        WebServerCommon.Get().SendPacket(strCatagory, strJSON, new RecvCallbackFun(Recv_Packet_Hero_Exchange), new RecvCallbackFun(Recv_Packet_Fail), false);
    }
    //  히어로 제작 요청.
    public void Send_Packet_Hero_Make(long tokenCode, int tokenCount)
    {
        // Posts the token code and count to hero/makehero.
        Hero_Make request = Hero_Make.Create(tokenCode, tokenCount);
        string strJSON = JsonHelper.ToJson(request);
        string strCatagory = string.Format("{0}/{1}", ZALRANEXPacketCatagory.hero.ToString(), ZALRANEXPacketAPI.makehero.ToString());
        WebServerCommon.Get().SendPacket(strCatagory, strJSON, new RecvCallbackFun(Recv_Packet_Hero_Make), new RecvCallbackFun(Recv_Packet_Fail), false);
    }
    //  유닛 리스트 정보 요청.
    public void Send_Packet_UnitInfo()
    {
        // Unit step of the stepwise chain, sent from Recv_Packet_HeroInfo.
        SID_Request request = SID_Request.Create();
        string strJSON = JsonHelper.ToJson(request);

        string strCatagory = string.Format("{0}/{1}", ZALRANEXPacketCatagory.unit.ToString(), ZALRANEXPacketAPI.get.ToString());
        WebServerCommon.Get().SendPacket(strCatagory, strJSON, new RecvCallbackFun(Recv_Packet_UnitInfo), new RecvCallbackFun(Recv_Packet_Fail), false);
    }
    //  유닛업그레이드 시작 요청.
    public void Send_Packet_Unit_StartUpgrade(long code, long next)
    {
        // Posts the unit code and the next code to unit/startupgrade.
        Unit_StartUpgrade request = Unit_StartUpgrade.Create(code, next);
        string strJSON = JsonHelper.ToJson(request);

        string strCatagory = string.Format("{0}/{1}", ZALRANEXPacketCatagory.unit.ToString(), ZALRANEXPacketAPI.startupgrade.ToString());
        WebServerCommon.Get().SendPacket(strCatagory, strJSON, new RecvCallbackFun(Recv_Packet_Unit_StartUpgrade), new RecvCallbackFun(Recv_Packet_Fail), false);
    }
    //  유닛업그레이드 완료 요청.
    public void Send_Packet_Unit_JustUpgrade(long code, List<Fee> f)
    {
        // Posts to the same unit/completeupgrade path as Send_Packet_Unit_CompleteUpgrade but also
        // sends a fee list. Both replies go to Recv_Packet_Unit_CompleteUpgrade.
        Unit_JustUpgrade request = Unit_JustUpgrade.Create(code, f);
        string strJSON = JsonHelper.ToJson(request);

        string strCatagory = string.Format("{0}/{1}", ZALRANEXPacketCatagory.unit.ToString(), ZALRANEXPacketAPI.completeupgrade.ToString());
        WebServerCommon.Get().SendPacket(strCatagory, strJSON, new RecvCallbackFun(Recv_Packet_Unit_CompleteUpgrade), new RecvCallbackFun(Recv_Packet_Fail), false);
    }
    //  유닛업그레이드 완료 요청.
    public void Send_Packet_Unit_CompleteUpgrade(long code)
    {
        // Sends only the unit code. Send_Packet_Unit_JustUpgrade is the variant that adds a fee
        // list on the same path.
        Unit_CompleteUpgrade request = Unit_CompleteUpgrade.Create(code);
        string strJSON = JsonHelper.ToJson(request);

        string strCatagory = string.Format("{0}/{1}", ZALRANEXPacketCatagory.unit.ToString(), ZALRANEXPacketAPI.completeupgrade.ToString());
        WebServerCommon.Get().SendPacket(strCatagory, strJSON, new RecvCallbackFun(Recv_Packet_Unit_CompleteUpgrade), new RecvCallbackFun(Recv_Packet_Fail), false);
    }
    //  유저정보 요청.
    public void Send_Packet_UserData(bool bPlayer, int nFriendUsreID = -1)
    {
        // bPlayer true gives "user/get"; false appends nFriendUsreID, so 42 gives "user/get/42".
        // Both go to Recv_Packet_UserData, which continues the stepwise chain either way.
        SID_Request request = SID_Request.Create();
        string strJSON = JsonHelper.ToJson(request);

        string strCatagory = string.Empty;
        if(bPlayer == true)
        {
            strCatagory = string.Format("{0}/{1}", ZALRANEXPacketCatagory.user.ToString(), ZALRANEXPacketAPI.get.ToString());
        }
        else
        {
            strCatagory = string.Format("{0}/{1}/{2}", ZALRANEXPacketCatagory.user.ToString(), ZALRANEXPacketAPI.get.ToString(), nFriendUsreID);
        }
        WebServerCommon.Get().SendPacket(strCatagory, strJSON, new RecvCallbackFun(Recv_Packet_UserData), new RecvCallbackFun(Recv_Packet_Fail), false);
    }
    public void Send_Packet_SaveUserName(string changeName)
    {
        // Posts the new name to user/setname.
        SaveUser_Name_Request request = SaveUser_Name_Request.Create(changeName);
        string strJSON = JsonHelper.ToJson(request);

        string strCatagory = string.Format("{0}/{1}", ZALRANEXPacketCatagory.user.ToString(), ZALRANEXPacketAPI.setname.ToString());
        WebServerCommon.Get().SendPacket(strCatagory, strJSON, new RecvCallbackFun(Recv_Packet_SaveUserName), new RecvCallbackFun(Recv_Packet_Fail), false);
    }
    public void Send_Packet_SaveUserPic(int pic, int nation)
    {
        // Posts the picture and nation values to user/setprofile.
        SaveUser_Pic_Request request = SaveUser_Pic_Request.Create(pic, nation);
        string strJSON = JsonHelper.ToJson(request);

        string strCatagory = string.Format("{0}/{1}", ZALRANEXPacketCatagory.user.ToString(), ZALRANEXPacketAPI.setprofile.ToString());
        WebServerCommon.Get().SendPacket(strCatagory, strJSON, new RecvCallbackFun(Recv_Packet_SaveUserPic), new RecvCallbackFun(Recv_Packet_Fail), false);
    }
    public void Send_Pack_SaveUseDeck(int deckID)
    {
        // Sent directly, and also from Recv_Packet_SetDeck when no tooltip is visible.
        SaveUser_UseDeck_Request request = SaveUser_UseDeck_Request.Create(deckID);
        string strJSON = JsonHelper.ToJson(request);

        string strCatagory = string.Format("{0}/{1}", ZALRANEXPacketCatagory.user.ToString(), ZALRANEXPacketAPI.setdeck.ToString());
        WebServerCommon.Get().SendPacket(strCatagory, strJSON, new RecvCallbackFun(Recv_Packet_SaveUseDeck), new RecvCallbackFun(Recv_Packet_Fail), false);
    }
    public void Send_Packet_GetGrow(int type)
    {
        // Posts the type to user/getgrow. The reply toasts any gold or elixir gained.
        User_GetGrow request = User_GetGrow.Create(type);
        string strJSON = JsonHelper.ToJson(request);

        string strCatagory = string.Format("{0}/{1}", ZALRANEXPacketCatagory.user.ToString(), ZALRANEXPacketAPI.getgrow.ToString());
        WebServerCommon.Get().SendPacket(strCatagory, strJSON, new RecvCallbackFun(Recv_Packet_GetGrow), new RecvCallbackFun(Recv_Packet_Fail), false);
    }

    public void Send_Pack_StageOpenInfo()
    {
        // Sent from Recv_Packet_ItemInfo and Recv_Packet_InvenInfo as the last load step, and can
        // also be sent on its own.
        SID_Request request = SID_Request.Create();
        string strJSON = JsonHelper.ToJson(request);

        string strCatagory = string.Format("{0}/{1}", ZALRANEXPacketCatagory.stage.ToString(), ZALRANEXPacketAPI.get.ToString());
        WebServerCommon.Get().SendPacket(strCatagory, strJSON, new RecvCallbackFun(Recv_Packet_StageOpenInfo), new RecvCallbackFun(Recv_Packet_Fail), false);
    }

    public void Send_Pack_StageEnter(int stageCode, int useDeckID)
    {
        // Posts the stage code and deck id to stage/enter.
        StageEnter data = StageEnter.Create(stageCode, useDeckID);
        string strJSON = JsonHelper.ToJson(data);

        string strCatagory = string.Format("{0}/{1}", ZALRANEXPacketCatagory.stage.ToString(), ZALRANEXPacketAPI.enter.ToString());
        WebServerCommon.Get().SendPacket(strCatagory, strJSON, new RecvCallbackFun(Recv_Packet_StageEnter), new RecvCallbackFun(Recv_Packet_Fail), false);
    }
    public void Send_Pack_StageExit(long suqID, int exitCode)
    {
        // Posts a long sequence id and an exit code to stage/exit.
        StageExit data = StageExit.Create(suqID, exitCode);
        string strJSON = JsonHelper.ToJson(data);

        string strCatagory = string.Format("{0}/{1}", ZALRANEXPacketCatagory.stage.ToString(), ZALRANEXPacketAPI.exit.ToString());
        WebServerCommon.Get().SendPacket(strCatagory, strJSON, new RecvCallbackFun(Recv_Packet_StageExit), new RecvCallbackFun(Recv_Packet_Fail), false);
    }

    //special stage
    public void Send_Packet_SpecialStageEnter(int stageCode, int useDeckID)
    {
        // Uses the StageEnter request type with the stage/spenter path.
        StageEnter data = StageEnter.Create(stageCode, useDeckID);
        string strJSON = JsonHelper.ToJson(data);

        string strCatagory = string.Format("{0}/{1}", ZALRANEXPacketCatagory.stage.ToString(), ZALRANEXPacketAPI.spenter.ToString());
        WebServerCommon.Get().SendPacket(strCatagory, strJSON, new RecvCallbackFun(Recv_Packet_SpecialStageEnter), new RecvCallbackFun(Recv_Packet_Fail), false);
    }
    public void Send_Packet_SpecialStageExit(int suqID, int exitCode)
    {
        // Uses the StageExit type with an int sequence id, while the normal exit takes a long.
        StageExit data = StageExit.Create(suqID, exitCode);
        string strJSON = JsonHelper.ToJson(data);

        string strCatagory = string.Format("{0}/{1}", ZALRANEXPacketCatagory.stage.ToString(), ZALRANEXPacketAPI.spexit.ToString());
        WebServerCommon.Get().SendPacket(strCatagory, strJSON, new RecvCallbackFun(Recv_Packet_SpecialStageExit), new RecvCallbackFun(Recv_Packet_Fail), false);
    }


    public void Send_Packet_UserDeckInfo(bool bIsAllDeck, int deckID = -1)
    {
        // bIsAllDeck true gives "deck/get"; false appends deckID, so 2 gives "deck/get/2".
        SID_Request request = SID_Request.Create();
        string strJSON = JsonHelper.ToJson(request);

        string strCatagory = string.Empty;
        if(bIsAllDeck == true)
        {
            strCatagory = string.Format("{0}/{1}", ZALRANEXPacketCatagory.deck.ToString(), ZALRANEXPacketAPI.get.ToString());
        }
        else
        {
            strCatagory = string.Format("{0}/{1}/{2}", ZALRANEXPacketCatagory.deck.ToString(), ZALRANEXPacketAPI.get.ToString(), deckID);
        }
        WebServerCommon.Get().SendPacket(strCatagory, strJSON, new RecvCallbackFun(Recv_Packet_UserDeckInfo), new RecvCallbackFun(Recv_Packet_Fail), false);
    }

    public void Send_Packet_SetDeck(RecvDeckInfo info)
    {
        // Posts the deck to deck/setdeck. The reply may chain the used-deck request.
        SetDeck_Request request = SetDeck_Request.Create(info);
        string strJSON = JsonHelper.ToJson(request);
        string strCatagory = string.Format("{0}/{1}", ZALRANEXPacketCatagory.deck.ToString(), ZALRANEXPacketAPI.setdeck.ToString());
        WebServerCommon.Get().SendPacket(strCatagory, strJSON, new RecvCallbackFun(Recv_Packet_SetDeck), new RecvCallbackFun(Recv_Packet_Fail), false);
    }
    public void Send_Packet_SaveDeck(RecvDeckInfo info)
    {
        // Same request type and path as Send_Packet_SetDeck; only the reply handler differs.
        SetDeck_Request request = SetDeck_Request.Create(info);
        string strJSON = JsonHelper.ToJson(request);
        string strCatagory = string.Format("{0}/{1}", ZALRANEXPacketCatagory.deck.ToString(), ZALRANEXPacketAPI.setdeck.ToString());
        WebServerCommon.Get().SendPacket(strCatagory, strJSON, new RecvCallbackFun(Recv_Packet_SaveDeck), new RecvCallbackFun(Recv_Packet_Fail), false);
    }
    public void Send_Packet_AddDeckInfo(RecvDeckInfo info, List<Fee> fee)
    {
        // Posts the deck and a fee list to deck/add.
        SaveDeckInfo_Add_Request request = SaveDeckInfo_Add_Request.Create(info, fee);
        string strJSON = JsonHelper.ToJson(request);
        string strCatagory = string.Format("{0}/{1}", ZALRANEXPacketCatagory.deck.ToString(), ZALRANEXPacketAPI.add.ToString());
        WebServerCommon.Get().SendPacket(strCatagory, strJSON, new RecvCallbackFun(Recv_Packet_AddDeck), new RecvCallbackFun(Recv_Packet_Fail), false);
    }
    public void Send_Packet_SaveDeckHeroes(RecvDeckInfo info)
    {
        // Posts the deck's heroes to deck/setheroes.
        SaveDeckInfo_Heroes_Request request = SaveDeckInfo_Heroes_Request.Create(info);
        string strJSON = JsonHelper.ToJson(request);
        string strCatagory = string.Format("{0}/{1}", ZALRANEXPacketCatagory.deck.ToString(), ZALRANEXPacketAPI.setheroes.ToString());
        WebServerCommon.Get().SendPacket(strCatagory, strJSON, new RecvCallbackFun(Recv_Packet_SaveDeckHeroes), new RecvCallbackFun(Recv_Packet_Fail), false);
    }
    public void Send_Packet_SaveDeckUnits(RecvDeckInfo info)
    {
        // Posts the deck's units to deck/setunits.
        SaveDeckInfo_Units_Request request = SaveDeckInfo_Units_Request.Create(info);
        string strJSON = JsonHelper.ToJson(request);
        string strCatagory = string.Format("{0}/{1}", ZALRANEXPacketCatagory.deck.ToString(), ZALRANEXPacketAPI.setunits.ToString());
        WebServerCommon.Get().SendPacket(strCatagory, strJSON, new RecvCallbackFun(Recv_Packet_SaveDeckUnits), new RecvCallbackFun(Recv_Packet_Fail), false);
    }
    public void Send_Packet_SaveCrest(RecvDeckInfo info)
    {
        // Posts to deck/setrtid. The reply stores only the system block.
        SaveDeckInfo_Crest_Request request = SaveDeckInfo_Crest_Request.Create(info);
        string strJSON = JsonHelper.ToJson(request);
        string strCatagory = string.Format("{0}/{1}", ZALRANEXPacketCatagory.deck.ToString(), ZALRANEXPacketAPI.setrtid.ToString());
        WebServerCommon.Get().SendPacket(strCatagory, strJSON, new RecvCallbackFun(Recv_Packet_SaveCrest), new RecvCallbackFun(Recv_Packet_Fail), false);
    }
    public void Send_Packet_SaveDeckName(RecvDeckInfo info)
    {
        // Posts the deck name to deck/setname.
        SaveDeckInfo_Name_Request request = SaveDeckInfo_Name_Request.Create(info);
        string strJSON = JsonHelper.ToJson(request);
        string strCatagory = string.Format("{0}/{1}", ZALRANEXPacketCatagory.deck.ToString(), ZALRANEXPacketAPI.setname.ToString());
        WebServerCommon.Get().SendPacket(strCatagory, strJSON, new RecvCallbackFun(Recv_Packet_SaveDeckName), new RecvCallbackFun(Recv_Packet_Fail), false);
    }

    //inven
    public void Send_Packet_InvenInfo()
    {
        // Its reply stores the inventory and then requests stage openings.
        SID_Request request = SID_Request.Create();
        string strJSON = JsonHelper.ToJson(request);

        string strCatagory = string.Format("{0}/{1}", ZALRANEXPacketCatagory.inven.ToString(), ZALRANEXPacketAPI.get.ToString());
        WebServerCommon.Get().SendPacket(strCatagory, strJSON, new RecvCallbackFun(Recv_Packet_InvenInfo), new RecvCallbackFun(Recv_Packet_Fail), false);
    }
    public void Send_Packet_InvenAddItem(int itemCode, int itemCount, int itemOpt)
    {
        // Posts an item code, count and option to inven/add.
        InvenAddItem request = InvenAddItem.Create(itemCode, itemCount, itemOpt);
        string strJSON = JsonHelper.ToJson(request);

        string strCatagory = string.Format("{0}/{1}", ZALRANEXPacketCatagory.inven.ToString(), ZALRANEXPacketAPI.add.ToString());
        WebServerCommon.Get().SendPacket(strCatagory, strJSON, new RecvCallbackFun(Recv_Packet_InvenAddItem), new RecvCallbackFun(Recv_Packet_Fail), false);
    }

    //equip
    public void Send_Packet_EquipInfo()
    {
        // Equipment step of the stepwise chain, sent from Recv_Packet_UserData.
        SID_Request request = SID_Request.Create();
        string strJSON = JsonHelper.ToJson(request);

        string strCatagory = string.Format("{0}/{1}", ZALRANEXPacketCatagory.equip.ToString(), ZALRANEXPacketAPI.get.ToString());
        WebServerCommon.Get().SendPacket(strCatagory, strJSON, new RecvCallbackFun(Recv_Packet_EquipInfo), new RecvCallbackFun(Recv_Packet_Fail), false);
    }

    public void Send_Packet_EquipUpgrade(long equipID, List<long> materialIDs, List<Fee> fee)
    {
        // Posts the target id, material ids and fee list to equip/upgrade.
        EquipUpgrade request = EquipUpgrade.Create(equipID, materialIDs, fee);
        string strJSON = JsonHelper.ToJson(request);

        string strCatagory = string.Format("{0}/{1}", ZALRANEXPacketCatagory.equip.ToString(), ZALRANEXPacketAPI.upgrade.ToString());
        WebServerCommon.Get().SendPacket(strCatagory, strJSON, new RecvCallbackFun(Recv_Packet_EquipUpgrade), new RecvCallbackFun(Recv_Packet_Fail), false);
    }
    public void Send_Packet_EquipSell(List<long> equips)
    {
        // Posts the ids to sell to equip/sell.
        EquipSell request = EquipSell.Create(equips);
        string strJSON = JsonHelper.ToJson(request);

        string strCatagory = string.Format("{0}/{1}", ZALRANEXPacketCatagory.equip.ToString(), ZALRANEXPacketAPI.sell.ToString());
        WebServerCommon.Get().SendPacket(strCatagory, strJSON, new RecvCallbackFun(Recv_Packet_EquipSell), new RecvCallbackFun(Recv_Packet_Fail), false);
    }
    public void Send_Packet_EquipEnhance(long equipID, List<long> materialIDs)
    {
        // Posts the target id and material ids to equip/enhance.
        EquipEnhance request = EquipEnhance.Create(equipID, materialIDs);
        string strJSON = JsonHelper.ToJson(request);

        string strCatagory = string.Format("{0}/{1}", ZALRANEXPacketCatagory.equip.ToString(), ZALRANEXPacketAPI.enhance.ToString());
        WebServerCommon.Get().SendPacket(strCatagory, strJSON, new RecvCallbackFun(Recv_Packet_EquipEnhance), new RecvCallbackFun(Recv_Packet_Fail), false);
    }
    public void Send_Packet_EquipDisassemble(List<long> ids)
    {
        // Posts the ids to disassemble to equip/disassemble.
        EquipDisassemble request = EquipDisassemble.Create(ids);
        string strJSON = JsonHelper.ToJson(request);

        string strCatagory = string.Format("{0}/{1}", ZALRANEXPacketCatagory.equip.ToString(), ZALRANEXPacketAPI.disassemble.ToString());
        WebServerCommon.Get().SendPacket(strCatagory, strJSON, new RecvCallbackFun(Recv_Packet_EquipDisassemble), new RecvCallbackFun(Recv_Packet_Fail), false);
    }

    //item
    public void Send_Packet_ItemInfo()
    {
        // Item step of the stepwise chain, sent from Recv_Packet_UserDeckInfo.
        SID_Request request = SID_Request.Create();
        string strJSON = JsonHelper.ToJson(request);

        string strCatagory = string.Format("{0}/{1}", ZALRANEXPacketCatagory.item.ToString(), ZALRANEXPacketAPI.get.ToString());
        WebServerCommon.Get().SendPacket(strCatagory, strJSON, new RecvCallbackFun(Recv_Packet_ItemInfo), new RecvCallbackFun(Recv_Packet_Fail), false);
    }

    public void Send_Packet_Shop_Info()
    {
        // Its reply may also offer to restore a saved in-app receipt.
        SID_Request request = SID_Request.Create();
        string strJSON = JsonHelper.ToJson(request);

        string strCatagory = string.Format("{0}/{1}", ZALRANEXPacketCatagory.shop.ToString(), ZALRANEXPacketAPI.info.ToString());
        WebServerCommon.Get().SendPacket(strCatagory, strJSON, new RecvCallbackFun(Recv_Packet_Shop_Info), new RecvCallbackFun(Recv_Packet_Fail), false);
    }

	public void Send_Packet_Shop_Buy(int shopType, long sCode, List<Fee> fee)
	{
        // Shares Recv_Packet_Shop_Buy with Send_Packet_Shop_BuyInApp, and that handler closes the
        // indicator in every outcome.
        Shop_Buy request = Shop_Buy.Create(shopType, sCode, fee);
        string strJSON = JsonHelper.ToJson(request);

        string strCatagory = string.Format("{0}/{1}", ZALRANEXPacketCatagory.shop.ToString(), ZALRANEXPacketAPI.buy.ToString());
        WebServerCommon.Get().SendPacket(strCatagory, strJSON, new RecvCallbackFun(Recv_Packet_Shop_Buy), new RecvCallbackFun(Recv_Packet_Fail), false);
	}

    public void Send_Packet_Shop_BuyInApp(long scode, string pid, string receipt)
    {
        // Posts the shop code, product id and receipt string to shop/buyinapp.
        // Recv_Packet_Shop_Buy removes a saved receipt on Success or Success2.
        Shop_BuyInApp request = Shop_BuyInApp.Create(scode, pid, receipt);
        string strJSON = JsonHelper.ToJson(request);

        string strCatagory = string.Format("{0}/{1}", ZALRANEXPacketCatagory.shop.ToString(), ZALRANEXPacketAPI.buyinapp.ToString());
        WebServerCommon.Get().SendPacket(strCatagory, strJSON, new RecvCallbackFun(Recv_Packet_Shop_Buy), new RecvCallbackFun(Recv_Packet_Fail), false);
    }

    //pvp
    public void Send_Packet_PVP_Lobby()
    {
        // Its reply stores PVP info and server data.
        SID_Request request = SID_Request.Create();
        string strJSON = JsonHelper.ToJson(request);

        string strCatagory = string.Format("{0}/{1}", ZALRANEXPacketCatagory.pvp.ToString(), ZALRANEXPacketAPI.lobby.ToString());
        WebServerCommon.Get().SendPacket(strCatagory, strJSON, new RecvCallbackFun(Recv_Packet_PVP_Lobby), new RecvCallbackFun(Recv_Packet_Fail), false);
    }
    public void Send_Packet_PVP_TopRank(int start, int end)
    {
        // Posts the start and end of the rank range to pvp/toprank.
        PVP_TopRank request = PVP_TopRank.Create(start, end);
        string strJSON = JsonHelper.ToJson(request);

        string strCatagory = string.Format("{0}/{1}", ZALRANEXPacketCatagory.pvp.ToString(), ZALRANEXPacketAPI.toprank.ToString());
        WebServerCommon.Get().SendPacket(strCatagory, strJSON, new RecvCallbackFun(Recv_Packet_PVP_TopRank), new RecvCallbackFun(Recv_Packet_Fail), false);
    }
    public void Send_Packet_PVP_DetailRank(int r)
    {
        // Posts r to pvp/detailrank.
        PVP_DetailRank request = PVP_DetailRank.Create(r);
        string strJSON = JsonHelper.ToJson(request);

        string strCatagory = string.Format("{0}/{1}", ZALRANEXPacketCatagory.pvp.ToString(), ZALRANEXPacketAPI.detailrank.ToString());
        WebServerCommon.Get().SendPacket(strCatagory, strJSON, new RecvCallbackFun(Recv_Packet_PVP_DetailRank), new RecvCallbackFun(Recv_Packet_Fail), false);
    }

    public void Send_Packet_Mission_Info()
    {
        // Its reply also reads the three keyed mission groups from the raw text.
        SID_Request request = SID_Request.Create();
        string strJSON = JsonHelper.ToJson(request);

        string strCatagory = string.Format("{0}/{1}", ZALRANEXPacketCatagory.mission.ToString(), ZALRANEXPacketAPI.get.ToString());
        WebServerCommon.Get().SendPacket(strCatagory, strJSON, new RecvCallbackFun(Recv_Packet_Mission_Info), new RecvCallbackFun(Recv_Packet_Fail), false);
    }
    public void Send_Packet_Mission_Reward(int type, int code)
    {
        // Posts the mission type and code to mission/reward.
        Mission_Reward request = Mission_Reward.Create(type, code);
        string strJSON = JsonHelper.ToJson(request);

        string strCatagory = string.Format("{0}/{1}", ZALRANEXPacketCatagory.mission.ToString(), ZALRANEXPacketAPI.reward.ToString());
        WebServerCommon.Get().SendPacket(strCatagory, strJSON, new RecvCallbackFun(Recv_Packet_Mission_Reward), new RecvCallbackFun(Recv_Packet_Fail), false);
    }
    public void Send_Packet_Mission_AddEvent(int type, int add)
    {
        // Posts type and add to mission/addevent.
        Mission_AddEvent request = Mission_AddEvent.Create(type, add);
        string strJSON = JsonHelper.ToJson(request);

        string strCatagory = string.Format("{0}/{1}", ZALRANEXPacketCatagory.mission.ToString(), ZALRANEXPacketAPI.addevent.ToString());
        WebServerCommon.Get().SendPacket(strCatagory, strJSON, new RecvCallbackFun(Recv_Packet_Mission_AddEvent), new RecvCallbackFun(Recv_Packet_Fail), false);
    }

    public void Send_Packet_Supply_Info()
    {
        // Its reply refreshes the supply list only while the supply panel is visible.
        SID_Request request = SID_Request.Create();
        string strJSON = JsonHelper.ToJson(request);

        string strCatagory = string.Format("{0}/{1}", ZALRANEXPacketCatagory.supply.ToString(), ZALRANEXPacketAPI.get.ToString());
        WebServerCommon.Get().SendPacket(strCatagory, strJSON, new RecvCallbackFun(Recv_Packet_Supply_Info), new RecvCallbackFun(Recv_Packet_Fail), false);
    }
    public void Send_Packet_Supply_Request(int slot, List<Fee> fee)
    {
        // The same Supply_Info request (slot plus fee list) goes to three paths: request here,
        // then complete and extend below.
        Supply_Info request = Supply_Info.Create(slot, fee);
        string strJSON = JsonHelper.ToJson(request);

        string strCatagory = string.Format("{0}/{1}", ZALRANEXPacketCatagory.supply.ToString(), ZALRANEXPacketAPI.request.ToString());
        WebServerCommon.Get().SendPacket(strCatagory, strJSON, new RecvCallbackFun(Recv_Packet_Supply_Request), new RecvCallbackFun(Recv_Packet_Fail), false);
    }
    public void Send_Packet_Supply_Complete(int slot, List<Fee> fee)
    {
        // Same request shape as Send_Packet_Supply_Request, posted to supply/complete.
        Supply_Info request = Supply_Info.Create(slot, fee);
        string strJSON = JsonHelper.ToJson(request);

        string strCatagory = string.Format("{0}/{1}", ZALRANEXPacketCatagory.supply.ToString(), ZALRANEXPacketAPI.complete.ToString());
        WebServerCommon.Get().SendPacket(strCatagory, strJSON, new RecvCallbackFun(Recv_Packet_Supply_Complete), new RecvCallbackFun(Recv_Packet_Fail), false);
    }
    public void Send_Packet_Supply_Extend(int slot, List<Fee> fee)
    {
        // Same request shape again, posted to supply/extend.
        Supply_Info request = Supply_Info.Create(slot, fee);
        string strJSON = JsonHelper.ToJson(request);

        string strCatagory = string.Format("{0}/{1}", ZALRANEXPacketCatagory.supply.ToString(), ZALRANEXPacketAPI.extend.ToString());
        WebServerCommon.Get().SendPacket(strCatagory, strJSON, new RecvCallbackFun(Recv_Packet_Supply_Extend), new RecvCallbackFun(Recv_Packet_Fail), false);
    }

    public void Send_Packet_Gacha(long code, List<Fee> fee)
    {
        // Posts the code and fee list to shop/gacha; the reply goes to Recv_Packet_Gacha_Result.
        Gacha_Info request = Gacha_Info.Create(code, fee);
        string strJSON = JsonHelper.ToJson(request);

        string strCatagory = string.Format("{0}/{1}", ZALRANEXPacketCatagory.shop.ToString(), ZALRANEXPacketAPI.gacha.ToString());
        WebServerCommon.Get().SendPacket(strCatagory, strJSON, new RecvCallbackFun(Recv_Packet_Gacha_Result), new RecvCallbackFun(Recv_Packet_Fail), false);
    }

    public void Send_Packet_Hero_Add(long code)
    {
        // Builds its request with Unit_Add.Create, the same type Send_Packet_Unit_Add uses, but
        // posts to hero/add.
        Unit_Add request = Unit_Add.Create(code);
        string strJSON = JsonHelper.ToJson(request);

        string strCatagory = string.Format("{0}/{1}", ZALRANEXPacketCatagory.hero.ToString(), ZALRANEXPacketAPI.add.ToString());
        WebServerCommon.Get().SendPacket(strCatagory, strJSON, new RecvCallbackFun(Recv_Packet_Hero_Add), new RecvCallbackFun(Recv_Packet_Fail), false);
    }
    public void Send_Packet_Unit_Add(long code)
    {
        // Posts the code to unit/add.
        Unit_Add request = Unit_Add.Create(code);
        string strJSON = JsonHelper.ToJson(request);

        string strCatagory = string.Format("{0}/{1}", ZALRANEXPacketCatagory.unit.ToString(), ZALRANEXPacketAPI.add.ToString());
        WebServerCommon.Get().SendPacket(strCatagory, strJSON, new RecvCallbackFun(Recv_Packet_Unit_Add), new RecvCallbackFun(Recv_Packet_Fail), false);
    }

    public void Send_Packet_EquipAdds(List<int> codes)
    {
        // Posts the equipment codes to equip/adds.
        EquipAdds request = EquipAdds.Create(codes);
        string strJSON = JsonHelper.ToJson(request);

        string strCatagory = string.Format("{0}/{1}", ZALRANEXPacketCatagory.equip.ToString(), ZALRANEXPacketAPI.adds.ToString());
        WebServerCommon.Get().SendPacket(strCatagory, strJSON, new RecvCallbackFun(Recv_Packet_EquipAdds), new RecvCallbackFun(Recv_Packet_Fail), false);
    }

    public void Send_Packet_ItemAdds(List<int> codes, List<int> counts)
    {
        // Posts the item codes and counts as two lists to item/adds.
        ItemAdds request = ItemAdds.Create(codes, counts);
        string strJSON = JsonHelper.ToJson(request);

        string strCatagory = string.Format("{0}/{1}", ZALRANEXPacketCatagory.item.ToString(), ZALRANEXPacketAPI.adds.ToString());
        WebServerCommon.Get().SendPacket(strCatagory, strJSON, new RecvCallbackFun(Recv_Packet_ItemAdds), new RecvCallbackFun(Recv_Packet_Fail), false);
    }

    //cheat
    public void Send_Packet_AddExp(int addExp)
    {
        // Debug requests: each of these seven posts to debug/usermod with its own request type and
        // its own reply handler.
        AddExp request = AddExp.Create(addExp);
        string strJSON = JsonHelper.ToJson(request);

        string strCatagory = string.Format("{0}/{1}", ZALRANEXPacketCatagory.debug.ToString(), ZALRANEXPacketAPI.usermod.ToString());
        WebServerCommon.Get().SendPacket(strCatagory, strJSON, new RecvCallbackFun(Recv_Packet_AddExp), new RecvCallbackFun(Recv_Packet_Fail), false);
    }
    public void Send_Packet_AddElixir(int addElixir)
    {
        AddElixir request = AddElixir.Create(addElixir);
        string strJSON = JsonHelper.ToJson(request);

        string strCatagory = string.Format("{0}/{1}", ZALRANEXPacketCatagory.debug.ToString(), ZALRANEXPacketAPI.usermod.ToString());
        WebServerCommon.Get().SendPacket(strCatagory, strJSON, new RecvCallbackFun(Recv_Packet_AddElixir), new RecvCallbackFun(Recv_Packet_Fail), false);
    }
    public void Send_Packet_AddGold(int addGold)
    {
        AddGold request = AddGold.Create(addGold);
        string strJSON = JsonHelper.ToJson(request);

        string strCatagory = string.Format("{0}/{1}", ZALRANEXPacketCatagory.debug.ToString(), ZALRANEXPacketAPI.usermod.ToString());
        WebServerCommon.Get().SendPacket(strCatagory, strJSON, new RecvCallbackFun(Recv_Packet_AddGold), new RecvCallbackFun(Recv_Packet_Fail), false);
    }
    public void Send_Packet_AddDia(int addDia)
    {
        AddDia request = AddDia.Create(addDia);
        string strJSON = JsonHelper.ToJson(request);

        string strCatagory = string.Format("{0}/{1}", ZALRANEXPacketCatagory.debug.ToString(), ZALRANEXPacketAPI.usermod.ToString());
        WebServerCommon.Get().SendPacket(strCatagory, strJSON, new RecvCallbackFun(Recv_Packet_AddDia), new RecvCallbackFun(Recv_Packet_Fail), false);
    }
    public void Send_Packet_AddStamina(int addStamina)
    {
        AddStamina request = AddStamina.Create(addStamina);
        string strJSON = JsonHelper.ToJson(request);

        string strCatagory = string.Format("{0}/{1}", ZALRANEXPacketCatagory.debug.ToString(), ZALRANEXPacketAPI.usermod.ToString());
        WebServerCommon.Get().SendPacket(strCatagory, strJSON, new RecvCallbackFun(Recv_Packet_AddStamina), new RecvCallbackFun(Recv_Packet_Fail), false);
    }
    public void Send_Packet_AddHonor(int honorPoint)
    {
        AddHonor request = AddHonor.Create(honorPoint);
        string strJSON = JsonHelper.ToJson(request);

        string strCatagory = string.Format("{0}/{1}", ZALRANEXPacketCatagory.debug.ToString(), ZALRANEXPacketAPI.usermod.ToString());
        WebServerCommon.Get().SendPacket(strCatagory, strJSON, new RecvCallbackFun(Recv_Packet_AddHonor), new RecvCallbackFun(Recv_Packet_Fail), false);
    }
    public void Send_Packet_AddToken(int tokenCount)
    {
        AddToken request = AddToken.Create(tokenCount);
        string strJSON = JsonHelper.ToJson(request);

        string strCatagory = string.Format("{0}/{1}", ZALRANEXPacketCatagory.debug.ToString(), ZALRANEXPacketAPI.usermod.ToString());
        WebServerCommon.Get().SendPacket(strCatagory, strJSON, new RecvCallbackFun(Recv_Packet_AddToken), new RecvCallbackFun(Recv_Packet_Fail), false);
    }

    public void Send_Packet_Mail_Get()
    {
        // Its reply stores the mailbox without the system block.
        SID_Request request = SID_Request.Create();
        string strJSON = JsonHelper.ToJson(request);

        string strCatagory = string.Format("{0}/{1}", ZALRANEXPacketCatagory.mailbox.ToString(), ZALRANEXPacketAPI.get.ToString());
        WebServerCommon.Get().SendPacket(strCatagory, strJSON, new RecvCallbackFun(Recv_Packet_Mail_Get), new RecvCallbackFun(Recv_Packet_Fail), false);
    }

    public void Send_Packet_Mail_RecvAll(List<int> ids)
    {
        // Posts the mail ids to mailbox/recvall.
        Mail_RecvAll request = Mail_RecvAll.Create(ids);
        string strJSON = JsonHelper.ToJson(request);

        string strCatagory = string.Format("{0}/{1}", ZALRANEXPacketCatagory.mailbox.ToString(), ZALRANEXPacketAPI.recvall.ToString());
        WebServerCommon.Get().SendPacket(strCatagory, strJSON, new RecvCallbackFun(Recv_Packet_Mail_RecvAll), new RecvCallbackFun(Recv_Packet_Fail), false);
    }
    public void Send_Packet_Mail_Recv(int id)
    {
        // Posts one mail id to mailbox/recv.
        Mail_Recv request = Mail_Recv.Create(id);
        string strJSON = JsonHelper.ToJson(request);

        string strCatagory = string.Format("{0}/{1}", ZALRANEXPacketCatagory.mailbox.ToString(), ZALRANEXPacketAPI.recv.ToString());
        WebServerCommon.Get().SendPacket(strCatagory, strJSON, new RecvCallbackFun(Recv_Packet_Mail_Recv), new RecvCallbackFun(Recv_Packet_Fail), false);
    }
    #endregion
}
