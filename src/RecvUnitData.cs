/*
 * Holds the client-side data for owned units and units under upgrade. RecvUnitInfo wraps one unit
 * code with its count and flags, and looks up its table row plus its active and passive skill rows
 * from TableManager when built or on RefreshUnitInfo; its getters read that row and fall back to 0
 * or an empty string when no row was found. RecvUnitData keeps the owned list and the upgrade
 * list, fills them from incoming codes or upgrade records, and offers lookup, wrap-around
 * neighbour navigation and sorting. It also marks the units used by the current deck. Each upgrade
 * entry is mirrored to OptionManager under index-numbered keys that are renumbered on removal so
 * they stay aligned with list positions, and RecvUpgradeUnitInfo re-derives remaining time from
 * the clock each time it is asked.
 */
using UnityEngine;
using System.Collections.Generic;

public class RecvUnitInfo
{
    public long m_nCode { get; private set; }
    public int m_nCount { get; private set; }
    public bool m_Is_New { get; private set; }
    public bool m_Is_Use { get; private set; }
    public bool m_Is_Have { get; private set; }

    /// <summary>
    /// Table row for m_nCode, or null when the lookup found nothing; nearly every getter below
    /// checks this field before reading it. It is publicly assignable, so replacing it outside
    /// RefreshUnitInfo leaves the skill fields describing the old row.
    /// </summary>
    public unitInfo m_TableData;

    public skillInfo m_ActiveSkillInfo { get; private set; }
    /// <summary>
    /// Holds one entry per element of the row's passiveSkill list, in table order. The
    /// parameterless constructor leaves this null, so only the code-taking constructors and
    /// RefreshUnitInfo guarantee a list.
    /// </summary>
    public List<skillInfo> m_List_PassiveSkillInfo { get; private set; }

    /// <summary>
    /// Produces an empty placeholder: no table lookup happens, so both skill fields and the passive
    /// list stay null and every table-backed getter returns its fallback.
    /// </summary>
    public RecvUnitInfo()
    {
        m_nCode = 0;
        m_nCount = 0;

        m_TableData = null;
    }

    /// <summary>
    /// Owned-unit constructor with a fixed starting count of 5. New and use flags start false. The
    /// table row is read first, and skill rows are looked up only when that row exists.
    /// </summary>
    public RecvUnitInfo(long code, bool is_Have = true)
    {
        m_nCode = code;
        m_nCount = 5;
        m_Is_New = false;
        m_Is_Use = false;
        m_Is_Have = is_Have;

        m_TableData = null;
        TableManager.Get().m_UnitInfoTable.GetData(m_nCode, out m_TableData);

        // This check always passes on a fresh object, so the list is always created here, even
        // when the table row is missing.
        if ( m_List_PassiveSkillInfo == null )
        {
            m_List_PassiveSkillInfo = new List<skillInfo>();
        }

        if ( m_TableData != null )
        {
            skillInfo active_info = null;
            TableManager.Get().m_SkillInfoTable.GetData(m_TableData.attackSkill, out active_info);
            m_ActiveSkillInfo = active_info;

            // Each lookup result is added without checking GetData's return value, so the list
            // length always equals passiveSkill.Count.
            for ( int i = 0; i < m_TableData.passiveSkill.Count; ++i )
            {
                skillInfo passive_info = null;
                TableManager.Get().m_SkillInfoTable.GetData(m_TableData.passiveSkill[i], out passive_info);

                m_List_PassiveSkillInfo.Add( passive_info );
            }
        }
    }

    /// <summary>
    /// Copies only the code and count from the source; the new and use flags are reset and
    /// ownership comes from the argument. The table row and skills are looked up again rather than
    /// shared with the source object.
    /// </summary>
    public RecvUnitInfo(RecvUnitInfo data, bool is_Have = true)
    {
        m_nCode = data.m_nCode;
        m_nCount = data.m_nCount;
        m_Is_New = false;
        m_Is_Use = false;
        m_Is_Have = is_Have;

        m_TableData = null;
        TableManager.Get().m_UnitInfoTable.GetData(m_nCode, out m_TableData);

        if (m_List_PassiveSkillInfo == null)
        {
            m_List_PassiveSkillInfo = new List<skillInfo>();
        }

        if (m_TableData != null)
        {
            skillInfo active_info = null;
            TableManager.Get().m_SkillInfoTable.GetData(m_TableData.attackSkill, out active_info);
            m_ActiveSkillInfo = active_info;

            for (int i = 0; i < m_TableData.passiveSkill.Count; ++i)
            {
                skillInfo passive_info = null;
                TableManager.Get().m_SkillInfoTable.GetData(m_TableData.passiveSkill[i], out passive_info);

                m_List_PassiveSkillInfo.Add(passive_info);
            }
        }
    }

