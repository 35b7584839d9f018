/*
 * Declares the plain data structs that carry server responses and small game records. Most Recv_
 * structs open with a ResultCode field and a RecvSystemInfo, then add payload such as
 * User_Property, ItemInfo or EquipInfo lists, or hero and deck records. The [System.Serializable]
 * structs expose only public fields, and Unity's serializer matches fields by name, so each field
 * name is also its serialized key. RecvCallbackFun is the callback shape for raw packet text. The
 * Debug region's StepAction enum lists battle-flow steps in a fixed order.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

#region Net Data

/// <summary>
/// Callback shape that hands over one received packet as a single string; it returns void, so a
/// target must keep anything it parses in its own state.
/// </summary>
public delegate void RecvCallbackFun(string packet);

/// <summary>
/// Pairs a passive skill ID with a range. It has no [System.Serializable] attribute, so Unity does
/// not serialize it when it appears as a field of a serialized object.
/// </summary>
public struct PassiveSkillData
{
    public int m_nSkillPassiveID;
    public int m_nRange;
}

/// <summary>
/// Wraps the server list in a struct so that it serializes as an object with a servers key rather
/// than as a bare array.
/// </summary>
[System.Serializable]
public struct Server_List
{
    public List<Server_Info> servers;
}

/// <summary>
/// Common block that responses embed as sys, or as system in some structs. Its key names must match
/// the incoming data; a key that is absent leaves its int at 0.
/// </summary>
[System.Serializable]
public struct RecvSystemInfo
{
    public int st;
    public int at;
    public int sq;
}

/// <summary>
/// Generic pairing of one string and one int, stored under the keys sValue and iValue.
/// </summary>
[System.Serializable]
public struct StringInt
{
    public string sValue;
    public int iValue;
}

/// <summary>
/// Six ints and one string under short keys. The letters are the serialized names, so renaming any
/// field stops that value from loading.
/// </summary>
[System.Serializable]
public struct HotTimeInfo
{
    public int c;
    public string d;
    public int s;
    public int e;
    public int v1;
    public int v2;
    public int v3;
}

[System.Serializable]
public struct NoticeInfo
{
    public int c;
    public int o;
    public string i;
    public int l;
}

[System.Serializable]
public struct RecvNotice
{
    public string img;
    public string str;
}

/// <summary>
/// Carried as the pvpsvr field of Recv_PVP_Lobby. The type name can change freely, because only the
/// field names addr and key act as serialized keys.
/// </summary>
[System.Serializable]
public struct PvpSever
{
    public string addr;
    public string key;
}

/// <summary>
/// Element type of the slot and slots lists in the supply responses.
/// </summary>
[System.Serializable]
public struct SupplySlot
{
    public int s;
    public int t;
    public int r;
    public int d;
}

/// <summary>
/// Item ID and count with the same layout as RuneMakingMat. The two are distinct types, so one
/// cannot be assigned to the other without copying the fields.
/// </summary>
public struct ReduceMat
{
    public int m_nItemID;
    public int m_nCount;
}

/// <summary>
/// Error detail nested in Recv_Error under the key error; all three fields are strings.
/// </summary>
[System.Serializable]
public struct Recv_ErrorCode
{
    public string c;
    public string m;
    public string d;
}

/// <summary>
/// Holds a single message string and has no ResultCode header.
/// </summary>
[System.Serializable]
public struct Recv_ErrorMessage
{
    public string message;
}

/// <summary>
/// Error response that uses the common rs and sys header. Because ResultCode.Error is 0, an rs key
/// missing from the data leaves rs at Error.
/// </summary>
[System.Serializable]
public struct Recv_Error
{
    public ResultCode rs;
    public RecvSystemInfo sys;
    public Recv_ErrorCode error;
}

[System.Serializable]
public struct Recv_Login
{
    public ResultCode rs;
    public RecvSystemInfo sys;
    public string sid;
    public int uid;
    public string gameaddr;
    public List<int> ptypes;
}

[System.Serializable]
public struct Recv_Enter
{
    public ResultCode rs;
    public RecvSystemInfo sys;
}

/// <summary>
/// Same header as Recv_Enter plus an int status.
/// </summary>
[System.Serializable]
public struct Recv_NewEnter
{
    public ResultCode rs;
    public RecvSystemInfo sys;
    public int status;
}

[System.Serializable]
public struct Recv_Config
{
    public ResultCode rs;
    public RecvSystemInfo sys;
    public int pson;
    public int ntps;
}

[System.Serializable]
public struct Recv_ConnectSocial
{
    public ResultCode rs;
    public RecvSystemInfo sys;
    public int connect;
}

/// <summary>
/// Returns two UserSumup values under the keys current and other, alongside an int status.
/// </summary>
[System.Serializable]
public struct Recv_TrySocial
{
    public ResultCode rs;
    public RecvSystemInfo sys;
    public int status;
    public UserSumup current;
    public UserSumup other;
}

[System.Serializable]
public struct Recv_TutorialStep
{
    public ResultCode rs;
    public RecvSystemInfo sys;
    public int step;
}

[System.Serializable]
public struct Recv_Notice
{
    public ResultCode rs;
    public RecvSystemInfo sys;
    public RecvNotice notice;
}

/// <summary>
/// adv has the same AdsView type that Recv_ViewAD returns.
/// </summary>
[System.Serializable]
public struct Recv_MainLobby
{
    public ResultCode rs;
    public RecvSystemInfo sys;
    public int newssgrade;
    public AdsView adv;
    public List<AttendanceInfo> attends;//일일 미션 정보
}

/// <summary>
/// Besides the AdsView, this returns rewards as an ItemInfo list, plus an updated User_Property and
/// GrowInfo, the same pair that Recv_GetGrow carries.
/// </summary>
[System.Serializable]
public struct Recv_ViewAD
{
    public ResultCode rs;
    public RecvSystemInfo sys;
    public AdsView adv;
    public List<ItemInfo> rewards;
    public User_Property user;
    public GrowInfo grow;
}

[System.Serializable]
public struct Recv_GetGrow
{
    public ResultCode rs;
    public RecvSystemInfo sys;
    public GrowInfo grow;
    public User_Property user;
}

[System.Serializable]
public struct Recv_AddDia
{
    public ResultCode rs;
    public RecvSystemInfo sys;
    public User_Property user;
}

[System.Serializable]
public struct Recv_AddElixir
{
    public ResultCode rs;
    public RecvSystemInfo sys;
    public User_Property user;
}

/// <summary>
/// The type of the user field differs across the Add responses. Here it is User_LevelExp, gold,
/// dia, elixir and honor use User_Property, and stamina uses StaminaInfo, so code reading user must
/// use the type of that specific response.
/// </summary>
[System.Serializable]
public struct Recv_AddExp
{
    public ResultCode rs;
    public RecvSystemInfo sys;
    public User_LevelExp user;
}

[System.Serializable]
public struct Recv_AddGold
{
    public ResultCode rs;
    public RecvSystemInfo sys;
    public User_Property user;
}

[System.Serializable]
public struct Recv_AddHonor
{
    public ResultCode rs;
    public RecvSystemInfo sys;
    public User_Property user;
}

[System.Serializable]
public struct Recv_AddStamina
{
    public ResultCode rs;
    public RecvSystemInfo sys;
    public StaminaInfo user;
}

/// <summary>
/// Carries a single deck; Recv_ListDeckInfo carries the decks list instead.
/// </summary>
[System.Serializable]
public struct Recv_DeckInfo
{
    public ResultCode rs;
    public RecvSystemInfo sys;
    public DeckInfo deck;
    public User_Property user;
}

[System.Serializable]
public struct Recv_ListDeckInfo
{
    public ResultCode rs;
    public RecvSystemInfo sys;
    public List<DeckInfo> decks;
}

[System.Serializable]
public struct Recv_EquipAdds
{
    public ResultCode rs;
    public RecvSystemInfo sys;
    public List<EquipInfo> equips;
}

/// <summary>
/// Uses result and system as header keys instead of rs and sys, so the incoming data must use these
/// names for the header to load.
/// </summary>
[System.Serializable]
public struct Recv_EquipDisassemble
{
    public ResultCode result;
    public RecvSystemInfo system;
    public List<int> removed;
    public List<ItemInfo> newitems;
    public List<ItemInfo> items;
}

[System.Serializable]
public struct Recv_EquipEnhance
{
    public ResultCode result;
    public RecvSystemInfo system;
    /// <summary>
    /// A list, even though the key is singular.
    /// </summary>
    public List<EquipInfo> equip;
    public List<int> removed;
    public List<ItemInfo> items;
    public User_Property user;
}

[System.Serializable]
public struct Recv_EquipInfo
{
    public ResultCode rs;
    public RecvSystemInfo sys;
    public List<EquipInfo> equips;
}

[System.Serializable]
public struct Recv_EquipSell
{
    public ResultCode rs;
    public RecvSystemInfo sys;
    public List<int> removed;
    public User_Property user;
}

[System.Serializable]
public struct Recv_EquipUpgrade
{
    public ResultCode rs;
    public RecvSystemInfo sys;
    public List<EquipInfo> equip;
    public List<int> removed;
    public User_Property user;
}

/// <summary>
/// Carries two separate ItemInfo lists, under the keys rewards and items, plus the updated
/// User_Property.
/// </summary>
public struct Recv_Gacha_Result
{
    public ResultCode rs;
    public RecvSystemInfo sys;
    public List<ItemInfo> rewards;
    public User_Property user;
    public List<ItemInfo> items;
}

[System.Serializable]
public struct Recv_HeroInfo
{
    public ResultCode rs;
    public RecvSystemInfo sys;
    public List<HeroInfo> heroes;
}

public struct Recv_Hero_Exchange
{
    public ResultCode rs;
    public RecvSystemInfo sys;
    public List<ItemInfo> items;
    public User_Property user;
}

public struct Recv_Hero_Make
{
    public ResultCode rs;
    public RecvSystemInfo sys;
    public List<ItemInfo> items;
    public HeroInfo hero;
    public List<EquipInfo> equips;
}

/// <summary>
/// The equip list key here is singular, while Recv_Hero_Make and Recv_EquipInfo use equips, so each
/// struct must keep its own spelling.
/// </summary>
public struct Recv_Hero_SetEquip
{
    public ResultCode rs;
    public RecvSystemInfo sys;
    public HeroInfo hero;
    public List<EquipInfo> equip;
}

public struct Recv_Hero_SetTalent
{
    public ResultCode rs;
    public RecvSystemInfo sys;
    public HeroInfo hero;
}

/// <summary>
/// Along with the upgraded hero, this returns the decks list and the remaining items and user
/// values.
/// </summary>
public struct Recv_Hero_Upgrade
{
    public ResultCode rs;
    public RecvSystemInfo sys;
    public HeroInfo hero;
    public List<ItemInfo> items;
    public List<DeckInfo> decks;
    public User_Property user;
}

/// <summary>
/// Header keys are result and system here, as in the other inventory response below.
/// </summary>
[System.Serializable]
public struct Recv_InvenAddItem
{
    public ResultCode result;
    public RecvSystemInfo system;
    public InvenInfo inven;
}

[System.Serializable]
public struct Recv_InvenInfo
{
    public ResultCode result;
    public RecvSystemInfo system;
    public List<InvenInfo> invens;
}

[System.Serializable]
public struct Recv_ItemAdds
{
    public ResultCode rs;
    public RecvSystemInfo sys;
    public List<ItemInfo> items;
}

[System.Serializable]
public struct Recv_ItemInfo
{
    public ResultCode rs;
    public RecvSystemInfo sys;
    public List<ItemInfo> items;
}

public struct Recv_Mail_Get
{
    public ResultCode rs;
    public RecvSystemInfo sys;
    public List<Mail_Get> mailbox;
}

public struct Recv_Mail_Recv
{
    public ResultCode rs;
    public RecvSystemInfo sys;
    public User_Property user;
    public List<EquipInfo> equips;
    public List<ItemInfo> items;
    public HeroInfo hero;
}

/// <summary>
/// This header uses rs. The separate bool named result is payload and is unrelated to the
/// ResultCode header that some other structs also call result.
/// </summary>
[System.Serializable]
public struct Recv_Mission_AddEvent
{
    public ResultCode rs;
    public RecvSystemInfo sys;
    public bool result;
}

/// <summary>
/// Holds only the header, with no payload fields.
/// </summary>
public struct Recv_PVP_DetailRank
{
    public ResultCode rs;
    public RecvSystemInfo sys;
}

/// <summary>
/// Uses result and system as header keys. Here crest is an int, while Recv_RoomComplete stores
/// crest as a long.
/// </summary>
[System.Serializable]
public struct Recv_PVP_EnemyDeckInfo
{
    public ResultCode result;
    public RecvSystemInfo system;
    public List<EnemyHeroInfo> heroes;
    public List<int> units;
    public int crest;
}

public struct Recv_PVP_Lobby
{
    public ResultCode rs;
    public RecvSystemInfo sys;
    public PvpInfo pvpinfo;
    public PvpSever pvpsvr;
}

public struct Recv_PVP_TopRank
{
    public ResultCode rs;
    public RecvSystemInfo sys;
    public List<PVPRankInfo> ranklist;
}

/// <summary>
/// Has no ResultCode or RecvSystemInfo header, and its first field is a plain int named code. crest
/// and pvpid are long, so values beyond the int range fit here.
/// </summary>
[System.Serializable]
public struct Recv_RoomComplete
{
    public int code;
    public int stick;
    public string act;
    public int rank;
    public int usertype;
    public List<EnemyHeroInfo> heroes;
    public List<int> units;
    public long crest;
    public int side;
    public int seed;
    public string name;
    public long pvpid;
    public int owp;
    public int grade;
    public int na;
    public int pic;
}

/// <summary>
/// limitbuy is a list of long, while limit and dailydue reuse LimitShop. Recv_Shop_Info shares all
/// three keys and adds the string dp.
/// </summary>
[System.Serializable]
public struct Recv_Shop_Buy
{
    public ResultCode rs;
    public RecvSystemInfo sys;
    public List<long> limitbuy;
    public List<LimitShop> limit;
    public List<LimitShop> dailydue;
    public List<ItemInfo> items;
    public User_Property user;
}

[System.Serializable]
public struct Recv_Shop_Info
{
    public ResultCode rs;
    public RecvSystemInfo sys;
    public List<long> limitbuy;
    public List<LimitShop> limit;
    public List<LimitShop> dailydue;
    public string dp;
}

/// <summary>
/// Complete, Extend and Request name their slot list slot, but Recv_Supply_Get names it slots, so
/// the keys differ by struct.
/// </summary>
public struct Recv_Supply_Complete
{
    public ResultCode rs;
    public RecvSystemInfo sys;
    public List<SupplySlot> slot;
    public List<ItemInfo> items;
    public List<EquipInfo> equips;
    public HeroInfo hero;
}

public struct Recv_Supply_Extend
{
    public ResultCode rs;
    public RecvSystemInfo sys;
    public List<SupplySlot> slot;
    public User_Property user;
}

public struct Recv_Supply_Get
{
    public ResultCode rs;
    public RecvSystemInfo sys;
    public List<SupplySlot> slots;
}

public struct Recv_Supply_Request
{
    public ResultCode rs;
    public RecvSystemInfo sys;
    public List<SupplySlot> slot;
    public List<ItemInfo> items;
    public User_Property user;
}

/// <summary>
/// Unit IDs arrive here as a list of int, and unitupg is a list, while Recv_Unit_Upgrade returns a
/// single UnitUpgrade.
/// </summary>
[System.Serializable]
public struct Recv_UnitInfo
{
    public ResultCode rs;
    public RecvSystemInfo sys;
    public List<int> units;
    public List<UnitUpgrade> unitupg;
}

public struct Recv_Unit_Add
{
    public ResultCode rs;
    public RecvSystemInfo sys;
    public int unit;
}

/// <summary>
/// oldunit and newunit are long, while unit IDs elsewhere in this file are int, so a value must be
/// narrowed explicitly to compare it with those lists.
/// </summary>
public struct Recv_Unit_CompleteUpgrade
{
    public ResultCode rs;
    public RecvSystemInfo sys;
    public long oldunit;
    public long newunit;
    public List<DeckInfo> decks;
    public User_Property user;
}

public struct Recv_Unit_Upgrade
{
    public ResultCode rs;
    public RecvSystemInfo sys;
    public UnitUpgrade unitupg;
    public User_Property user;
}
#endregion Net Data

#region Debug
/// <summary>
/// Members take implicit values in declaration order, from NONE at 0 to PVE_RESTART at 18.
/// Inserting a step shifts every later value.
/// </summary>
public enum StepAction
{
    NONE = 0,
    INITSETTING,
    MAPLOAD,
    FADEIN,
    STARTDIALOG,
    BOSSPRODUCE,
    COSTSETTING,
    MONSTERSPAWN,
    UNITDEPLOY,
    PVEPLAY,
    PVESTEPEND,
    PVESTEPENDDIALOG,
    ENDDIALOG,
    PVERESULT,
    FADEOUT,
    NEXTSTEP,
    UNIT_DECKSTATE,
    PVE_BATTLEEND,
    PVE_RESTART,

    /// <summary>
    /// Sentinel equal to 19, the count of the real steps, usable as an array size or loop bound.
    /// </summary>
    MAX
}
#endregion Debug
