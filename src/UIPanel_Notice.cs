/*
 * Shows the user's notices one at a time, each as a downloaded picture with a localized message,
 * and then hands off to the attendance flow. m_Index walks DataManager's notice list: every
 * SetData call, including each button click, shows the next entry and advances the index, skipping
 * entries with an empty image key. When the list runs out, it marks the notices as viewed, hides
 * itself and lets CheckAttend pick the follow-up panel. Pictures load in the WaitGetPicture
 * coroutine, which shows the loading indicator while a WWW request runs.
 */
using System.Collections;
using UnityEngine;

public class UIPanel_Notice : UI_Panel
{
    public UILabel m_Title;
    public UITexture m_Texture;
    public UILabel m_Label_Message;
    public TweenScale m_TweenScale;

    /// <summary>
    /// Position of the next notice; it is set to 0 only in OnAwake and otherwise only grows, so a
    /// later SetData continues after the last notice shown.
    /// </summary>
    int m_Index;

    bool m_isInvalidateState = false;

    protected override void OnAwake()
    {
        UI.AddPanel(this);
        EnableFade(0.2f, 0.15f);

        m_Index = 0;
    }

    protected override void OnInvalidate()
    {
        m_isInvalidateState = true;
        RefreshSetting();
    }

    void OnEnable()
    {
        m_isInvalidateState = false;
        Invalidate();
    }

    void RefreshSetting()
    {
        if (m_isInvalidateState == false)
            return;

    }

    public void ViewNotice(RecvNotice notice)
    {
        // notice.img is used directly as the URL, unlike SetData(), which builds a file name per
        // language.
        StartCoroutine(WaitGetPicture(notice.img));
        m_Label_Message.text = notice.str;
    }

    public void SetData(string url)
    {
        StartCoroutine(WaitGetPicture(url));
        m_Label_Message.text = "테스트";
    }

    public void SetData()
    {
        if (DataManager.Instance.m_RecvUserData.m_NoticeList.Count > m_Index)
        {
            // The scale tween restarts on every call, including for entries that are then skipped.
            m_TweenScale.ResetToBeginning();
            m_TweenScale.PlayForward();

            NoticeInfo info = DataManager.Instance.m_RecvUserData.m_NoticeList[m_Index];
            // The index advances before the empty-image check, so the recursive call moves on; a
            // run of empty entries recurses once per entry and ends in the else branch when the
            // list runs out.
            m_Index += 1;

            if (info.i == string.Empty)
            {
                SetData();
                return;
            }

            // English is the default; for example, key abc becomes abc_kr.png for Korean,
            // abc_jp.png for Japanese and abc_en.png for every other language.
            string str = string.Format("{0}_en.png", info.i);
            if ((SystemLanguage)OptionManager.Language == SystemLanguage.Korean)
            {
                str = string.Format("{0}_kr.png", info.i);
            }
            else if ((SystemLanguage)OptionManager.Language == SystemLanguage.Japanese)
            {
                str = string.Format("{0}_jp.png", info.i);
            }
            StartCoroutine(WaitGetPicture(str));
            m_Label_Message.text = LocalizationManager.Instance.GetTextValue((long)info.l);
        }
        else
        {
            // The list is exhausted, so the notices are flagged as viewed before the panel hides
            // and the attendance flow starts.
            DataManager.Instance.m_RecvUserData.m_ViewNotice = true;
            SetVisible(false);
            CheckAttend();
        }
    }

    IEnumerator WaitGetPicture(string url)
    {
        UI.OpenIndicator();
        // Clears the texture first so the previous notice's picture is not shown while the new one
        // loads.
        m_Texture.mainTexture = null;

        WWW www = new WWW(url);
        // Yielding the WWW object resumes the coroutine once the download has finished.
        yield return www;
        m_Texture.mainTexture = www.texture;

        UI.CloseIndicator();
    }

    void CheckAttend()
    {
        // With attendance entries, the attendance panel opens; if the tutorial popup flag is set,
        // a message box asks first, and only confirming clears the flag and opens it.
        if (DataManager.Instance.m_RecvAttendanceData.m_AttendanceList.Count > 0)
        {
            if (TutorialManager.Get() != null)
            {
                if (TutorialManager.Get().okpop)
                {
                    UI.OpenMessageBox(9990207, 9990208, true, true, (state2) =>
                    {
                        if (state2)
                        {
                            TutorialManager.Get().okpop = false;
                            UI.SetVisiblePanel<UIPanel_Attendance>(true, (panel) =>
                            {
                                if (panel != null)
                                {
                                    panel.SetData(DataManager.Instance.m_RecvAttendanceData.m_NewssGrade,true);
                                }
                            });
                        }
                    });
                }
                else
                {
                    // -1 means no pending rank-up grade; a pending grade is shown instead of
                    // attendance and reset to -1 inside the callback, so it appears once, but only
                    // when the panel was returned non-null.
                    if (DataManager.Instance.m_GameResultData.m_PVPRankUPGrade != -1)
                    {
                        UI.SetVisiblePanel<UIPanel_Attendance>(true, (panel) =>
                        {
                            if (panel != null)
                            {
                                panel.SetData(DataManager.Instance.m_GameResultData.m_PVPRankUPGrade,false);
                                DataManager.Instance.m_GameResultData.m_PVPRankUPGrade = -1;
                            }
                        });
                    }
                    else
                    {
                        UI.SetVisiblePanel<UIPanel_Attendance>(true, (panel) =>
                        {
                            if (panel != null)
                            {
                                panel.SetData(DataManager.Instance.m_RecvAttendanceData.m_NewssGrade,true);
                            }
                        });
                    }
                    
                }
            }
            else
            {
                if (DataManager.Instance.m_GameResultData.m_PVPRankUPGrade != -1)
                {
                    UI.SetVisiblePanel<UIPanel_Attendance>(true, (panel) =>
                    {
                        if (panel != null)
                        {
                            panel.SetData(DataManager.Instance.m_GameResultData.m_PVPRankUPGrade,false);
                            DataManager.Instance.m_GameResultData.m_PVPRankUPGrade = -1;
                        }
                    });
                }
                else
                {
                    UI.SetVisiblePanel<UIPanel_Attendance>(true, (panel) =>
                    {
                        if (panel != null)
                        {
                            panel.SetData(DataManager.Instance.m_RecvAttendanceData.m_NewssGrade,true);
                        }
                    });
                }
            }
        }
        else
        {
            // Without attendance entries, the attendance panel is hidden and then reopened only
            // for a pending rank-up; otherwise a positive m_NewssGrade opens the season start
            // panel, and zero or less opens nothing.
            UI.SetVisiblePanel<UIPanel_Attendance>(false);

            if (DataManager.Instance.m_GameResultData.m_PVPRankUPGrade != -1)
            {
                UI.SetVisiblePanel<UIPanel_Attendance>(true, (panel) =>
                {
                    if (panel != null)
                    {
                        panel.SetData(DataManager.Instance.m_GameResultData.m_PVPRankUPGrade,false);
                        DataManager.Instance.m_GameResultData.m_PVPRankUPGrade = -1;
                    }
                });
            }
            else if (DataManager.Instance.m_RecvAttendanceData.m_NewssGrade > 0)
            {
                UI.SetVisiblePanel<UIPanel_Season_Start>(true, (panel) =>
                {
                    if (panel != null)
                    {
                        panel.SetData(DataManager.Instance.m_RecvAttendanceData.m_NewssGrade,true);
                    }
                });
            }
        }
    }

    public void OnButton_Click()
    {
        // Each click advances to the next notice, or ends the sequence after the last one.
        SetData();
    }
}
