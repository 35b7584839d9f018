/*
 * Holds the client-side copy of one player's account state: profile, currencies, stamina, PvP
 * standing, season, gold and elixir growth, ads and shop purchase limits. SetData fills the
 * profile from a full UserInfo and resets the shop lists, while the other Set methods apply
 * partial updates, most of them skipping a field whose incoming value is negative. Server times
 * arrive as Unix seconds and become UTC DateTime values; the countdown getters subtract
 * DataManager's epoch time from them and format what remains. Gold growth is configured through
 * SetData_Grow, which fills the rates before SetGrowGoldTime uses them, and CheckTerm then derives
 * how much gold has grown on the client since that server time.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RecvUserData
{
    /// <summary>
    /// Set to the local clock by SetGrowGoldTime whenever growth data is applied.
    /// </summary>
    private DateTime m_standardTime = DateTime.Now;
    /// <summary>
    /// Server time of the last growth update; CheckTerm measures elapsed growth from this point.
    /// </summary>
    private DateTime m_standardTimeSever = DateTime.Now;
    /// <summary>
    /// Refreshed to the epoch time whenever growth data is set and whenever the gold countdown
    /// string is built.
    /// </summary>
    private DateTime m_GoldCheckTime = DateTime.Now;

    public string m_ID { get; private set; }
    public int m_nUserID { get; private set; }
    public string m_strUserName { get; private set; }
    public int m_nLevel { get; private set; }
    public int m_nExp { get; private set; }
    public int m_nGold { get; private set; }
    public int m_nElixir { get; private set; }
    public int m_nCash { get; private set; }
    public int m_nStamina { get; private set; }
    public int m_nStaminaMax { get; private set; }
    public DateTime m_nStaminaLastTime { get; private set; }

    public int m_nIconNumber { get; private set; }
    public int m_nIconNation { get; private set; }
    public int m_nUsedDeck { get; private set; }
    public int m_nHonor { get; private set; }
    public int m_nGrade { get; private set; }
    public int m_nWinPoint { get; private set; }

    public int m_Essence { get; private set; }

    public int m_AlerteMission { get; private set; }

    public int m_Current_SeasonIndex { get; private set; }
    public DateTime m_SeasonEndTime { get; private set; }

    public int m_nGrowGainDuration           { get; private set; }
    public int m_nClientGrowGold             { get; private set; }
    public int m_nGrowGold                   { get; private set; }
    public int m_nGrowGoldGain               { get; private set; }
    public DateTime m_nGoldLastTime          { get; private set; }
    public DateTime m_nGoldMaxTime           { get; private set; }
    public int m_nGrowMaxGold                { get; private set; }
    /// <summary>
    /// Starts as the gain duration in SetData_Grow, then SetGrowGoldTime replaces it with the
    /// seconds elapsed since m_nGoldLastTime.
    /// </summary>
    public long m_nGoldTime                  { get; private set; }

    public int m_nGrowElixir                 { get; private set; }
    public int m_nGrowElixirGain             { get; private set; }
    public DateTime m_nElixirLastTime        { get; private set; }
    public int m_nGrowMaxElixir              { get; private set; }

    public int m_nTutorialStep { get; private set; }

    public string m_ShopDP { get; private set; }
    public int m_nAdsViewCount { get; private set; }
    public DateTime m_nAdsTime { get; private set; }

    /// <summary>
    /// Codes of shop items already bought; SetShopBuyList merges into it without duplicates and
    /// CheckShopBuy searches it.
    /// </summary>
    public List<long> m_ShopBuyList;
    /// <summary>
    /// Entries are matched on their c member; SetShopLimit replaces an entry with the same c or
    /// appends a new one.
    /// </summary>
    public List<LimitShop> m_ShopLimit;
    public List<LimitShop> m_ShopDaily;
    public List<NoticeInfo> m_NoticeList { get; private set; }
    public bool m_ViewNotice;

    /// <summary>
    /// Set to 1 by SetGrowGoldTime; no other method in this class writes it.
    /// </summary>
    public long m_serverTime;

    /// <summary>
    /// Overwrites the profile, currency and PvP fields from a full UserInfo and starts all three
    /// shop lists empty, so purchases and limits merged earlier are dropped; the stamina time is
    /// converted from Unix seconds through SetStaminaLastTime.
    /// </summary>
    public void SetData(UserInfo data)
    {
        m_ID = data.id;
        m_nUserID = data.uid;
        m_strUserName = data.name;
        m_nLevel = data.lv;
        m_nExp = data.exp;
        m_nGold = data.gold;
        m_nElixir = data.elx;
        m_nCash = data.dia;
        m_nStamina = data.st;
        m_nStaminaMax = data.stmax;

        m_nIconNumber = data.pic;
        m_nIconNation = data.na;
        m_nUsedDeck = data.deck;
        m_nHonor = data.hnr;
        m_nGrade = data.grd;
        m_nWinPoint = data.wp;

        m_Essence = data.ess;

        m_ShopBuyList = new List<long>();
        m_ShopLimit = new List<LimitShop>();
        m_ShopDaily = new List<LimitShop>();

        SetStaminaLastTime(data.sttk);
    }

    public void SetTutorialStep(int step)
    {
        m_nTutorialStep = step;
    }

    /// <summary>
    /// The caller's list reference becomes m_NoticeList, so later changes the caller makes to that
    /// list show up here too.
    /// </summary>
    public void SetNotice(List<NoticeInfo> info)
    {
        if(m_NoticeList == null)
        {
            m_NoticeList = new List<NoticeInfo>();
        }

        m_NoticeList = info;
    }

    /// <summary>
    /// A negative st or sttk leaves that part unchanged, so one packet can update the stamina value
    /// and its timer independently.
    /// </summary>
    public void SetStamina(StaminaInfo info)
    {
        if (info.st >= 0)
        {
            m_nStamina = info.st;
        }

        if(info.sttk >= 0)
        {
            SetStaminaLastTime(info.sttk);
        }
    }

    /// <summary>
    /// Each of level, exp and gold is copied only when non-negative; lv 5, exp -1, gold 300 updates
    /// level and gold and keeps the current exp.
    /// </summary>
    public void SetExpGold(User_ExpGold info)
    {
        if (info.lv >= 0)
        {
            m_nLevel = info.lv;
        }

        if (info.exp >= 0)
        {
            m_nExp = info.exp;
        }

        if (info.gold >= 0)
        {
            m_nGold = info.gold;
        }
    }

    /// <summary>
    /// Converts Unix seconds to a UTC DateTime: a value of 90 gives one minute thirty seconds past
    /// the Unix epoch.
    /// </summary>
    public void SetStaminaLastTime(long value)
    {
        m_nStaminaLastTime = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
        m_nStaminaLastTime = m_nStaminaLastTime.AddSeconds(value);
    }

    //유저이름변경
    public void SetChangeUserName(string name)
    {
        m_strUserName = name;
    }
    //유저프로필이미지변경
    public void SetChangeUserPic(UserInfo_Pic info)
    {
        m_nIconNumber = info.pic;
        m_nIconNation = info.na;
    }

    public void SetChangeUserNation(int pic)
    {
        m_nIconNation = pic;
    }

    public void SetChangeUserUseDeck(int deckID)
    {
        m_nUsedDeck = deckID;
    }

    public void SetExp(User_LevelExp info)
    {
        if(info.lv >= 0)
        {
            m_nLevel = info.lv;
        }

        if (info.exp >= 0)
        {
            m_nExp = info.exp;
        }
    }

    /// <summary>
    /// A negative amount is ignored, so the stored gold never takes a negative value through this
    /// setter; SetElixir below follows the same rule.
    /// </summary>
    public void SetGold(int gold)
    {
        if(gold >= 0)
        {
            m_nGold = gold;
        }
    }

    public void SetElixir(int elixir)
    {
        if(elixir >= 0)
        {
            m_nElixir = elixir;
        }
    }

    /// <summary>
    /// Unlike SetUserProperty, this stores the value with no check, so a negative honor value is
    /// kept.
    /// </summary>
    public void SetHonorPoint(int honorPoint)
    {
        m_nHonor = honorPoint;
    }

    /// <summary>
    /// Replaces honor, grade and win point together, without the non-negative check the other
    /// setters use.
    /// </summary>
    public void RefreshPVPInfo(PvpInfo info)
    {
        m_nHonor = info.hnr;
        m_nGrade = info.grd;
        m_nWinPoint = info.wp;
    }

    /// <summary>
    /// Applies a currency packet field by field: gold, elx, dia (into m_nCash), hnr and ess are
    /// each stored only when the incoming value is zero or more.
    /// </summary>
    public void SetUserProperty(User_Property info)
    {
        if (info.gold >= 0)
        {
            m_nGold = info.gold;
        }

        if (info.elx >= 0)
        {
            m_nElixir = info.elx;
        }

        if (info.dia >= 0)
        {
            m_nCash = info.dia;
        }

        if (info.hnr >= 0)
        {
            m_nHonor = info.hnr;
        }

        if(info.ess >= 0)
        {
            m_Essence = info.ess;
        }

    }

    public void SetAlertMission(int count)
    {
        if(count >= 0)
        {
            m_AlerteMission = count;
        }
    }

    public void SetCurrentSeasonIndex(int index)
    {
        if (index >= 0)
        {
            m_Current_SeasonIndex = index;
        }
    }

    /// <summary>
    /// Converts Unix seconds to UTC and then moves the result 8 hours earlier before storing it;
    /// GetSeasonEndTime counts down to this value.
    /// </summary>
    public void SetSeasonEndTime(int tick)
    {
        m_SeasonEndTime = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds(tick).AddHours(-8);
    }

    /// <summary>
    /// Counts down to the next 08:00 on the current UTC date, measured against DataManager's epoch
    /// time; if that moment has already passed, the target moves one day later. Only the largest
    /// non-zero unit is shown, truncated: 3 hours 40 minutes left formats the hour text with 3.
    /// </summary>
    public string GetMissionDailyEndTime()
    {
        string str = string.Empty;
        // Built with DateTimeKind.Unspecified; DateTime subtraction ignores Kind, so the
        // comparison below uses the raw clock values.
        DateTime endTime = new DateTime(System.DateTime.UtcNow.Year, System.DateTime.UtcNow.Month, System.DateTime.UtcNow.Day, 8, 0, 0);
        TimeSpan timeSpan = endTime.Subtract(DataManager.Instance.m_RecvSystemData.GetEpochtime());

        if (timeSpan.TotalSeconds < 0)
        {
            endTime = endTime.AddDays(1);
            timeSpan = endTime.Subtract(DataManager.Instance.m_RecvSystemData.GetEpochtime());
        }

        if (timeSpan.Days > 0)
        {
            str = string.Format(LocalizationManager.Instance.GetTextValue(9910400, LanguageDefine.Type.Common, LanguageDefine.StringType.name), timeSpan.Days);
        }
        else if (timeSpan.Hours > 0)
        {
            str = string.Format(LocalizationManager.Instance.GetTextValue(9910401, LanguageDefine.Type.Common, LanguageDefine.StringType.name), timeSpan.Hours);
        }
        else if (timeSpan.Minutes > 0)
        {
            str = string.Format(LocalizationManager.Instance.GetTextValue(9910402, LanguageDefine.Type.Common, LanguageDefine.StringType.name), timeSpan.Minutes);
        }
        else
        {
            str = string.Format(LocalizationManager.Instance.GetTextValue(9910403, LanguageDefine.Type.Common, LanguageDefine.StringType.name), timeSpan.Seconds);
        }

        return str;
    }

    /// <summary>
    /// Uses the same unit selection as GetMissionDailyEndTime but against m_SeasonEndTime, with no
    /// rollover; once the end time has passed, every component is zero or negative, so the seconds
    /// branch formats a value of zero or below.
    /// </summary>
    public string GetSeasonEndTime()
    {
        string str = string.Empty;
        TimeSpan timeSpan = m_SeasonEndTime.Subtract(DataManager.Instance.m_RecvSystemData.GetEpochtime());

        if (timeSpan.Days > 0)
        {
            str = string.Format(LocalizationManager.Instance.GetTextValue(9910400, LanguageDefine.Type.Common, LanguageDefine.StringType.name), timeSpan.Days);
        }
        else if (timeSpan.Hours > 0)
        {
            str = string.Format(LocalizationManager.Instance.GetTextValue(9910401, LanguageDefine.Type.Common, LanguageDefine.StringType.name), timeSpan.Hours);
        }
        else if (timeSpan.Minutes > 0)
        {
            str = string.Format(LocalizationManager.Instance.GetTextValue(9910402, LanguageDefine.Type.Common, LanguageDefine.StringType.name), timeSpan.Minutes);
        }
        else
        {
            str = string.Format(LocalizationManager.Instance.GetTextValue(9910403, LanguageDefine.Type.Common, LanguageDefine.StringType.name), timeSpan.Seconds);
        }

        return str;
    }

    /// <summary>
    /// Growth data is applied only when gmx is positive; otherwise every growth field keeps its
    /// previous value. The rates and caps are assigned before SetGrowGoldTime because that method
    /// computes with them, and the client-side grown gold is reset to 0 for the new baseline.
    /// </summary>
    public void SetData_Grow(GrowInfo data)
    {
        if(data.gmx > 0)
        {
            m_nClientGrowGold       = 0;

            m_nGrowGainDuration     = data.gdr;
            m_nGrowGold             = data.gold;
            m_nGrowGoldGain         = data.ggn;
            m_nGrowMaxGold          = data.gmx;
            m_nGoldTime             = data.gdr;
            SetGrowGoldTime(data.gup);

            m_nGrowElixir           = data.elx;
            m_nGrowElixirGain       = data.egn;
            m_nGrowMaxElixir        = data.emx;
        }
    }

    /// <summary>
    /// Refreshes m_nClientGrowGold through CheckTerm, then formats the time left until gold reaches
    /// its cap with two units of two digits each: 1 day 5 hours gives "01d 05h", 4 minutes 7
    /// seconds gives "04m 07s".
    /// </summary>
    public string GetGoldGrowTime_String()
    {
        CheckTerm();

        TimeSpan timeSpan = m_nGoldMaxTime.Subtract(DataManager.Instance.m_RecvSystemData.GetEpochtime());
        m_GoldCheckTime = DataManager.Instance.m_RecvSystemData.GetEpochtime();

        string str = string.Empty;
        if (timeSpan.Days > 0)
        {
            str = string.Format("{0:00}d {1:00}h", timeSpan.Days, timeSpan.Hours);
        }
        else if (timeSpan.Hours > 0)
        {
            str = string.Format("{0:00}h {1:00}m", timeSpan.Hours, timeSpan.Minutes);
        }
        else if (timeSpan.Minutes > 0)
        {
            str = string.Format("{0:00}m {1:00}s", timeSpan.Minutes, timeSpan.Seconds);            
        }
        else
        {
            str = string.Format("{0:00}s", timeSpan.Seconds);
        }

        return str;
    }

    /// <summary>
    /// Takes the server's gold update time in Unix seconds, works back to the moment growth would
    /// have started from zero, and then works forward to the moment it reaches the cap.
    /// </summary>
    public void SetGrowGoldTime(long value)
    {
        // Seconds needed to grow the current gold, in int arithmetic that truncates: with duration
        // 60, gold 30 and gain 10, 60*30/10 = 180, so a value of 1000 gives a last time of 820.
        long longvalue = ((long)value - m_nGrowGainDuration * m_nGrowGold / m_nGrowGoldGain);

        m_standardTimeSever = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds(value);
        m_nGoldLastTime     = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds(longvalue);
        m_standardTime      = DateTime.Now;

        m_GoldCheckTime = DataManager.Instance.m_RecvSystemData.GetEpochtime();

        // Seconds from empty to the cap; continuing the example with a cap of 100, 60*100/10 =
        // 600, so the cap is reached at 1420 Unix seconds.
        long maxTimesecond      = (m_nGrowGainDuration * m_nGrowMaxGold / m_nGrowGoldGain);
        m_nGoldMaxTime          = new DateTime(m_nGoldLastTime.Ticks, DateTimeKind.Utc).AddSeconds(maxTimesecond);

        // Seconds elapsed from m_nGoldLastTime to the current epoch time, both taken from tick
        // counts.
        m_nGoldTime = (long)(TimeSpan.FromTicks(DataManager.Instance.m_RecvSystemData.GetEpochtime_Ticks()).TotalSeconds
                        - TimeSpan.FromTicks(m_nGoldLastTime.Ticks).TotalSeconds);

        m_serverTime            = 1;
    }

    /// <summary>
    /// Turns the seconds since the last server growth time into whole gain intervals: 185 seconds
    /// with duration 60 and gain 10 gives (int)(3.08) = 3 intervals, so 30 gold. The cast truncates
    /// before the multiplication, so a partial interval adds nothing.
    /// </summary>
    public void CheckTerm()
    {
        double term = (DataManager.Instance.m_RecvSystemData.GetEpochtime() - m_standardTimeSever).TotalSeconds;
        m_nClientGrowGold = (int)(term / m_nGrowGainDuration) * m_nGrowGoldGain;
    }

    /// <summary>
    /// Uses the same Unix-seconds to UTC conversion as the stamina time.
    /// </summary>
    public void SetGrowElixirTime(long value)
    {
        m_nElixirLastTime = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
        m_nElixirLastTime = m_nElixirLastTime.AddSeconds(value);
    }

    /// <summary>
    /// Adds each incoming code that is not yet present; codes appended earlier in the same call are
    /// checked too, so duplicates in the input collapse to one entry. The item list must not be
    /// null.
    /// </summary>
    public void SetShopBuyList(List<long> item)
    {
        if (m_ShopBuyList == null)
        {
            m_ShopBuyList = new List<long>();
        }

        bool isSet = false;
        for (int i = 0; i < item.Count; i++)
        {
            isSet = false;
            for(int j = 0; j < m_ShopBuyList.Count; j++)
            {
                if(m_ShopBuyList[j].Equals(item[i]))
                {
                    m_ShopBuyList[j] = item[i];
                    isSet = true;
                    break;
                }
            }
            if (isSet.Equals(false))
                m_ShopBuyList.Add(item[i]);
        }        
    }

    /// <summary>
    /// Merges on c: an entry with the same c is replaced by the incoming one, otherwise the
    /// incoming one is appended; when two incoming entries share a c, the later one wins.
    /// </summary>
    public void SetShopLimit(List<LimitShop> limit)
    {
        if (m_ShopLimit == null)
        {
            m_ShopLimit = new List<LimitShop>();
        }

        bool isSet = false;

        for (int i = 0; i < limit.Count; i++)
        {
            isSet = false;
            for (int j = 0; j < m_ShopLimit.Count; j++)
            {
                if (m_ShopLimit[j].c.Equals(limit[i].c))
                {
                    m_ShopLimit[j] = limit[i];
                    isSet = true;
                    break;
                }
            }
            if (isSet.Equals(false))
            {
                m_ShopLimit.Add(limit[i]);
            }
        }

    }

    /// <summary>
    /// Uses the same merge as SetShopLimit, applied to the daily list.
    /// </summary>
    public void SetShopDaily(List<LimitShop> limit)
    {
        if (m_ShopDaily == null)
        {
            m_ShopDaily = new List<LimitShop>();
        }

        bool isSet = false;

        for (int i = 0; i < limit.Count; i++)
        {
            isSet = false;
            for (int j = 0; j < m_ShopDaily.Count; j++)
            {
                if (m_ShopDaily[j].c.Equals(limit[i].c))
                {
                    m_ShopDaily[j] = limit[i];
                    isSet = true;
                    break;
                }
            }
            if (isSet.Equals(false))
            {
                m_ShopDaily.Add(limit[i]);
            }
        }
    }

    public void SetShopDP(string dp)
    {
        m_ShopDP = dp;
    }

    /// <summary>
    /// Linear search; m_ShopBuyList must already exist, and SetData or SetShopBuyList creates it.
    /// </summary>
    public bool CheckShopBuy(long code)
    {
        bool result = false;

        for (int i = 0; i < m_ShopBuyList.Count; i++)
        {
            if(m_ShopBuyList[i].Equals(code))
            {
                result = true;
                break;
            }
        }

        return result;
    }

    /// <summary>
    /// Checks the first entry whose c equals the code and returns true only when its b is at least
    /// count; a code with no entry returns false. With b 3, count 2 gives true and count 4 gives
    /// false.
    /// </summary>
    public bool CheckLimitShop(long code, int count)
    {
        bool result = false;

        for (int i = 0; i < m_ShopLimit.Count; i++)
        {
            if (m_ShopLimit[i].c == code)
            {
                if (m_ShopLimit[i].b >= count)
                    result = true;
                break;
            }
        }

        return result;
    }

    /// <summary>
    /// Returns b of the first matching entry, or 0 when the code has no entry, so a missing item
    /// and a stored 0 read the same.
    /// </summary>
    public int CheckLimitItemCount(long code)
    {
        int count = 0;

        for (int i = 0; i < m_ShopLimit.Count; i++)
        {
            if (m_ShopLimit[i].c == code)
            {
                count = m_ShopLimit[i].b;
                break;
            }
        }
        return count;
    }

    public int CheckDailyItemCount(long code)
    {
        int count = 0;

        for (int i = 0; i < m_ShopDaily.Count; i++)
        {
            if (m_ShopDaily[i].c == code)
            {
                count = m_ShopDaily[i].b;
                break;
            }
        }
        return count;
    }
    
    /// <summary>
    /// For steps 0 and 1 only, rebuilds the profile from a fresh UserInfo with a localized name,
    /// level 1, deck 1 and a fixed picture number. Because this goes through SetData, every other
    /// field takes the value a new UserInfo holds and the shop lists are emptied.
    /// </summary>
    public void SetTutorialData(int step)
    {
        if (step.Equals(0) || step.Equals(1))
        {
            UserInfo userInfo = new UserInfo();
            userInfo.name = LocalizationManager.Instance.GetTextValue(9990001, LanguageDefine.Type.Common, LanguageDefine.StringType.name);
            userInfo.lv = 1;
            userInfo.deck = 1;
            userInfo.pic = 9200015;

            SetData(userInfo);
        }
    }

    /// <summary>
    /// Stores the view count and converts nt from Unix seconds into the next ads time.
    /// </summary>
    public void SetAdsInfo(AdsView info)
    {
        m_nAdsViewCount = info.vc;
        SetAdsTime(info.nt);
    }

    public void SetAdsTime(long value)
    {
        m_nAdsTime = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds(value);
    }

    /// <summary>
    /// Formats the time left until m_nAdsTime in the same two-unit form as the gold countdown.
    /// </summary>
    public string GetAdvTime_String()
    {
        TimeSpan timeSpan = m_nAdsTime - DataManager.Instance.m_RecvSystemData.GetEpochtime();
        string str = string.Empty;
        if (timeSpan.Days > 0)
        {
            str = string.Format("{0:00}d {1:00}h", timeSpan.Days, timeSpan.Hours);
        }
        else if (timeSpan.Hours > 0)
        {
            str = string.Format("{0:00}h {1:00}m", timeSpan.Hours, timeSpan.Minutes);
        }
        else if (timeSpan.Minutes > 0)
        {
            str = string.Format("{0:00}m {1:00}s", timeSpan.Minutes, timeSpan.Seconds);
        }
        else
        {
            str = string.Format("{0:00}s", timeSpan.Seconds);
        }

        return str;
    }

    /// <summary>
    /// Returns true only once the current epoch time is strictly later than m_nAdsTime, with both
    /// compared as seconds derived from tick counts; at exactly equal times it returns false.
    /// </summary>
    public bool CheckAdsTime()
    {
        if(TimeSpan.FromTicks(DataManager.Instance.m_RecvSystemData.GetEpochtime_Ticks()).TotalSeconds
            > TimeSpan.FromTicks(m_nAdsTime.Ticks).TotalSeconds)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
}
