using System;
using System.Collections.Generic;

/// <summary>
/// Timed events ("hot times") of the getall reply. Each HotTimeInfo names its kind in c (1 equipment
/// craft time, 2 equipment level-up experience, 3 PVP honour, 4 PVP win bonus, 5 unit research
/// price), runs from s to e (Unix seconds, server time) and carries its rate in v1 (v2 for the
/// diamond price of a unit research), in percent.
/// </summary>
public class RecvHotTimeInfoData
{
	private const int CRAFT_EQUIP_TIME = 1;
	private const int ENCHANT_EQUIP_EXP = 2;
	private const int PVP_HONOR = 3;
	private const int PVP_WIN_BONUS = 4;
	private const int UNIT_RESEARCH_PRICE = 5;

	/// <summary>
	/// The PVP event the lobby showed (1 honour, 2 win bonus, 0 none), read by the result screen.
	/// </summary>
	public int m_PVPHotTimeType;

	private List<HotTimeInfo> m_List = new List<HotTimeInfo>();

	public void SetData(List<HotTimeInfo> list)
	{
		m_List = list != null ? new List<HotTimeInfo>(list) : new List<HotTimeInfo>();
	}

	public void SetPVPHotTimeType(int type)
	{
		m_PVPHotTimeType = type;
	}

	private static DateTime FromUnix(long seconds)
	{
		return new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds(seconds);
	}

	/// <summary>
	/// The event of this kind running now, or null.
	/// </summary>
	private HotTimeInfo? GetActive(int kind)
	{
		DateTime now = DataManager.Instance.m_RecvSystemData.GetEpochtime();
		for (int i = 0; i < m_List.Count; ++i)
		{
			if (m_List[i].c == kind && FromUnix(m_List[i].s) <= now && now < FromUnix(m_List[i].e))
				return m_List[i];
		}
		return null;
	}

	private string GetLeftTime(int kind)
	{
		HotTimeInfo? info = GetActive(kind);
		if (info == null)
			return string.Empty;

		TimeSpan left = FromUnix(info.Value.e) - DataManager.Instance.m_RecvSystemData.GetEpochtime();
		if (left.Days > 0)
			return string.Format(LocalizationManager.Instance.GetTextValue(1000, LanguageDefine.Type.Common, LanguageDefine.StringType.name), left.Days, left.Hours);
		if (left.Hours > 0)
			return string.Format(LocalizationManager.Instance.GetTextValue(1001, LanguageDefine.Type.Common, LanguageDefine.StringType.name), left.Hours, left.Minutes);
		if (left.Minutes > 0)
			return string.Format(LocalizationManager.Instance.GetTextValue(1002, LanguageDefine.Type.Common, LanguageDefine.StringType.name), left.Minutes, left.Seconds);
		return string.Format(LocalizationManager.Instance.GetTextValue(1003, LanguageDefine.Type.Common, LanguageDefine.StringType.name), left.Seconds);
	}

	public int CheckHotTime_CraftEquipTime() { return GetActive(CRAFT_EQUIP_TIME) != null ? 1 : 0; }
	public int CheckHotTime_EnchantEquipExp() { return GetActive(ENCHANT_EQUIP_EXP) != null ? 1 : 0; }
	public bool CheckHotTime_PVPHonor() { return GetActive(PVP_HONOR) != null; }
	public bool CheckHotTime_PVPWinBonus() { return GetActive(PVP_WIN_BONUS) != null; }
	public int CheckHotTime_UnitResearchPrice() { return GetActive(UNIT_RESEARCH_PRICE) != null ? 1 : 0; }

	public string GetHotTime_CraftEquipTimeTime() { return GetLeftTime(CRAFT_EQUIP_TIME); }
	public string GetHotTime_EnchantEquipExpTime() { return GetLeftTime(ENCHANT_EQUIP_EXP); }
	public string GetHotTime_PVPHonorTime() { return GetLeftTime(PVP_HONOR); }
	public string GetHotTime_PVPWinBonusTime() { return GetLeftTime(PVP_WIN_BONUS); }
	public string GetHotTime_UnitResearchPriceTime() { return GetLeftTime(UNIT_RESEARCH_PRICE); }

	/// <summary>
	/// Material experience during the event (v1 percent of it); unchanged without the event.
	/// </summary>
	public long GetHotTime_EnchantEquipExp(long exp)
	{
		HotTimeInfo? info = GetActive(ENCHANT_EQUIP_EXP);
		if (info == null)
			return exp;
		return exp * info.Value.v1 / 100;
	}

	/// <summary>
	/// A unit research price during the event: type 1 the gold price (v1 percent of it), type 2
	/// the diamond price (v2 percent); unchanged without the event.
	/// </summary>
	public long GetHotTime_UnitResearchPrice(int type, long price)
	{
		HotTimeInfo? info = GetActive(UNIT_RESEARCH_PRICE);
		if (info == null)
			return price;
		long rate = type == 2 ? info.Value.v2 : info.Value.v1;
		return price * rate / 100;
	}
}
