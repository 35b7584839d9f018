using UnityEngine;
using UnityEngine.Events;

public class GameResultData
{
    public bool m_PVP_Result_User_Win;

    public bool m_PVP_Matching_Error { get; set; }
    public bool m_PVP_Result;
    public bool m_PVE_Result;

    public int m_pveSelectChapter;
    public int m_pveStageCode;

    public bool m_PVE_Stage;
    public bool m_PVE_Act;

    /// <summary>
    /// A value of -1 means there is no rank-up to show.
    /// </summary>
    public int m_PVPRankUPGrade = -1;

    public GameResultData()
    {
        m_PVP_Result = false;
        m_PVE_Result = false;
        m_PVP_Matching_Error = false;
    }

    /// <summary>
    /// Returns true only when the PVE result is opened. The PVP branch sends the lobby packet,
    /// leaves both flags set and returns false. During a tutorial, both flags are cleared.
    /// </summary>
    public bool SetOpen()
    {
        bool isOpenResult = false;
        if (TutorialManager.Get()!=null && TutorialManager.Get().isPlay())
        {
            m_PVP_Result = false;
            m_PVE_Result = false;
            isOpenResult = false;
        }
        else if (m_PVP_Result)
        {
            WebPacketManager.Instance.Send_Packet_PVP_Lobby();
        }
        else if (m_PVE_Result)
        {
            Open_PVE_Result();
            isOpenResult = true;
        }
        return isOpenResult;
    }

    void Open_PVP_Result()
    {
        m_PVP_Result = false;
        m_PVE_Result = false;
        UI.SetVisiblePanel<UIPanel_PVPBattleResult>(true, null);
    }
    /// <summary>
    /// Clears both flags first, so a later SetOpen call does not open the result again.
    /// </summary>
    void Open_PVE_Result()
    {
        m_PVP_Result = false;
        m_PVE_Result = false;

        UI.SetVisiblePanel<UIPanel_PVEWorldMap>(true, (worldPanel) =>
        {
            if (worldPanel != null)
            {
                worldPanel.SetStageClear(() =>
                {
                    // The stage code holds the chapter in its hundreds; for example, 305 gives
                    // chapter 3.
                    int chapter = m_pveStageCode / 100;

                    // The act panel opens only when returning to the chapter that was selected.
                    // The stage branch below is checked independently, so both panels can open.
                    if (m_PVE_Act && m_pveSelectChapter == chapter)
                    {
                        UI.SetVisiblePanel<UIPanel_Cloud>(true, true, (p) =>
                        {
                            p.Cloud_MoveIn();

                            UI.SetVisiblePanel<UIPanel_PVEAct>(true, true, (panel) =>
                            {

                                if (panel != null)
                                {
                                    panel.SetSelectChapter(m_pveSelectChapter);

                                    DataManager.Instance.m_GameResultData.m_pveSelectChapter = m_pveSelectChapter;
                                    UI.SetVisiblePanel<UIPanel_PVEWorldMap>(false);

                                }

                                SoundManager.Get().PlayBGM(SSGBGMType.World_Map, true, true);

                                UI.SetVisiblePanel<UIPanel_MainUI>(false, null);
                            });
                        });
                    }

                    if (m_PVE_Stage)
                    {
                        UI.SetVisiblePanel<UIPanel_PVEStage>(true, (panel) =>
                        {
                            if (panel != null)
                            {
                                panel.SetSelectStage(m_pveStageCode);
                            }
                            SoundManager.Get().PlayBGM(SSGBGMType.World_Map, true, true);

                            UI.SetVisiblePanel<UIPanel_MainUI>(false, null);
                        });
                    }
                });
            }
        });
    }
}
