using UnityEngine;

/// <summary>
/// One unit upgrade in progress on the unit screen: the unit's name and the time left (empty slot
/// when there is none).
/// </summary>
public class UIUnitManage_UnitUpgrade : MonoBehaviour
{
	public GameObject m_Group_Info;
	public GameObject m_Group_Empty;
	public UILabel m_Label_Name;
	public UILabel m_Label_Time;

	private RecvUpgradeUnitInfo m_Info;

	public void SetData(RecvUpgradeUnitInfo info)
	{
		m_Info = info;
		m_Group_Info.SetActive(info != null);
		m_Group_Empty.SetActive(info == null);
		if (info == null)
			return;
		RecvUnitInfo unitInfo = new RecvUnitInfo(info.m_nCode, false);
		m_Label_Name.text = unitInfo.GetData_Name();
		m_Label_Time.text = info.GetTime();
	}

	// The time left counts down; GetTime also moves the info's remaining time that the unit
	// screen's progress and finish state read.
	private void Update()
	{
		if (m_Info != null)
			m_Label_Time.text = m_Info.GetTime();
	}
}
