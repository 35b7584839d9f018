/*
 * Declares the result code, packet category and packet API enums, together with the metadata
 * response struct.
 */
using UnityEngine;

#region TableData

/// <summary>
/// Error is 0, the default of any enum field, so a response whose rs is never set reads as Error. A
/// test against Success alone does not accept Success2.
/// </summary>
public enum ResultCode
{
    Error = 0,
    Success = 1,
    Success2 = 2,
}

/// <summary>
/// Implicit values run from game at 0 to mailbox at 16, so inserting a member renumbers every
/// member after it.
/// </summary>
public enum ZALRANEXPacketCatagory
{
    game = 0,
    user,
    deck,
    hero,
    unit,
    stage,
    equip,
    item,
    shop,
    pvp,
    debug,
    mission,
    supply,
    rtable,
    rune,
    inven,
    mailbox,
}

/// <summary>
/// Implicit values run from login at 0 to setconfig at 53. The members are lowercase, so ToString()
/// yields lowercase text.
/// </summary>
public enum ZALRANEXPacketAPI
{
    login = 0,
    metainfo,
    get,
    setprofile,
    setdeck,
    setname,
    setheroes,
    setunits,
    setrtid,
    getgrow,
    add,
    lvupskill,
    settalent,
    exchange,
    makehero,
    addexp,
    setslot,
    notice,
    enter,
    getall,
    exit,
    spenter,
    spexit,
    upgrade,
    enhance,
    sell,
    disassemble,
    adds,
    lobby,
    viewad,
    toprank,
    detailrank,
    setequip,
    unequip,
    startupgrade,
    completeupgrade,
    usermod,
    request,
    complete,
    extend,
    reward,
    addevent,
    info,
    buy,
    buyinapp,
    recvall,
    recv,
    gacha,
    newlogin,
    newenter,
    tutorial,
    connectsocial,
    trysocial,
    setconfig,
}

//! [서버 응답 패킷]

[System.Serializable]
public struct Recv_MetaInfo
{
    public ResultCode       rs;    //result
    public RecvSystemInfo   sys;    //system info
    public int              resver; //resource data version
    public int              status;
    public string           message;
    public string           url;
    public string           cdn;
}
#endregion TableData
