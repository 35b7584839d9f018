/*
 * Declares the enums and serialized structs for master tables and runes. ZALRANEXTableType numbers
 * the tables 1 to 18, with MaxTable following them. TargetAI and UNIT_EFFECT_POSITION_TYPE are
 * plain numbered enums. The rune Recv_ structs wrap their lists under the result and system
 * header.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

#region Master Data Table

//! 아래의 이넘 값은 서버 구조체와 반드시 일치해야 한다.
public enum ZALRANEXTableType  //table seq in Server Side
{
    None = 0,

    equipInfo = 1,
    equipExpInfo = 2,
    heroInfo = 3,
    talentSetInfo = 4,
    talentInfo = 5,
    unitInfo = 6,
    runeTableInfo = 7,
    runeInfo = 8,
    runeGradeInfo = 9,
    runeParamInfo = 10,
    runeSetInfo = 11,
    colorSkillInfo = 12,
    skillInfo = 13,
    skillActiveInfo = 14,
    skillContInfo = 15,
    skillPassiveInfo = 16,    
    skillConditionInfo = 17,
    skillFeatureInfo = 18,

    /// <summary>
    /// Follows skillFeatureInfo, so it equals 19 and can bound a loop over table types 1 through
    /// 18; adding a table before it raises it.
    /// </summary>
    MaxTable,
}

public enum TargetAI
{
    hero = 0,
    standard,
    heal,
    healPB,
    pb,
    fanshape,
    /// <summary>
    /// The explicit values from here on continue the implicit count, where fanshape is 5. A member
    /// inserted among the first six would silently share 6 with monster.
    /// </summary>
    monster = 6,
    monsterHero = 7,
    assassin = 8,
    shaman = 9,
    pirate = 10,
    rider = 11,
    mortal = 12,
    scout = 13,
    dummy = 14,
    tower = 15,
    specialObject = 16,
    objectFirst = 17,
    objectFirstRider = 18,
}

public enum UNIT_EFFECT_POSITION_TYPE
{
    UNIT_HEAD_NUB = 0,
    UNIT_ZERO,
    UNIT_CENTER,
    /// <summary>
    /// PARAMn equals n + 2; for example, PARAM1 is 3 and PARAM15 is 17.
    /// </summary>
    PARAM1,
    PARAM2,
    PARAM3,
    PARAM4,
    PARAM5,
    PARAM6,
    PARAM7,
    PARAM8,
    PARAM9,
    PARAM10,
    PARAM11,
    PARAM12,
    PARAM13,
    PARAM14,
    PARAM15,
}

[System.Serializable]
public struct RuneInfo
{
    public int rid;
    public int code;
    public int grade;
    public List<int> subp;
    public int setid;
}

[System.Serializable]
public struct RuneTableInfo
{
    public int rtid;
    public int code;
    public List<int> mslot;
    public List<int> uslot;
    public int csk;
}

public struct RuneMakingMat
{
    public int m_nItemID;
    public int m_nCount;
}

/// <summary>
/// Uses result and system as header keys rather than rs and sys.
/// </summary>
[System.Serializable]
public struct Recv_RuneInfo
{
    public ResultCode result;
    public RecvSystemInfo system;
    public List<RuneInfo> runes;
}

[System.Serializable]
public struct Recv_RuneTableInfo
{
    public ResultCode result;
    public RecvSystemInfo system;
    public List<RuneTableInfo> rtables;
}
#endregion Master Table
