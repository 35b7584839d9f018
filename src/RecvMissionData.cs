using System.Collections.Generic;

/// <summary>
/// The missions of the three kinds. For each kind the server sends the codes whose reward was
/// taken (c), the codes open now (o) and the progress of the open ones (a: code to count, read
/// from the raw reply into RecvMissionInfo). m_*_Mission_Complete lists the complete missions whose
/// reward waits (the badge counts).
/// </summary>
public class RecvMissionData
{
	public List<RecvMissionInfo> m_List_Daily;
	public List<RecvMissionInfo> m_List_Season;
	public List<RecvMissionInfo> m_List_Achievement;

	public List<RecvMissionInfo> m_Daily_Mission_Complete;
	public List<RecvMissionInfo> m_Season_Mission_Complete;
	public List<RecvMissionInfo> m_Achievement_Mission_Complete;

	private List<int> m_DayC = new List<int>();
	private List<int> m_DayO = new List<int>();
	private List<int> m_SeaC = new List<int>();
	private List<int> m_SeaO = new List<int>();
	private List<int> m_AchC = new List<int>();
	private List<int> m_AchO = new List<int>();

	public RecvMissionData()
	{
		m_List_Daily = new List<RecvMissionInfo>();
		m_List_Season = new List<RecvMissionInfo>();
		m_List_Achievement = new List<RecvMissionInfo>();
		m_Daily_Mission_Complete = new List<RecvMissionInfo>();
		m_Season_Mission_Complete = new List<RecvMissionInfo>();
		m_Achievement_Mission_Complete = new List<RecvMissionInfo>();
	}

	private static List<int> Copy(List<int> list)
	{
		return list != null ? new List<int>(list) : new List<int>();
	}

	public void SetData_DAYC(List<int> list) { m_DayC = Copy(list); }
	public void SetData_DAYO(List<int> list) { m_DayO = Copy(list); }
	public void SetData_SEAC(List<int> list) { m_SeaC = Copy(list); }
	public void SetData_SEAO(List<int> list) { m_SeaO = Copy(list); }
	public void SetData_ACHC(List<int> list) { m_AchC = Copy(list); }
	public void SetData_ACHO(List<int> list) { m_AchO = Copy(list); }

	public void SetData_DAYA(List<RecvMissionInfo> list)
	{
		m_List_Daily = new List<RecvMissionInfo>(list);
		Refresh_DAYA();
	}

	public void SetData_SEAA(List<RecvMissionInfo> list)
	{
		m_List_Season = new List<RecvMissionInfo>(list);
		Refresh_SEAA();
	}

	public void SetData_ACHA(List<RecvMissionInfo> list)
	{
		m_List_Achievement = new List<RecvMissionInfo>(list);
		Refresh_ACHA();
	}

	public void Refresh_DAYA()
	{
		Refresh(CommonDefine.MissionType.Day, m_List_Daily, m_DayC, m_DayO, m_Daily_Mission_Complete);
	}

	public void Refresh_SEAA()
	{
		Refresh(CommonDefine.MissionType.Season, m_List_Season, m_SeaC, m_SeaO, m_Season_Mission_Complete);
	}

	public void Refresh_ACHA()
	{
		Refresh(CommonDefine.MissionType.Achievement, m_List_Achievement, m_AchC, m_AchO, m_Achievement_Mission_Complete);
	}

	/// <summary>
	/// Rebuilds the state of one kind from the rewarded and open codes: codes not in the list yet
	/// join it with no progress; the list is sorted rewardable first.
	/// </summary>
	private void Refresh(int type, List<RecvMissionInfo> list, List<int> rewarded, List<int> open, List<RecvMissionInfo> complete)
	{
		List<int> codes = new List<int>(open);
		codes.AddRange(rewarded);
		for (int i = 0; i < codes.Count; ++i)
		{
			if (list.Exists(x => x.m_nCode == codes[i]) == false)
				list.Add(new RecvMissionInfo(type, codes[i], 0));
		}

		complete.Clear();
		for (int i = 0; i < list.Count; ++i)
		{
			int code = (int)list[i].m_nCode;
			list[i].SetState(open.Contains(code), rewarded.Contains(code));
			if (list[i].m_bCompelete && list[i].m_bReward == false)
				complete.Add(list[i]);
		}
		list.Sort(new Sort.Sort_Mission(0, false));
	}
}
