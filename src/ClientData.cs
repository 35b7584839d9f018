using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Client Data 
/// </summary>
public class RecvAttendanceData
{
    /// <summary>
    /// Kept sorted with Sort_Attendance after every change. m_Index is the read cursor used by
    /// GetData.
    /// </summary>
    public List<RecvAttendanceInfo> m_AttendanceList = null;

    public int m_NewssGrade;
    int m_Index;

    public RecvAttendanceData()
    {
        m_AttendanceList = new List<RecvAttendanceInfo>();
    }
    /// <summary>
    /// Adds one entry and resorts without moving the cursor. An entry that sorts before the cursor
    /// therefore shifts which entry GetData returns next.
    /// </summary>
    public void SetData(RecvAttendanceInfo info)
    {
        if(m_AttendanceList == null)
        {
            m_AttendanceList = new List<RecvAttendanceInfo>();
            m_Index = 0;
        }
        m_AttendanceList.Add(info);
        m_AttendanceList.Sort(new Sort.Sort_Attendance());
    }
    public void SetData(AttendanceInfo info)
    {
        if(m_AttendanceList == null)
        {
            m_AttendanceList = new List<RecvAttendanceInfo>();
            m_Index = 0;
        }

        m_AttendanceList.Add(new RecvAttendanceInfo(info));
        m_AttendanceList.Sort(new Sort.Sort_Attendance());
    }

    /// <summary>
    /// Replaces the whole list and rewinds the cursor, so GetData starts again from the first entry
    /// in sort order.
    /// </summary>
    public void SetData(List<AttendanceInfo> list, int newssGrade)
    {
        m_NewssGrade = newssGrade;
        m_Index = 0;
        if (m_AttendanceList == null)
           m_AttendanceList = new List<RecvAttendanceInfo>();
        m_AttendanceList.Clear();

        for (int i = 0; i < list.Count; i++)
        {
            m_AttendanceList.Add(new RecvAttendanceInfo(list[i]));
        }
        
        m_AttendanceList.Sort(new Sort.Sort_Attendance());
    }
    /// <summary>
    /// Returns each entry once, in sort order, and marks it viewed. Returns null after every entry
    /// has been returned.
    /// </summary>
    public RecvAttendanceInfo GetData()
    {
        RecvAttendanceInfo info = null;
        if(m_AttendanceList.Count > m_Index)
        {
            info = m_AttendanceList[m_Index];
            info.SetViewAttendance(true);
            m_Index++;
        }

        return info;
    }
}
public class RecvAttendanceInfo
{
    public int m_nCode { get; private set; }
    public int m_nCurrentOrder { get; private set; }
    public int m_nRewardCode { get; private set; }
    public bool m_bViewState { get; private set; }

    public int m_SortOreder { get; private set; }
    public RecvAttendanceInfo(AttendanceInfo info)
    {
        m_nCode = info.c;
        m_nCurrentOrder = info.o;
        m_nRewardCode = info.r;
        m_bViewState = false;

        attendanceInfo att = null;
        // If the code is missing from the table, the sort order stays 0.
        if(TableManager.Get().m_attendanceInfoTable.GetData(m_nCode,out att))
        {
            m_SortOreder = att.order;
        }
    }

    public void SetViewAttendance(bool state)
    {
        m_bViewState = state;
    }
}

public class RecvCrestData
{
    public List<RecvCrestInfo> m_ListRecvCrestInfo;
    public RecvCrestData()
    {
        m_ListRecvCrestInfo = new List<RecvCrestInfo>();
    }
    public void SetListRecvCrestInfo(RecvCrestInfo data)
    {
        if (m_ListRecvCrestInfo == null)
        {
            m_ListRecvCrestInfo = new List<RecvCrestInfo>();
        }
        m_ListRecvCrestInfo.Add(data);
    }

