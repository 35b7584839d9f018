/*
 * Drives the PvP matchmaking overlay: a loading view with an elapsed-time clock, a cancel
 * confirmation layered over it, and a matching view with a three-second countdown. Enabling or
 * invalidating the panel goes through RefreshSetting, which resets timers and labels, caches the
 * network manager and returns to the loading view. OnUpdate reads which group is active plus the
 * two state flags to decide which timer to advance. Every cancel path hides all three groups and
 * refreshes the lobby panel if it is visible, and the countdown reaching past zero loads the
 * gameplay scene.
 */
using UnityEngine;
using System.Collections;


public class UIPanel_PVPBattleMatching : UI_Panel
{
    
    public UIPanel m_UIPanel;
    
    public GameObject m_Group_Loading;
    public GameObject m_Group_Cancel;
    public GameObject m_Group_Matching;


    public Transform m_Transform_Loading;
    public UILabel   m_Label_LoadingTime;
    public UILabel   m_Label_CancelTime;
    public UILabel   m_Label_MatchingTime;
    public UITexture m_Texture_Matching;
    public GameObject m_Group_Loading_Particle;

    public TweenAlpha m_TweenAlpha_Loading;
    public TweenPosition m_TweenPos_Loading;

    private bool m_isInvalidateState = false;

    /// <summary>
    /// Fetched lazily in RefreshSetting and cleared by Callback_RoomOut, so the next enable fetches
    /// it again.
    /// </summary>
    private GameNetworkManager m_GNM = null;
    private GameNetworkManager.GameNetworkState m_GNM_State = GameNetworkManager.GameNetworkState.NotConnected;
    
    /// <summary>
    /// Countdown length in seconds; ResetCooltime sets it to 3, which matches the "3" that
    /// ResetLabel writes.
    /// </summary>
    float cooltime = 4.0f;
    /// <summary>
    /// Sub-second accumulator shared by both timers in OnUpdate; cooltimeLeft2 only feeds the
    /// matching fill image.
    /// </summary>
    float cooltimeLeft = 0.0f;
    float cooltimeLeft2 = 0.0f;

    [Range(0.0f, 1.0f)]
    float percentage = 0.0f;
    float current_time = 0.0f;

    /// <summary>
    /// Both are set by SetMatching: m_Cancel_State stops the loading clock and m_Matching_State
    /// starts the countdown.
    /// </summary>
    bool m_Cancel_State = false;
    bool m_Matching_State = false;

    protected override void OnAwake()
	{
		UI.AddPanel(this);
		
		this.EnableFade(0.2f, 0.15f);
	}

    protected override void OnInvalidate()
    {
        m_isInvalidateState = true;
        RefreshSetting();
    }

    private void OnEnable()
    {
        m_isInvalidateState = false;

        m_Group_Loading.SetActive(false);
        m_Group_Cancel.SetActive(false);
        m_Group_Matching.SetActive(false);
        RefreshSetting();
    }

    /// <summary>
    /// Also reached from OnInvalidate, so an invalidate restarts the clock from 00:00 and drops
    /// back to the loading view.
    /// </summary>
    void RefreshSetting()
    {
        ResetCooltime();

        m_GNM_State = GameNetworkManager.GameNetworkState.NotConnected;
        if (m_GNM == null)
        {
            m_GNM = GameNetworkManager.Get();
        }
        
        ResetLabel();

        SetPanelChange_Main(false);

        OpenLoading();
    }



    /// <summary>
    /// Returns true only when the cancel confirmation was open, after dismissing it back to the
    /// loading view.
    /// </summary>
    public bool CheckState()
    {
        if (m_Group_Cancel.activeSelf)
        {
            OpenLoading();
            return true;
        }
        
        return false;
    }


    private void OpenLoading()
    {
        m_Group_Loading.SetActive(true);
        m_Group_Cancel.SetActive(false);
        m_Group_Matching.SetActive(false);
    }

    /// <summary>
    /// Loading stays active under the cancel group, so the loading clock keeps counting while the
    /// confirmation is shown.
    /// </summary>
    private void OpenCancel()
    {
        m_Group_Loading.SetActive(true);
        m_Group_Cancel.SetActive(true);
        m_Group_Matching.SetActive(false);
    }

    private void OpenMatching()
    {
        m_Group_Loading.SetActive(false);
        m_Group_Cancel.SetActive(false);
        m_Group_Matching.SetActive(true);

        SoundManager.Get().PlayEffect(ZALRANEXEffectType.UI_PVP_Matching, false);
    }


    /// <summary>
    /// True puts the panel at depth 2 and false at depth 80; RefreshSetting uses false.
    /// </summary>
    public void SetPanelChange_Main(bool state)
    {
        if (state)
        {
            m_UIPanel.depth = 2;
        }
        else
        {
            m_UIPanel.depth = 80;
            
        }
    }

    private void SetPanelChange_Main_End()
    {
        m_Group_Loading_Particle.SetActive(true);
    }

    

    public void OnButton_OpenCancel()
    {
        OpenCancel();
    }
    public void OnButton_CloseCancel()
    {
        OpenLoading();
    }

    /// <summary>
    /// Hides every group, which stops both timers, but leaves the panel enabled; the cancel goes
    /// through the cached manager.
    /// </summary>
    public void OnButton_SearchingCancel()
    {
        m_Group_Loading.SetActive(false);
        m_Group_Cancel.SetActive(false);
        m_Group_Matching.SetActive(false);


        UI.GetPanel<UIPanel_PVPBattleLobby>((UIPanel_PVPBattleLobby panel) =>
        {
            if (panel != null && panel.IsVisible())
            {
                panel.RefreshSetting();
            }
        });

        m_GNM_State = GameNetworkManager.GameNetworkState.NotConnected;
        m_GNM.SendCancel();
    }

