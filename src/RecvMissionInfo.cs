/// <summary>
/// One mission of a kind (CommonDefine.MissionType: day, season, achievement) with its table row
/// and state: progress count, open now, complete, reward taken.
/// </summary>
public class RecvMissionInfo
{
	public int m_nType;
	public long m_nCode;
	public int m_nCount;
	public bool m_bOpen;
	public bool m_bCompelete;
	public bool m_bReward;

	public dailyMissionInfo m_TableData_Daily;
	public seasonMissionInfo m_TableData_Season;
	public achievementMissionInfo m_TableData_Achievement;

	public RecvMissionInfo(int type, int code, int count)
	{
		m_nType = type;
		m_nCode = code;
		m_nCount = count;

		if (type == CommonDefine.MissionType.Day)
			TableManager.Get().m_DailyMissionInfoTable.GetData(code, out m_TableData_Daily);
		else if (type == CommonDefine.MissionType.Season)
			TableManager.Get().m_SeasonMissionInfoTable.GetData(code, out m_TableData_Season);
		else if (type == CommonDefine.MissionType.Achievement)
			TableManager.Get().m_AchievementMissionInfoTable.GetData(code, out m_TableData_Achievement);
	}

	/// <summary>
	/// The mission's table row, whichever kind it is (the three rows have the same fields); null without a row.
	/// </summary>
	public dailyMissionInfo GetTableData()
	{
		if (m_TableData_Daily != null)
			return m_TableData_Daily;
		if (m_TableData_Season != null)
			return m_TableData_Season;
		return m_TableData_Achievement;
	}

	/// <summary>
	/// The count that completes the mission (its table's conditionValue; 0 without a row).
	/// </summary>
	public int GetConditionValue()
	{
		return GetTableData() != null ? GetTableData().conditionValue : 0;
	}

	/// <summary>
	/// Open when the server lists it open or rewarded; complete when its reward was taken or the
	/// count reached the condition.
	/// </summary>
	public void SetState(bool open, bool reward)
	{
		m_bReward = reward;
		m_bOpen = open || reward;
		m_bCompelete = reward || (GetConditionValue() > 0 && m_nCount >= GetConditionValue());
	}
}