    /// <summary>
    /// Builds an owned unit with a caller-chosen count, which the tutorial setup uses with count 1
    /// and SetData uses with 5.
    /// </summary>
    public RecvUnitInfo(long code, int count)
    {
        m_nCode = code;
        m_nCount = count;
        m_Is_Have = true;
        m_Is_New = false;
        m_Is_Use = false;

        m_TableData = null;
        TableManager.Get().m_UnitInfoTable.GetData(m_nCode, out m_TableData);

        if ( m_List_PassiveSkillInfo == null )
        {
            m_List_PassiveSkillInfo = new List<skillInfo>();
        }

        if ( m_TableData != null )
        {
            skillInfo active_info = null;
            TableManager.Get().m_SkillInfoTable.GetData(m_TableData.attackSkill, out active_info);
            m_ActiveSkillInfo = active_info;

            for ( int i = 0; i < m_TableData.passiveSkill.Count; ++i )
            {
                skillInfo passive_info = null;
                TableManager.Get().m_SkillInfoTable.GetData(m_TableData.passiveSkill[i], out passive_info);

                m_List_PassiveSkillInfo.Add(passive_info);
            }
        }
    }

    /// <summary>
    /// Switches this entry to another unit code in place, keeping count, flags and list position.
    /// The passive list is cleared before refilling so skills from the old code do not remain. The
    /// active skill is only replaced when a row exists for the new code; otherwise it keeps its
    /// previous value.
    /// </summary>
    public void RefreshUnitInfo( long code )
    {
        m_nCode = code;

        m_TableData = null;
        TableManager.Get().m_UnitInfoTable.GetData(m_nCode, out m_TableData);

        if  ( m_List_PassiveSkillInfo == null )
        {
            m_List_PassiveSkillInfo = new List<skillInfo>();
        }

        m_List_PassiveSkillInfo.Clear();
        
        if (m_TableData != null)
        {
            skillInfo active_info = null;
            TableManager.Get().m_SkillInfoTable.GetData(m_TableData.attackSkill, out active_info);
            m_ActiveSkillInfo = active_info;

            for (int i = 0; i < m_TableData.passiveSkill.Count; ++i)
            {
                skillInfo passive_info = null;
                TableManager.Get().m_SkillInfoTable.GetData(m_TableData.passiveSkill[i], out passive_info);

                m_List_PassiveSkillInfo.Add(passive_info);
            }
        }
    }

    public void SetData_IsNew(bool state)
    {
        m_Is_New = state;
    }

    public void SetData_IsUse(bool state)
    {
        m_Is_Use = state;
    }

    public void SetIsHave(bool state)
    {
        m_Is_Have = state;
    }

    /// <summary>
    /// Sets the count directly with no range check, unlike the increase and decrease methods, which
    /// keep it within bounds.
    /// </summary>
    public void SetUnitCount(int count)
    {
        m_nCount = count;
    }

    public void IncreaseUnitCount()
    {
        // The count is only raised while it is below the deck maximum.
        if (m_nCount < CommonDefine.CommonInfo.GetDeckUnitMaxCount())
        {
            ++m_nCount;
        }
    }

    public void DecreaseUnitCount()
    {
        // Counts stop at zero; calling this at 0 has no effect.
        if ( m_nCount > 0 )
        {
            --m_nCount;
        }
    }

    /// <summary>
    /// Takes two lookups: the unit row supplies modelCode, and the model table maps that to a name.
    /// The &amp;&amp; short-circuit stops modelCode from being read when no unit row was loaded.
    /// The method returns empty when either lookup fails.
    /// </summary>
    public string GetData_ModelCodeName()
    {
        modelInfo info = null;
        if ( (m_TableData != null) && (TableManager.Get().m_ModelInfoTable.GetData(m_TableData.modelCode, out info)) )
        {
            return info.modelCodeName;
        }
        return string.Empty;
    }

