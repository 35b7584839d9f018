/*
 * Tracks which chapters, acts and stages are open and which stages are cleared, as lists of ids,
 * and holds the current normal and special stage info and rewards. Whole lists arrive from the
 * server through SetOpenStageData or the per-list setters. SetNextStageData then appends newly
 * unlocked ids after a stage result, and the GetState methods answer membership queries by linear
 * search. m_Special_Stage_Info stays null until SetSpecialStageInfoData first runs, unlike
 * m_Stage_Info, which the constructor creates.
 */
using System.Collections.Generic;
using UnityEngine;

public class RecvStageData
{
    public List<int> m_List_OpenChapter;
    public List<int> m_List_OpenAct;
    public List<int> m_List_OpenStage;

    public List<int> m_List_ClearStage;

    public RecvStageInfo m_Stage_Info;

    public StageReward m_Stage_Reward;

    public RecvSpecialStageInfo m_Special_Stage_Info;

    public StageReward m_Special_Stage_Reward;

    /// <summary>
    /// Set by SetNextStageData: -1 when no new chapter opened, the new chapter id when one was
    /// added, or 0 when the next chapter, act and stage are all 0.
    /// </summary>
    public int m_NextChpterOpen = -1;

    public RecvStageData()
    {
        m_List_OpenChapter = new List<int>();
        m_List_OpenAct = new List<int>();
        m_List_OpenStage = new List<int>();

        m_List_ClearStage = new List<int>();

        m_Stage_Info = new RecvStageInfo();
    }

    /// <summary>
    /// 스테이지 오픈 여부
    /// </summary>
    /// <param name="info"></param>
    public void SetOpenStageData(Recv_StageOpenInfo info)
    {
        if (m_List_OpenChapter == null)
        {
            m_List_OpenChapter = new List<int>();
        }
        if (m_List_OpenAct == null)
        {
            m_List_OpenAct = new List<int>();
        }
        if (m_List_OpenStage == null)
        {
            m_List_OpenStage = new List<int>();
        }
        if (m_List_ClearStage == null)
        {
            m_List_ClearStage = new List<int>();
        }
        

        // These assign the packet's own list objects, not copies, so ids later added by
        // SetNextStageData land in those same lists.
        m_List_OpenChapter = info.cs;
        m_List_OpenAct = info.acs;
        m_List_OpenStage = info.ss;

        m_List_ClearStage = info.cls;
    }

    public void SetOpenStageData_Chpater(List<int> chpter)
    {
        if (m_List_OpenChapter == null)
        {
            m_List_OpenChapter = new List<int>();
        }
        m_List_OpenChapter = chpter;
    }

    public void SetOpenStageData_Act(List<int> act)
    {
        if (m_List_OpenAct == null)
        {
            m_List_OpenAct = new List<int>();
        }
        m_List_OpenAct = act;
    }

    public void SetOpenStageData_Stage(List<int> stage)
    {
        if (m_List_OpenStage == null)
        {
            m_List_OpenStage = new List<int>();
        }
        m_List_OpenStage = stage;
    }

    public void SetClearStageData(List<int> stage)
    {
        if (m_List_ClearStage == null)
        {
            m_List_ClearStage = new List<int>();
        }
        m_List_ClearStage = stage;
    }

    /// <summary>
    /// Merges the next chapter, act and stage ids into the open lists, adding each only if it is
    /// non-zero and not already present. Example: with open chapters {1, 2}, info.c = 3 adds 3 and
    /// sets m_NextChpterOpen to 3, while info.c = 2 leaves it at -1.
    /// </summary>
    public void SetNextStageData(StageNext info, int nextstage)
    {
        bool chapter = true;
        bool act = true;
        bool stage = true;

        // Reset first so that a call opening no chapter reports -1 rather than the previous
        // result.
        m_NextChpterOpen = -1;
        for (int i = 0; i < m_List_OpenChapter.Count; ++i)
        {
            //* Next값이 0이 올때 스킵 한다
            if (m_List_OpenChapter[i].Equals(info.c))
            {
                chapter = false;
                break;
            }
        }
        if ((chapter) && (!info.c.Equals(0)))
        {
            m_List_OpenChapter.Add(info.c);
            m_NextChpterOpen = info.c;
        }

        for (int i = 0; i < m_List_OpenAct.Count; ++i)
        {
            if (m_List_OpenAct[i].Equals(info.a))
            {
                act = false;
                break;
            }
        }
        if ((act) && (!info.a.Equals(0)))
        {
            m_List_OpenAct.Add(info.a);
        }

        for (int i = 0; i < m_List_OpenStage.Count; ++i)
        {
            if (m_List_OpenStage[i].Equals(info.s))
            {
                stage = false;
                break;
            }
        }
        if ((stage) && (!info.s.Equals(0)))
        {
            m_List_OpenStage.Add(info.s);
        }
        // All three ids being 0 sets the flag to 0 instead of -1; since 0 ids are never added,
        // this case changes no list.
        if ((info.c == 0) && (info.a == 0) && (info.s == 0))
        {
            m_NextChpterOpen = 0;
        }
    }