    /// <summary>
    /// Resets timers first, then Callback_RoomOut drops the manager reference and closes the panel
    /// before the lobby refresh.
    /// </summary>
    public void SearchingCancel()
    {
        ResetCooltime();
        ResetLabel();

        m_Group_Loading.SetActive(false);
        m_Group_Cancel.SetActive(false);
        m_Group_Matching.SetActive(false);


        Callback_RoomOut();
        UI.GetPanel<UIPanel_PVPBattleLobby>((UIPanel_PVPBattleLobby panel) =>
        {
            if (panel != null && panel.IsVisible())
            {
                panel.RefreshSetting();
            }
        });

    }

    public void Callback_RoomOut()
    {
        m_GNM = null;
        m_GNM_State = GameNetworkManager.GameNetworkState.NotConnected;

        OnButtonClose();
    }

    /// <summary>
    /// current_time restarts at 0 for the countdown, but cooltimeLeft is not cleared, so a fraction
    /// left over from the loading clock carries into the first countdown tick.
    /// </summary>
    public void SetMatching()
    {
        OpenMatching();

        m_Cancel_State = true;
        m_Matching_State = true;

        current_time = 0.0f;
    }


    void OpenPanel_Search()
    {
        m_Group_Loading.SetActive(false);
        m_Group_Cancel.SetActive(false);
        m_Group_Matching.SetActive(false);

        ResetCooltime();
        
        GameSceneManager.Instance.LoadScene("SceneGamePlay");
    }


    void ResetLabel()
    {
        m_Label_LoadingTime.text = "00:00";
        m_Label_CancelTime.text = "00:00";
        m_Label_MatchingTime.text = "3";
    }

    void ResetCooltime()
    {
        current_time = 0.0f;

        m_Cancel_State = false;
        m_Matching_State = false;

        cooltimeLeft = 0.0f;
        cooltimeLeft2 = 0.0f;
        cooltime = 3.0f;
    }
    
    void UpdateMatchingImage(float percentage)
    {
        m_Texture_Matching.fillAmount = 1.0f - percentage;
    }

    protected override void OnUpdate()
    {
        // Loading clock: advances only while loading is shown and matching has not begun.
        if (m_Group_Loading.activeSelf && !m_Cancel_State)
        {
            cooltimeLeft += Time.deltaTime;
            if (1.0f < cooltimeLeft)
            {
                // Only whole seconds are added and the remainder is dropped; with cooltimeLeft at
                // 1.02 the clock gains 1 and the 0.02 is lost.
                current_time += (int)cooltimeLeft;
                cooltimeLeft = 0.0f;

                // Example: current_time 75 gives minute 1 and second 15, shown as "01:15".
                int minute = (int)(current_time / 60);
                int second = (int)(current_time - (minute * 60));

                m_Label_LoadingTime.text = string.Format("{0:00}:{1:00}", minute, second);
                m_Label_CancelTime.text = string.Format("{0:00}:{1:00}", minute, second);
            }
        }

        if (m_Group_Matching.activeSelf && m_Matching_State)
        {
            cooltimeLeft += Time.deltaTime;
            cooltimeLeft2 += Time.deltaTime;
            // With cooltime 3 and 1.5 s elapsed, percentage is 0.5, so the fill is 0.5 and grows
            // toward 1.
            percentage = (cooltime - cooltimeLeft2) / cooltime;
            UpdateMatchingImage(percentage);

            if (1.0f < cooltimeLeft)
            {
                current_time += (int)cooltimeLeft;
                cooltimeLeft = 0.0f;

                int minute = (int)(current_time / 60);
                int second = (int)(current_time - (minute * 60));
                
                // With cooltime 3, ticks at seconds 1, 2, 3 and 4 show 2, 1, 0 and -1.
                m_Label_MatchingTime.text = string.Format("{0}", cooltime - second);

                // Becomes true only on the tick where second reaches 4, so the scene loads about a
                // second after the label shows 0.
                if (cooltime - second < 0.0f)
                {
                    OpenPanel_Search();
                }
            }
        }


    }

    /// <summary>
    /// When pausing, the panel is hidden and a cancel is sent only if the global manager state is
    /// Room_Wait.
    /// </summary>
    void OnApplicationPause(bool paused)
    {
        if (paused)
        {
            m_Group_Loading.SetActive(false);
            m_Group_Cancel.SetActive(false);
            m_Group_Matching.SetActive(false);

            UI.GetPanel<UIPanel_PVPBattleLobby>((UIPanel_PVPBattleLobby panel) =>
            {
                if (panel != null && panel.IsVisible())
                {
                    panel.RefreshSetting();
                }
            });

            if (GameNetworkManager.Get().eGameNetworkState == GameNetworkManager.GameNetworkState.Room_Wait)
            {
                m_GNM.SendCancel();
            }
            m_GNM_State = GameNetworkManager.GameNetworkState.NotConnected;
        }
        // Outside the paused check, so the delayed disconnect is scheduled on resume as well as on
        // pause.
        StartCoroutine(Disconnect());
    }
    IEnumerator Disconnect()
    {
        yield return new WaitForSeconds(0.2f);
        m_GNM.Disconnect();
    }
}