    /// <summary>
    /// Returns 0 when the row is missing, so GetRecvUnitInfo_BaseCode(0) would match any unit
    /// without table data.
    /// </summary>
    public long GetData_BaseCode()
    {
        if (m_TableData != null)
        {
            return m_TableData.baseUnitCode;
        }
        return 0;
    }

    /// <summary>
    /// Reads localization by unit code rather than the table row, so a name can still come back
    /// when m_TableData is null.
    /// </summary>
    public string GetData_Name()
    {
        return LocalizationManager.Instance.GetTextValue(m_nCode, LanguageDefine.Type.Unit, LanguageDefine.StringType.name);
    }

    public string GetData_Get()
    {
        // Returns the desc2 field of the full localized record for this code. Like GetData_Name,
        // it does not depend on the table row.
        return LocalizationManager.Instance.GetTextAllValue(m_nCode, LanguageDefine.Type.Unit).desc2;
    }

    public string GetData_Type()
    {
        if ( m_TableData != null )
        {
            return m_TableData.type;
        }
        return string.Empty;
    }

    public string GetData_Race()
    {
        if (m_TableData != null)
        {
            return m_TableData.race;
        }
        return string.Empty;
    }

    /// <summary>
    /// Reports the row's upgraded value as the level; 0 when no row exists.
    /// </summary>
    public int GetData_Level()
    {
        if (m_TableData != null)
        {
            return m_TableData.upgraded;
        }
        return 0;
    }

    public string GetData_AtkType()
    {
        if (m_TableData != null)
        {
            return m_TableData.atkType;
        }
        return string.Empty;
    }

    public string GetData_DefType()
    {
        if (m_TableData != null)
        {
            return m_TableData.defType;
        }
        return string.Empty;
    }
    
    public int GetData_Atk()
    {
        if (m_TableData != null)
        {
            return m_TableData.atk;
        }
        return 0;
    }

    public int GetData_Def()
    {
        if (m_TableData != null)
        {
            return m_TableData.def;
        }
        return 0;
    }
    
    public int GetData_Cost()
    {
        if (m_TableData != null)
        {
            return m_TableData.cost;
        }
        return 0;
    }

    /// <summary>
    /// The row's quantity value, which differs from m_nCount: m_nCount is this instance's current
    /// count and is capped separately by the deck maximum in IncreaseUnitCount.
    /// </summary>
    public int GetData_MaxCount()
    {
        if (m_TableData != null)
        {
            return m_TableData.quantity;
        }
        return 0;
    }

    public long GetData_HP()
    {
        if (m_TableData != null)
        {
            return m_TableData.hp;
        }
        return 0;
    }

    public int GetData_AttackDelay()
    {
        if (m_TableData != null)
        {
            return m_TableData.atkDelay;
        }
        return 0;
    }

    public int GetData_AttackSpeed()
    {
        if (m_TableData != null)
        {
            return m_TableData.atkSpd;
        }
        return 0;
    }

    public int GetData_MoveSpeed()
    {
        if (m_TableData != null)
        {
            return m_TableData.moveSpd;
        }
        return 0;
    }

    public int GetData_MultiAttackDelay()
    {
        if (m_TableData != null)
        {
            return m_TableData.multiAtkDelay;
        }
        return 0;
    }

    public int GetData_MultiAttackChance()
    {
        if (m_TableData != null)
        {
            return m_TableData.multiAtkChance;
        }
        return 0;
    }

    public int GetData_CritialChance()
    {
        if (m_TableData != null)
        {
            return m_TableData.critChance;
        }
        return 0;
    }

    public int GetData_CritialMod()
    {
        if (m_TableData != null)
        {
            return m_TableData.critMod;
        }
        return 0;
    }

    public int GetData_DodgeChance()
    {
        if (m_TableData != null)
        {
            return m_TableData.dodgeChance;
        }
        return 0;
    }
    
    public int GetData_DeployTime()
    {
        if (m_TableData != null)
        {
            return m_TableData.deployTime;
        }
        return 0;
    }

