/*
 * Represents one supply slot with a countdown. On construction or refresh it turns the slot's
 * remaining seconds into an absolute expiry time and finds the matching supply table row. GetTime
 * and GetPercent later derive the display string and the progress fraction from that expiry and
 * row. GetTime also rewrites m_Duration with the seconds left, so GetPercent reflects the latest
 * GetTime call rather than the moment of refresh.
 */
using System;
using UnityEngine;

public class RecvSupplyInfo
{
    public int m_SlotID { get; private set; }

    public int m_SlotType { get; private set; }

    public int m_ItemID { get; private set; }

    public double m_Duration { get; private set; }

    public TimeSpan m_TimeSpan;//남은 시간

    /// <summary>
    /// Absolute expiry time, equal to DateTime.Now plus the slot's duration; the countdown is
    /// measured against it.
    /// </summary>
    private DateTime m_DateTime; //남은 시간 계산

    private normalListInfo m_NormalInfoTable; //테이블 참조

    private heroListInfo m_HeroInfoTable; //테이블 참조

    public RecvSupplyInfo(SupplySlot slot)
    {
        m_SlotID = slot.s;
        m_SlotType = slot.t;
        m_ItemID = slot.r;
        m_Duration = slot.d;

        // Example: d = 90 sets the expiry 90 seconds from now, and m_TimeSpan starts at about 90
        // seconds.
        m_DateTime = DateTime.Now.AddSeconds(m_Duration);
        m_TimeSpan = m_DateTime - DateTime.Now;

        if (m_SlotType.Equals((int)SupplySlotType.Hero))
        {
            // Table ids are probed from 1 up to the row count, stopping at the row whose reward
            // equals the item id; with no match, the field keeps whatever the final GetData call
            // returned. Only the field for this slot's type is set.
            for (int i = 0; i < TableManager.Get().m_HeroSupplyInfotable.dataMap.Count; ++i)
            {
                TableManager.Get().m_HeroSupplyInfotable.GetData(i + 1, out m_HeroInfoTable);
                if (m_HeroInfoTable != null)
                {
                    if (m_HeroInfoTable.reward.Equals(m_ItemID))
                    {
                        break;
                    }
                }
            }
        }
        else
        {
            for (int i = 0; i < TableManager.Get().m_NormalSupplyInfoTable.dataMap.Count; ++i)
            {
                TableManager.Get().m_NormalSupplyInfoTable.GetData(i + 1, out m_NormalInfoTable);
                if (m_NormalInfoTable != null)
                {
                    if (m_NormalInfoTable.reward.Equals(m_ItemID))
                    {
                        break;
                    }
                }
            }
        }

    }

    /// <summary>
    /// Sets only the four raw values: no expiry is computed and no table row is found, so
    /// m_DateTime keeps its default and GetPercent returns 0.
    /// </summary>
    public RecvSupplyInfo(int slotID, int slotType, int itemID, int d)
    {
        m_SlotID = slotID;
        m_SlotType = slotType;
        m_ItemID = itemID;
        m_Duration = d;
    }

    /// <summary>
    /// item창 refresh로 info 갱신
    /// </summary>
    /// <param name="slot"></param>
    public void RefreshData(SupplySlot slot)
    {
        // Repeats the constructor's work, restarting the countdown from the new duration.
        m_SlotID = slot.s;
        m_SlotType = slot.t;
        m_ItemID = slot.r;
        m_Duration = slot.d;

        m_DateTime = DateTime.Now.AddSeconds(m_Duration);
        m_TimeSpan = m_DateTime - DateTime.Now;

        if (m_SlotType.Equals((int)SupplySlotType.Hero))
        {
            for (int i = 0; i < TableManager.Get().m_HeroSupplyInfotable.dataMap.Count; ++i)
            {
                TableManager.Get().m_HeroSupplyInfotable.GetData(i + 1, out m_HeroInfoTable);

                if (m_HeroInfoTable != null)
                {
                    if (m_HeroInfoTable.reward.Equals(m_ItemID))
                    {
                        break;
                    }
                }
            }
        }
        else
        {
            for (int i = 0; i < TableManager.Get().m_NormalSupplyInfoTable.dataMap.Count; ++i)
            {
                TableManager.Get().m_NormalSupplyInfoTable.GetData(i + 1, out m_NormalInfoTable);
                if (m_NormalInfoTable != null)
                {
                    if (m_NormalInfoTable.reward.Equals(m_ItemID))
                    {
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// SupplyItem 남은 시간 calc
    /// </summary>
    /// <returns></returns>
    public string GetTime()
    {
        m_TimeSpan = m_DateTime - DateTime.Now;
        m_Duration = m_TimeSpan.TotalSeconds;
        string time = string.Empty;

        // Expired slots show 00:00 with no localized suffix.
        if (m_Duration <= 0)
        {
            time = "00:00";
            return time;
        }

        // The largest non-zero unit picks the format. Example: 3725 seconds left gives Hours 1,
        // Minutes 2 and Seconds 5, so the result is "01:02:05" followed by the localized text.
        if (m_TimeSpan.Days > 0)
        {
            time = string.Format("{0:00}:{1:00}:{2:00}:{3:00} {4}", m_TimeSpan.Days, m_TimeSpan.Hours, m_TimeSpan.Minutes, m_TimeSpan.Seconds,LocalizationManager.Instance.GetTextValue(9910201,LanguageDefine.Type.Common,LanguageDefine.StringType.name));
        }
        else if (m_TimeSpan.Hours > 0)
        {
            time = string.Format("{0:00}:{1:00}:{2:00} {3}", m_TimeSpan.Hours, m_TimeSpan.Minutes, m_TimeSpan.Seconds,LocalizationManager.Instance.GetTextValue(9910201,LanguageDefine.Type.Common,LanguageDefine.StringType.name));
        }
        else if (m_TimeSpan.Minutes > 0)
        {
            time = string.Format("{0:00}:{1:00} {2}", m_TimeSpan.Minutes, m_TimeSpan.Seconds,LocalizationManager.Instance.GetTextValue(9910201,LanguageDefine.Type.Common,LanguageDefine.StringType.name));
        }
        else
        {
            time = string.Format("{0:00} {1}", m_TimeSpan.Seconds,LocalizationManager.Instance.GetTextValue(9910201,LanguageDefine.Type.Common,LanguageDefine.StringType.name));
        }

        return time;
    }

    /// <summary>
    /// SupplyItem gauge calc
    /// </summary>
    /// <returns></returns>
    public double GetPercent()
    {
        double percent = 0;

        if (m_SlotType.Equals((int)SupplySlotType.Hero))
        {
            if (m_HeroInfoTable != null)
            {
                // Remaining seconds divided by the table row's full duration, so 1800 left of 3600
                // gives 0.5; with no table row the result is 0.
                percent = m_Duration / m_HeroInfoTable.duration;
            }
        }
        else
        {
            if (m_NormalInfoTable != null)
            {
                percent = m_Duration / m_NormalInfoTable.duration;
            }
        }
        return percent;
    }
}
