using System;
using System.Collections.Generic;

/// <summary>
/// Reply of game/getall: everything the main menu needs in one packet.
/// </summary>
[Serializable]
public struct Recv_GetAll
{
	public ResultCode rs;
	public RecvSystemInfo sys;
	public UserInfo user;
	public GrowInfo grow;
	public List<DeckInfo> decks;
	public List<EquipInfo> equips;
	public List<HeroInfo> heroes;
	public List<int> units;
	public List<UnitUpgrade> unitupg;
	public List<int> cs;
	public List<int> acs;
	public List<int> ss;
	public List<int> cls;
	public List<ItemInfo> items;
	public int alertmission;
	public List<HotTimeInfo> ht;
	public List<NoticeInfo> notice;
}