    public int GetData_MinAttackRange()
    {
        if (m_TableData != null)
        {
            return m_TableData.minAtkRange;
        }
        return 0;
    }

    public int GetData_MaxAttackRange()
    {
        if (m_TableData != null)
        {
            return m_TableData.maxAtkRange;
        }
        return 0;
    }

    public int GetData_UpgradePVPRank()
    {
        if ( m_TableData != null )
        {
            return m_TableData.upgPVPRank;
        }
        return 0;
    }
}

/// <summary>
/// Owns two independent lists: the units the player holds and the units waiting for an upgrade to
/// finish. Both may be replaced or cleared by the Set methods, and getters return the live lists
/// rather than copies.
/// </summary>
public class RecvUnitData
{
    public List<RecvUnitInfo> m_ListRecvUnitInfo;
    public List<RecvUpgradeUnitInfo> m_ListRecvUpgradeUnitInfo;

    public RecvUnitData()
    {
        m_ListRecvUnitInfo = new List<RecvUnitInfo>();
        m_ListRecvUpgradeUnitInfo = new List<RecvUpgradeUnitInfo>();
    }

    /// <summary>
    /// Always appends, with no duplicate check, so calling this twice with the same code gives two
    /// entries. Each entry starts with count 5.
    /// </summary>
    public void SetData(int unitCode, bool newUnit)
    {
        RecvUnitInfo info = new RecvUnitInfo( unitCode, 5 );
        info.SetData_IsNew( newUnit );
        SetListRecvUnitInfo( info );
    }

    /// <summary>
    /// With newUnit false, the list is cleared and rebuilt from units; with newUnit true, only
    /// codes not already held are added and marked new. For example, held [A,B] and units [B,C]:
    /// true leaves [A,B,C] with C new, while false gives [B,C] with no new marks. Codes repeated
    /// inside units are added once, because the search also sees entries added earlier in this
    /// loop.
    /// </summary>
    public void SetData(List<int> units, bool newUnit)
    {
        if (m_ListRecvUnitInfo == null)
        {
            m_ListRecvUnitInfo = new List<RecvUnitInfo>();
        }

        if (!newUnit)
        {
            m_ListRecvUnitInfo.Clear();
        }

        for (int i = 0; i < units.Count; ++i)
        {
            // 해당 유닛이 보유중인지 확인한다
            bool is_Find = false;
            for (int j = 0; j < m_ListRecvUnitInfo.Count; ++j)
            {
                if (m_ListRecvUnitInfo[j].m_nCode.Equals(units[i]))
                {
                    is_Find = true;
                    break;
                }
            }

            // 보유하지 않은 것
            if (!is_Find)
            {
                RecvUnitInfo info = new RecvUnitInfo(units[i], 5);

                if (newUnit)
                {
                    // 신규 유닛
                    info.SetData_IsNew(true);
                }

                // 보유 유닛 리스트
                SetListRecvUnitInfo(info);
            }
        }
    }

    /// <summary>
    /// Changes only the first entry with oldUnit in place, so that entry keeps its position, count
    /// and flags. If no entry matches, nothing changes.
    /// </summary>
    public void SetChangeUnit( long oldUnit, long newUnit )
    {
        for (int i = 0; i < m_ListRecvUnitInfo.Count; ++i)
        {
            if ( m_ListRecvUnitInfo[i].m_nCode.Equals(oldUnit) )
            {
                m_ListRecvUnitInfo[i].RefreshUnitInfo(newUnit);
                break;
            }
        }
    }

    public void SetListRecvUnitInfo(RecvUnitInfo data)
    {
        if (m_ListRecvUnitInfo == null)
        {
            m_ListRecvUnitInfo = new List<RecvUnitInfo>();
        }

        m_ListRecvUnitInfo.Add(data);
    }

    public List<RecvUnitInfo> GetListRecvUnitInfo()
    {
        return m_ListRecvUnitInfo;
    }

    /// <summary>
    /// Returns null for an index at or beyond the count.
    /// </summary>
    public RecvUnitInfo GetListRecvUnitInfo(int index)
    {
        if (GetListRecvUnitInfoCount() > index)
        {
            return m_ListRecvUnitInfo[index];
        }
        return null;
    }

