using System;
using UnityEngine.SocialPlatforms.GameCenter;
using ZALRANEX.JSON;

using UnityEngine;
public class RecvSystemData
{
    public DateTime m_DataTimeEpochtime { get; private set; } // 서버 타임

    public DateTime m_ClientTimeEpochtime { get; private set; }

    public int m_nSeqID { get; private set; }

    public int m_nAlert { get; private set; } 

    /// <summary>
    /// st is epoch seconds. The receive moment is also recorded so server time can be projected
    /// forward.
    /// </summary>
    public void SetData(RecvSystemInfo data)
    {        
        SetEpochtime(data.st);
        m_nAlert = data.at;
        m_nSeqID = data.sq;
    }

    /// <summary>
    /// JSONObject에 대한 Setdata()
    /// RecvSystemInfo에 stick, alert, seq가 각각 말줄임 돼서 옴
    /// 무조건 city에서 옴
    /// </summary>
    /// <param name="data"></param>
    public void SetData(JSONObject data)
    {
        SetEpochtime((long)data.GetNumber("stick"));
        m_nAlert = (int)data.GetNumber("alert");
        m_nSeqID = (int)data.GetNumber("seq");
    }

    public void SetEpochtime(long value)
    {
        m_DataTimeEpochtime = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds(value);
        m_ClientTimeEpochtime = DateTime.UtcNow;
    }

    /// <summary>
    /// Server time plus the UTC time elapsed since the last sync, which stays correct if the device
    /// clock is off by a fixed amount.
    /// </summary>
    public DateTime GetEpochtime()
    {
        TimeSpan elapsed = DateTime.UtcNow - m_ClientTimeEpochtime;
        DateTime newTime = m_DataTimeEpochtime + elapsed;

        return newTime;
    }

    public long GetEpochtime_Ticks()
    {
        return GetEpochtime().Ticks;
    }

    /// <summary>
    /// Pre-increments, so each call returns the next sequence number and advances the stored one.
    /// </summary>
    public int GetServerCallSeqID()
    {
        return ++m_nSeqID;
    }

    /// <summary>
    /// Returns the combined flags without storing them; m_nAlert does not change.
    /// </summary>
    public int SetAlertType(int type)
    {
        return m_nAlert | type;
    }

    public void SetSeqID(int id)
    {
        m_nSeqID = id;
    }

    public long GetClientTick()
    {
        DateTime standardTime = new DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc);

        // DateTime.UtcNow has Utc kind, matching the epoch, so the result is
        // UTC epoch seconds regardless of the local time zone.
        TimeSpan epochTimeSpan = DateTime.UtcNow.Subtract(standardTime);

        return Convert.ToInt64(epochTimeSpan.TotalSeconds);
    }
}