    public List<RecvCrestInfo> GetListRecvCrestInfo()
    {
        return m_ListRecvCrestInfo;
    }
    /// <summary>
    /// Returns null for an index past the end; a negative index throws.
    /// </summary>
    public RecvCrestInfo GetListRecvCrestInfo(int index)
    {
        if (m_ListRecvCrestInfo.Count > index)
            return m_ListRecvCrestInfo[index];
        else
            return null;
    }
    /// <summary>
    /// Appends without clearing, so calling this twice leaves every entry in the list twice.
    /// </summary>
    public void SetData(List<RuneTableInfo> list)
    {
        for (int i = 0; i < list.Count; ++i)
        {
            RecvCrestInfo recvCrestInfo = new RecvCrestInfo(list[i]);
            m_ListRecvCrestInfo.Add(recvCrestInfo);
        }
    }

    public RecvCrestInfo GetRecvCrestInfo(long rtID)
    {
        RecvCrestInfo targetData = null;
        for (int i = 0; i < m_ListRecvCrestInfo.Count; ++i)
        {
            if (m_ListRecvCrestInfo[i].m_nRuneTableID == rtID)
            {
                targetData = m_ListRecvCrestInfo[i];
                break;
            }
        }
        return targetData;
    }


    /// <summary>
    /// Wraps around, so the first entry yields the last. An unknown id leaves index at 0 and
    /// returns the first entry. An empty list throws.
    /// </summary>
    public RecvCrestInfo GetListRecvCrestInfo_Prev(long rtID)
    {
        int index = 0;
        for (int i = 0; i < m_ListRecvCrestInfo.Count; ++i)
        {
            if (m_ListRecvCrestInfo[i].m_nRuneTableID == rtID)
            {
                index = i - 1;
                break;
            }
        }

        if (index >= 0)
            return m_ListRecvCrestInfo[index];
        else
            return m_ListRecvCrestInfo[m_ListRecvCrestInfo.Count - 1];
    }
    /// <summary>
    /// Wraps around, so the last entry yields the first. An unknown id returns the entry at index
    /// 0.
    /// </summary>
    public RecvCrestInfo GetListRecvCrestInfo_Next(long rtID)
    {
        int index = 0;
        for (int i = 0; i < m_ListRecvCrestInfo.Count; ++i)
        {
            if (m_ListRecvCrestInfo[i].m_nRuneTableID == rtID)
            {
                index = i + 1;
                break;
            }
        }

        if (m_ListRecvCrestInfo.Count > index)
            return m_ListRecvCrestInfo[index];
        else
            return m_ListRecvCrestInfo[0];
    }

    public void CheckIsUse()
    {
        for (int i = 0; i < m_ListRecvCrestInfo.Count; ++i)
        {
            // m_nUsedDeck counts from 1 while the deck list counts from 0; for example, deck 1
            // maps to index 0.
            int useDeck = DataManager.Instance.m_RecvUserData.m_nUsedDeck;
            --useDeck;
            RecvDeckInfo recvDeckInfo = DataManager.Instance.m_RecvDeckData.GetListRecvDeckInfo(useDeck);
            if (recvDeckInfo != null)
            {
            }
        }
    }


    public int GetListRecvCrestInfoCount()
    {
        return m_ListRecvCrestInfo.Count;
    }

    public void SetSort_Attack()
    {
        m_ListRecvCrestInfo.Sort(new Sort.Sort_Crest(Sort.Type.Attack, false));
    }

    public void SetSort_Type()
    {
        m_ListRecvCrestInfo.Sort(new Sort.Sort_Crest(Sort.Type.AttackType, false));
    }

    public void SetSort_Class()
    {
        m_ListRecvCrestInfo.Sort(new Sort.Sort_Crest(Sort.Type.Class, false));

    }

    public void SetSort_Enchant()
    {
        m_ListRecvCrestInfo.Sort(new Sort.Sort_Crest(Sort.Type.Enchant, false));
    }
}