    /// <summary>
    /// Linear search returning the first entry whose code matches, or null.
    /// </summary>
    public RecvUnitInfo GetRecvUnitInfo(long unitCode)
    {
        RecvUnitInfo info = null;

        // 유닛 리스트
        for ( int i = 0; i < GetListRecvUnitInfoCount(); ++i )
        {
            // 코드 확인
            if (m_ListRecvUnitInfo[i].m_nCode == unitCode)
            {
                info = m_ListRecvUnitInfo[i];
                break;
            }
        }

        return info;
    }

    /// <summary>
    /// Wraps around: a match at index 2 returns index 1, and a match at index 0 gives -1 and falls
    /// through to the last entry. An unmatched code leaves nIndex at 0 and returns the first entry.
    /// </summary>
    public RecvUnitInfo GetListRecvUnitInfo_Prev(long unitCode)
    {
        int nIndex = 0;

        // 유닛 리스트
        for (int i = 0; i < GetListRecvUnitInfoCount(); ++i)
        {
            // 코드 확인
            if (m_ListRecvUnitInfo[i].m_nCode == unitCode)
            {
                nIndex = i - 1;
                break;
            }
        }

        if (nIndex >= 0)
        {
            return m_ListRecvUnitInfo[nIndex];
        }

        return m_ListRecvUnitInfo[m_ListRecvUnitInfo.Count - 1];
    }

    /// <summary>
    /// Mirrors the previous-entry search: a match at the last index gives Count and wraps to index
    /// 0. An unmatched code gives nIndex 0, so the first entry is returned.
    /// </summary>
    public RecvUnitInfo GetListRecvUnitInfo_Next(long unitCode)
    {
        int nIndex = 0;

        // 유닛 리스트
        for (int i = 0; i < GetListRecvUnitInfoCount(); ++i)
        {
            // 코드 확인
            if (m_ListRecvUnitInfo[i].m_nCode == unitCode)
            {
                nIndex = i + 1;
                break;
            }
        }

        if (GetListRecvUnitInfoCount() > nIndex)
        {
            return m_ListRecvUnitInfo[nIndex];
        }

        return m_ListRecvUnitInfo[0];
    }

    public int GetListRecvUnitInfoCount()
    {
        return m_ListRecvUnitInfo.Count;
    }

    /// <summary>
    /// Appends one upgrade entry and writes its reminder keys under the index it now occupies, so
    /// the entry at list position N pairs with Push_Unit_N and Push_Message_Unit_N.
    /// </summary>
    public void SetUpgradeUnitList(UnitUpgrade unit)
    {
        if (m_ListRecvUpgradeUnitInfo == null)
        {
            m_ListRecvUpgradeUnitInfo = new List<RecvUpgradeUnitInfo>();
        }

        int nIndex = 0;
        RecvUpgradeUnitInfo data = new RecvUpgradeUnitInfo(unit);
        if (data != null)
        {
            nIndex = m_ListRecvUpgradeUnitInfo.Count;
            m_ListRecvUpgradeUnitInfo.Add(data);

            // 푸쉬 시간
            string key_Time = string.Format("Push_Unit_{0}", nIndex);
            // GetTimeSpan returns the span cached when the entry was built, which is the remaining
            // upgrade time at this moment.
            OptionManager.SetString(key_Time, data.GetTimeSpan().ToString());

            // 푸쉬 내용
            string key_Message = string.Format("Push_Message_Unit_{0}", nIndex);
            // The message is the localized unit name followed by fixed text, with an empty string
            // filling the second placeholder.
            string value_Message = string.Format("{0} 유닛 업그레이드가 완료되었습니다 !!:{1}", LocalizationManager.Instance.GetTextValue(data.m_nCode, LanguageDefine.Type.Unit, LanguageDefine.StringType.name), string.Empty);
            OptionManager.SetString(key_Message, value_Message);
        }
    }