    /// <summary>
    /// 챕터 오픈 여부
    /// </summary>
    /// <param name="chapter"></param>
    /// <returns></returns>
    public bool GetStateOpenChapter(int chapter)
    {
        bool result = false;

        // Returns true on the first matching id, and false for an id not in the list, including
        // when the list is empty.
        for (int i = 0; i < m_List_OpenChapter.Count; ++i)
        {
            if (m_List_OpenChapter[i].Equals(chapter))
            {
                result = true;
                break;
            }
        }

        return result;
    }

    /// <summary>
    /// 에피소드 오픈 여부
    /// </summary>
    /// <param name="act"></param>
    /// <returns></returns>
    public bool GetStateOpenAct(int act)
    {
        bool result = false;

        for (int i = 0; i < m_List_OpenAct.Count; ++i)
        {
            if (m_List_OpenAct[i].Equals(act))
            {
                result = true;
                break;
            }
        }

        return result;
    }

    #region 임시 사용처 
    /// <summary>
    /// Unlike SetNextStageData, these add without a duplicate or zero check, so calling one twice
    /// puts the id in the list twice; the GetState queries still just return true.
    /// </summary>
    public void SetStageOpenChapter(int chapter)
    {
        m_List_OpenChapter.Add(chapter);
    }

    public void SetStageOpenAct(int act)
    {
        m_List_OpenAct.Add(act);
    }

    public void SetStageOpenStage(int stage)
    {
        m_List_OpenStage.Add(stage);
    }
    #endregion 

    /// <summary>
    /// 스테이지 오픈 여부
    /// </summary>
    /// <param name="stage"></param>
    /// <returns></returns>
    public bool GetStateOpenStage(int stage)
    {
        bool result = false;

        for (int i = 0; i < m_List_OpenStage.Count; ++i)
        {
            if (m_List_OpenStage[i].Equals(stage))
            {
                result = true;
                break;
            }
        }

        return result;
    }

    /// <summary>
    /// 스테이지 클리어 여부
    /// </summary>
    /// <param name="stage"></param>
    /// <returns></returns>
    public bool GetStateClearStage(int stage)
    {
        // Cleared stages are kept in a separate list from open stages, so a stage can be reported
        // as open but not cleared.
        bool result = false;

        for (int i = 0; i < m_List_ClearStage.Count; ++i)
        {
            if (m_List_ClearStage[i].Equals(stage))
            {
                result = true;
                break;
            }
        }

        return result;
    }

    /// <summary>
    /// 스테이지 data 대입
    /// </summary>
    /// <param name="info"></param>
    public void SetStageInfoData(StageInfo info)
    {
        // Recreates the info object only if it was nulled; otherwise the same instance is updated
        // in place.
        if(m_Stage_Info == null)
        {
            m_Stage_Info = new RecvStageInfo();
        }
        m_Stage_Info.SetData(info);
    }

    public void SetStageRewardData(StageReward info)
    {
        // Stores the reward reference as given; nothing is copied.
        m_Stage_Reward = info;
    }
    /// <summary>
    /// 스테이지 data 대입
    /// </summary>
    /// <param name="info"></param>
    public void SetSpecialStageInfoData(SpecialStageInfo info)
    {
        // Created on first use, since the constructor leaves the special stage info null.
        if (m_Special_Stage_Info == null)
        {
            m_Special_Stage_Info = new RecvSpecialStageInfo();
        }
        m_Special_Stage_Info.SetData(info);
    }

    public void SetSpecialStageRewardData(StageReward info)
    {
        m_Special_Stage_Reward = info;
    }
}
