/*
 * Keeps the server's special stage entry (unlock code, ticket count, gold and exp rewards, and
 * step list) along with the stage table row for that code.
 */
using System.Collections.Generic;
using UnityEngine;
public class RecvSpecialStageInfo
{
    stageInfo m_TableData;
    public int m_nCode { get; private set; } // 해금 코드

    public long m_nSquid { get; private set; } // 입장권

    public int m_nRewardGold { get; private set; } // 보상 골드

    public int m_nRewardExp { get; private set; } // 보상 경험

    public List<SpecialStageStep> m_List_Step { get; private set; }

    public RecvSpecialStageInfo()
    {
        m_List_Step = new List<SpecialStageStep>();
    }
    public void SetData(SpecialStageInfo info)
    {
        if (m_List_Step == null)
        {
            m_List_Step = new List<SpecialStageStep>();
        }
        m_nCode = info.cd;
        m_nSquid = info.sq;
        m_nRewardGold = info.rg;
        m_nRewardExp = info.re;
        // The packet's list reference replaces the one built in the constructor, so later edits
        // through either reference are shared.
        m_List_Step = info.sts;
        TableManager.Get().m_StageInfoTable.GetData(m_nCode, out m_TableData);
    }
}