    /// <summary>
    /// Replaces the whole upgrade list and rewrites reminder keys 0 to list.Count-1, so each key
    /// index again equals the entry's list position.
    /// </summary>
    public void SetUpgradeUnitList(List<UnitUpgrade> list)
    {
        if (m_ListRecvUpgradeUnitInfo == null)
        {
            m_ListRecvUpgradeUnitInfo = new List<RecvUpgradeUnitInfo>();
        }

        m_ListRecvUpgradeUnitInfo.Clear();

        for (int i = 0; i < list.Count; ++i)
        {
            RecvUpgradeUnitInfo data = new RecvUpgradeUnitInfo(list[i]);
            if (data != null)
            {
                m_ListRecvUpgradeUnitInfo.Add(data);
            }

            // 푸쉬 시간
            string key_Time = string.Format("Push_Unit_{0}", i);
            OptionManager.SetString(key_Time, data.GetTimeSpan().ToString());

            // 푸쉬 내용
            string key_Message = string.Format("Push_Message_Unit_{0}", i);
            string value_Message = string.Format("{0} 유닛 업그레이드가 완료되었습니다 !!:{1}", LocalizationManager.Instance.GetTextValue(data.m_nCode, LanguageDefine.Type.Unit, LanguageDefine.StringType.name), string.Empty);
            OptionManager.SetString(key_Message, value_Message);
        }
    }

    /// <summary>
    /// Removes only the first entry with the code. For example, with three entries, removing index
    /// 1 leaves a count of 2: key 1 takes key 2's values and key 2 takes the values stored under
    /// key 3.
    /// </summary>
    public void SetRemoveUpgradeUnit(long unitCode)
    {
        // Entries after the removed one shift down one position, and so do their reminder keys:
        // each key keeps matching its list position, and the key after the last is emptied.
        for ( int i = 0; i < m_ListRecvUpgradeUnitInfo.Count; ++i )
        {
            if ( m_ListRecvUpgradeUnitInfo[i].m_nCode.Equals(unitCode) )
            {
                // 업그레이드 유닛 리스트 삭제
                m_ListRecvUpgradeUnitInfo.RemoveAt(i);
                for (int j = i; j <= m_ListRecvUpgradeUnitInfo.Count; ++j)
                {
                    OptionManager.SetString(string.Format("Push_Unit_{0}", j), OptionManager.GetString(string.Format("Push_Unit_{0}", j + 1)));
                    OptionManager.SetString(string.Format("Push_Message_Unit_{0}", j), OptionManager.GetString(string.Format("Push_Message_Unit_{0}", j + 1)));
                }
                break;
            }
        }
    }

    public List<RecvUpgradeUnitInfo> GetUpgradeUnitList()
    {
        return m_ListRecvUpgradeUnitInfo;
    }

    public int GetListRecvUpgradeUnitInfoCount()
    {
        return m_ListRecvUpgradeUnitInfo.Count;
    }

    /// <summary>
    /// Returns null for an index at or beyond the count.
    /// </summary>
    public RecvUpgradeUnitInfo GetListRecvUpgradeUnitInfo(int index)
    {
        if (GetListRecvUpgradeUnitInfoCount() > index)
        {
            return m_ListRecvUpgradeUnitInfo[index];
        }
        return null;
    }

    public RecvUpgradeUnitInfo GetRecvUpgradeUnitInfo(long unitCode)
    {
        RecvUpgradeUnitInfo info = null;

        // 업그레이드 유닛 리스트
        for (int i = 0; i < GetListRecvUpgradeUnitInfoCount(); ++i)
        {
            // 코드 확인
            if (m_ListRecvUpgradeUnitInfo[i].m_nCode == unitCode)
            {
                info = m_ListRecvUpgradeUnitInfo[i];
                break;
            }
        }

        return info;
    }

    /// <summary>
    /// Clears only the new flag; counts, ownership and use flags are left as they are.
    /// </summary>
    public void ClearNewMark()
    {
        // 유닛 리스트 순회
        for ( int i = 0; i < GetListRecvUnitInfoCount(); ++i )
        {
            m_ListRecvUnitInfo[i].SetData_IsNew( false );
        }
    }

