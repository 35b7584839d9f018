/*
 * Declares the numbered enums for play mode, game mode, player slot, patch progress, background
 * music and UI sound effects.
 */
using UnityEngine;


#region Enum

//! 구동방식 배정(싱글 플레이 시 사용?)
public enum ZALRANEXNetworkGamePlayType
{
    Single = 0,
    Multi
}

//! 게임 모드 정의
public enum ZALRANEXGameMode
{
    GamePVE = 0,
    GamePVP,

    /// <summary>
    /// Equals 2, the count of real modes, so it can size an array indexed by mode.
    /// </summary>
    GameMax,
}

public enum ZALRANEXPlayerType
{
    Player1 = 0,
    Player2,
    Player3,
    Player4,

    /// <summary>
    /// Equals 4 and bounds Player1 through Player4.
    /// </summary>
    PlayerTypeMax
}

/// <summary>
/// Steps are numbered in declaration order, so any ordering comparison between steps depends on
/// this sequence.
/// </summary>
public enum ZALRANEXPatchStep
{
    None = 0,
    Wait,
    SceneDownloadStart,
    SceneDownLoading,
    AssetBundleDownloading,
    TableLoad,
    TableLoading,
    Finish,
}

/// <summary>
/// Implicit values run from None at 0 to Sound_Common_BGM_PvE_worldmap1 at 14.
/// </summary>
public enum SSGBGMType
{
    None = 0,
    Login,
    Lobby,
    Loading,
    Stage_Start,
    Stage_Success,
    Statge_Fail,
    PVP_BGM_1,
    PVP_BGM_2,
    PVE_BGM_1,
    PVE_BGM_2,
    PVE_BGM_BOSS,
    World_Map,
    TimeLimit,
    Sound_Common_BGM_PvE_worldmap1,
}

/// <summary>
/// Values are explicit and not contiguous: 1016, 1020, 1028, 1029, 1033 and 1034 are skipped. The
/// enum therefore cannot index an array or be walked by incrementing, and a new member needs its
/// own unused number.
/// </summary>
public enum ZALRANEXEffectType
{
    None = 0,
    UI_Touch = 1001,
    UI_Cancel = 1002,
    UI_Supply_Normal = 1003,
    UI_Upgrade_Equip_End = 1004,
    UI_GetItem_Normal = 1005,
    UI_GetItem_Legend = 1006,
    UI_GetItem_Hero = 1007,
    UI_GetItem_Token = 1008,
    UI_Upgrade_Hero = 1009,
    UI_Upgrade_Unit_Start = 1010,
    UI_Upgrade_Unit_End = 1011,
    UI_PVP_Victory = 1012,
    UI_PVP_Defeat = 1013,
    UI_PVE_Victory = 1014,
    UI_PVE_Defeat = 1015,
    UI_Mission_Success = 1017,
    UI_PVP_Matching = 1018,
    UI_PVP_VS = 1019,
    UI_Shop_BuyItem = 1021,
    UI_PVE_Chpter_Move = 1022,
    UI_GetItem_Resource = 1023,
    UI_Item_Equip = 1024,
    UI_Item_UnEquip = 1025,
    UI_PVP_GetBuff = 1026,
    UI_PVP_TimeLimit = 1027,
    UI_PVP_CountDown = 1030,
    UI_Mail_Get = 1031,
    UI_PVP_TimeLimit_BGM = 1032,
    Sound_Common_UI_leaguePromotion = 1035,
    Sound_Common_UI_gacha1 = 1036,
    Sound_Common_UI_gacha10 = 1037,
    Sound_Common_UI_brokenTower = 1038,
}
#endregion
