/*
 * Declares the serialized structs for regular and special stages. A stage info holds a list of
 * steps, and a reward holds int lists, ItemInfo values and a StageNext. StageInfo and
 * SpecialStageInfo share the same fields except their step type, and SpecialStageStep adds a list
 * of AddMonsterInfo. Each Recv_ struct here begins with the ResultCode and RecvSystemInfo header.
 */
using System.Collections.Generic;
using UnityEngine;

#region PVE

[System.Serializable]
public struct StageInfo
{
    public int cd;  //stage code
    public long sq;
    public int rg;
    public int re;
    public List<StageStep> sts;
}

[System.Serializable]
public struct StageStep
{
    public int cd;
    public int mp;
    public int dg;
    public List<int> dq;
    public List<int> di;
}

[System.Serializable]
public struct StageReward
{
    public int re;    //resource type
    public int rg;    //reward gold
    public List<int> rq;//reward queue
    public List<int> ri;//reward item
    public StageNext next;    //next stage
    public int ns; //new stage
    public List<ItemInfo> items;//새로운 단위 아이템
    public ItemInfo fr; //첫 클리어 보상
}

[System.Serializable]
public struct StageNext
{
    public int c;
    public int a;
    public int s;    //current stage number
}

[System.Serializable]
public struct Recv_StageInfo
{
    public ResultCode rs;
    public RecvSystemInfo sys;
    public StageInfo stage;
    public StaminaInfo user;
}

[System.Serializable]
public struct Recv_StageReward
{
    public ResultCode rs;
    public RecvSystemInfo sys;
    public StageReward rewards;
    public User_ExpGold user;
    public List<EquipInfo> equips;
    public List<ItemInfo> items;
}

/// <summary>
/// Groups SkillEventInfo entries under a long skill table ID. It lacks [System.Serializable], so
/// Unity does not serialize it as a field.
/// </summary>
public struct SkillEvent
{
    public List<SkillEventInfo> m_ListEventInfo;
    public long m_nSkillConTableID;
}

public struct SkillEventInfo
{
    public string m_strEvent;
    public int m_nRange;    // 0 : All, 1 : Range, 2 : RangeOut
}
#endregion PVE

#region Special Stage
[System.Serializable]
public struct SpecialStageInfo
{
    public int cd;  //stage code
    public long sq;
    public int rg;
    public int re;
    public List<SpecialStageStep> sts;
}

/// <summary>
/// Same fields as StageStep plus addmon. The two are distinct types, so a StageStep cannot hold
/// addmon data.
/// </summary>
[System.Serializable]
public struct SpecialStageStep
{
    public int cd;
    public int mp;
    public int dg;
    public List<int> dq;
    public List<int> di;
    public List<AddMonsterInfo> addmon;
}

[System.Serializable]
public struct Recv_SpecialStageInfo
{
    public ResultCode rs;
    public RecvSystemInfo sys;
    public SpecialStageInfo stage;
    public StaminaInfo user;
}

/// <summary>
/// Same header, user and rewards as Recv_StageReward, without the equips and items lists. The field
/// order differs, which does not matter because fields are matched by name.
/// </summary>
[System.Serializable]
public struct Recv_SpecialStageReward
{
    public ResultCode rs;
    public RecvSystemInfo sys;
    public User_ExpGold user;
    public StageReward rewards;
}
#endregion Special Stage

#region Auto
/// <summary>
/// Four independent int lists under the keys cs, acs, ss and cls.
/// </summary>
[System.Serializable]
public struct Recv_StageOpenInfo
{
    public ResultCode rs;
    public RecvSystemInfo sys;
    public List<int> cs;
    public List<int> acs;
    public List<int> ss;
    public List<int> cls;
}
#endregion Auto