    /// <summary>
    /// Recomputes every use flag from scratch. Each unit is first reset, then set true if any slot
    /// of the current deck holds its code.
    /// </summary>
    public void CheckIsUse()
    {
        // 현재 사용하는 덱 인덱스
        int nIndex = DataManager.Instance.m_RecvUserData.m_nUsedDeck - 1;

        // 덱 리스트(현재 사용중인 덱)
        RecvDeckInfo deckInfo = DataManager.Instance.m_RecvDeckData.GetListRecvDeckInfo(nIndex);

        // 유닛 리스트
        for (int i = 0; i < GetListRecvUnitInfoCount(); ++i)
        {
            m_ListRecvUnitInfo[i].SetData_IsUse(false);

            // When no deck is found at that index, every unit ends up with its use flag false.
            if ( deckInfo != null )
            {
                // 사용중인 덱 순회
                for (int j = 0; j < deckInfo.m_ListUnitInfo.Count; ++j)
                {
                    if (deckInfo.m_ListUnitInfo[j].unitCode.Equals(m_ListRecvUnitInfo[i].m_nCode))
                    {
                        m_ListRecvUnitInfo[i].SetData_IsUse(true);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Matches on the table row's base code instead of the unit's own code, and returns the first
    /// unit in list order that shares that base.
    /// </summary>
    public RecvUnitInfo GetRecvUnitInfo_BaseCode(long unitCode)
    {
        RecvUnitInfo info = null;

        // 유닛 리스트
        for (int i = 0; i < GetListRecvUnitInfoCount(); ++i)
        {
            // 코드 확인
            if (m_ListRecvUnitInfo[i].GetData_BaseCode().Equals(unitCode))
            {
                info = m_ListRecvUnitInfo[i];
                break;
            }
        }

        return info;
    }

    /// <summary>
    /// Each sort method reorders the held list in place with a Sort_Unit comparer built from a sort
    /// key and the upDown direction. List.Sort does not keep the relative order of equal items.
    /// </summary>
    public void SetSort_Type(bool upDown)
    {
        m_ListRecvUnitInfo.Sort(new Sort.Sort_Unit(Sort.Type.AttackType, upDown));
    }

    public void SetSort_Level(bool upDown)
    {
        m_ListRecvUnitInfo.Sort(new Sort.Sort_Unit(Sort.Type.Level, upDown));
    }

    public void SetSort_Cost(bool upDown)
    {
        m_ListRecvUnitInfo.Sort(new Sort.Sort_Unit(Sort.Type.Cost, upDown));
    }

    public void SetSort_Attack(bool upDown)
    {
        m_ListRecvUnitInfo.Sort(new Sort.Sort_Unit(Sort.Type.Attack, upDown));
    }

    public void SetSort_Class(bool upDown)
    {
        m_ListRecvUnitInfo.Sort(new Sort.Sort_Unit(Sort.Type.Class, upDown));
    }

    public void SetSort_Enchant(bool upDown)
    {
        m_ListRecvUnitInfo.Sort(new Sort.Sort_Unit(Sort.Type.Enchant, upDown));
    }

    public void SetSort_Race(bool upDown)
    {
        m_ListRecvUnitInfo.Sort(new Sort.Sort_Unit(Sort.Type.Race, upDown));
    }

    /// <summary>
    /// Replaces the held list with a fixed set of units for the tutorial, each with count 1. Step 0
    /// gives two units, step 1 gives four, and any other step leaves the list empty.
    /// </summary>
    public void SetTutorialData(int step)
    {
        if (m_ListRecvUnitInfo == null)
        {
            m_ListRecvUnitInfo = new List<RecvUnitInfo>();
        }

        m_ListRecvUnitInfo.Clear();

        // 보유 유닛 리스트
        if ( step.Equals(0) )
        {
            SetListRecvUnitInfo(new RecvUnitInfo(2001101, 1));
            SetListRecvUnitInfo(new RecvUnitInfo(2002101, 1));
        }
        else if ( step.Equals(1) )
        {
            SetListRecvUnitInfo(new RecvUnitInfo(2001101, 1));
            SetListRecvUnitInfo(new RecvUnitInfo(2002101, 1));
            SetListRecvUnitInfo(new RecvUnitInfo(2015101, 1));
            SetListRecvUnitInfo(new RecvUnitInfo(2007101, 1));
        }
    }
}

/// <summary>
/// One pending upgrade, holding its current code, the next code and the remaining seconds. The
/// remaining time is tracked through an absolute completion time so it stays correct between calls.
/// </summary>
public class RecvUpgradeUnitInfo
{
    public long m_nCode;
    public long m_nNextCode;
    /// <summary>
    /// Remaining seconds. GetTime and GetTime_Second overwrite it from the clock, and DecreaseTime
    /// lowers it by one between those calls.
    /// </summary>
    public double m_nTime;

    private System.TimeSpan m_TimeSpan;//업그레이드 까지 총 남은 시간 (days, hours, minutes ,seconds) 활용
    private System.DateTime m_DateTime;//업그레이드 완료 시간
    
    private unitInfo m_TableData;

    /// <summary>
    /// The incoming time value is treated as seconds from now and turned into a completion time.
    /// The cached span is then roughly that many seconds, differing only by the time between the
    /// two clock reads.
    /// </summary>
    public RecvUpgradeUnitInfo(UnitUpgrade unit)
    {
        m_nCode = unit.c;
        m_nNextCode = unit.n;
        m_nTime = unit.r;

        m_DateTime = System.DateTime.Now.AddSeconds(m_nTime);
        m_TimeSpan = m_DateTime - System.DateTime.Now;

        m_TableData = null;
        TableManager.Get().m_UnitInfoTable.GetData(m_nCode, out m_TableData);
    }

    /// <summary>
    /// Refreshes the remaining time from the clock, then picks a localized format by the largest
    /// non-zero unit. For example, 90061 seconds gives Days 1, Hours 1 in the day format; 3725
    /// seconds gives Hours 1, Minutes 2 in the hour format; 45 seconds uses the seconds-only
    /// format. Zero or less gives the completed text.
    /// </summary>
    public string GetTime()
    {
        m_TimeSpan = m_DateTime - System.DateTime.Now;
        m_nTime = m_TimeSpan.TotalSeconds;

        string info = string.Empty;

        if (m_nTime <= 0)
        {
            // 완료
            info = LocalizationManager.Instance.GetTextValue(1004, LanguageDefine.Type.Common, LanguageDefine.StringType.name);
        }
        else if (m_TimeSpan.Days > 0)
        {
            // 몇일 몇시간
            info = string.Format(LocalizationManager.Instance.GetTextValue(1000, LanguageDefine.Type.Common, LanguageDefine.StringType.name), m_TimeSpan.Days, m_TimeSpan.Hours);
        }
        else if (m_TimeSpan.Hours > 0)
        {
            // 몇시간 몇분
            info = string.Format(LocalizationManager.Instance.GetTextValue(1001, LanguageDefine.Type.Common, LanguageDefine.StringType.name), m_TimeSpan.Hours, m_TimeSpan.Minutes);
        }
        else if ( m_TimeSpan.Minutes > 0 )
        {
            // 몇분 몇초
            info = string.Format(LocalizationManager.Instance.GetTextValue(1002, LanguageDefine.Type.Common, LanguageDefine.StringType.name), m_TimeSpan.Minutes, m_TimeSpan.Seconds);
        }
        else
        {
            // 몇초
            info = string.Format(LocalizationManager.Instance.GetTextValue(1003, LanguageDefine.Type.Common, LanguageDefine.StringType.name), m_TimeSpan.Seconds);
        }

        return info;
    }

    /// <summary>
    /// Same clock refresh as GetTime, but returns the raw remaining seconds, which can be negative
    /// once the completion time has passed.
    /// </summary>
    public double GetTime_Second()
    {
        m_TimeSpan = m_DateTime - System.DateTime.Now;
        m_nTime = m_TimeSpan.TotalSeconds;

        return m_nTime;
    }

    /// <summary>
    /// Returns the span cached by the constructor or the last GetTime or GetTime_Second call; it is
    /// not recalculated here.
    /// </summary>
    public System.TimeSpan GetTimeSpan()
    {
        return m_TimeSpan;
    }

    /// <summary>
    /// Gives the remaining fraction of the row's upgrade time, using the last stored m_nTime. For
    /// example, 30 seconds left of an upgTime of 120 gives 0.25. The result is 0 when no table row
    /// was found.
    /// </summary>
    public double GetPercent()
    {
        double nPercent = 0;

        if (m_TableData != null)
        {
            nPercent = m_nTime / m_TableData.upgTime;
        }

        return nPercent;
    }

    /// <summary>
    /// Only affects m_nTime until the next GetTime or GetTime_Second call, which recomputes it from
    /// the completion time.
    /// </summary>
    public void DecreaseTime()
    {
        --m_nTime;
    }
}
