using System.Collections.Generic;
using UnityEngine;

/// 스테이지 정보
/// <summary>
/// 스테이저 정보 받아온거 저장하는 클래스
/// </summary>
public class RecvStageInfo
{
    public int m_nCode { get; private set; } // 해금 코드

    public long m_nSquid { get; private set; } // 입장권 

    public int m_nRewardGold { get; private set; } // 보상 골드 

    public int m_nRewardExp { get; private set; } // 보상 경험

    //게임내 스테이지 진행상황
    public List<StageStep> m_List_Step { get; private set; } // 목록

    stageInfo m_TableData;
    public RecvStageInfo()
    {
        m_List_Step = new List<StageStep>();
    }

    /// <summary>
    /// Same shape as the special stage holder: the step list is taken by reference, and cd selects
    /// the table row in m_TableData.
    /// </summary>
    public void SetData(StageInfo info)
    {
        if(m_List_Step == null)
        {
            m_List_Step = new List<StageStep>();
        }
        m_nCode = info.cd;
        m_nSquid = info.sq;
        m_nRewardGold = info.rg;
        m_nRewardExp = info.re;

        //게임내 스테이지 실시간 진행상황
        m_List_Step = info.sts;

        TableManager.Get().m_StageInfoTable.GetData(m_nCode, out m_TableData);
    }
}
