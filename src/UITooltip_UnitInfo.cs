using UnityEngine;

/// <summary>
/// A unit's detail: name, level, cost and stats, and whether it is in the deck.
/// </summary>
public class UITooltip_UnitInfo : MonoBehaviour
{
	public UILabel m_Label_Name;
	public UILabel m_Label_Level;
	public UILabel m_Label_Cost;
	public UILabel m_Label_HP;
	public UILabel m_Label_Atk;
	public UILabel m_Label_Def;
	public GameObject m_Object_Use;
	public GameObject m_Button_Prev;
	public GameObject m_Button_Next;

	private RecvUnitInfo m_UnitInfo = null;
	private bool m_Use = false;

	public void SetData(RecvUnitInfo unitInfo, bool use = false, bool viewArrowButton = true)
	{
		m_UnitInfo = unitInfo;
		m_Use = use;
		m_Button_Prev.SetActive(viewArrowButton);
		m_Button_Next.SetActive(viewArrowButton);
		RefreshInfo();
	}

	private void RefreshInfo()
	{
		if (m_UnitInfo == null)
			return;
		m_Label_Name.text = m_UnitInfo.GetData_Name();
		m_Label_Level.text = m_UnitInfo.GetData_Level().ToString();
		m_Label_Cost.text = m_UnitInfo.GetData_Cost().ToString();
		m_Label_HP.text = m_UnitInfo.GetData_HP().ToString();
		m_Label_Atk.text = m_UnitInfo.GetData_Atk().ToString();
		m_Label_Def.text = m_UnitInfo.GetData_Def().ToString();
		m_Object_Use.SetActive(m_Use && m_UnitInfo.m_Is_Use);
	}

	/// <summary>
	/// The unit changed (an upgrade made unitCode): show it as the account holds it now.
	/// </summary>
	public void RefreshData(long unitCode)
	{
		RecvUnitInfo unitInfo = DataManager.Instance.m_RecvUnitData.GetRecvUnitInfo(unitCode);
		if (unitInfo != null)
			m_UnitInfo = unitInfo;
		RefreshInfo();
	}

	/// <summary>
	/// The deck was saved: the in-deck mark may have changed.
	/// </summary>
	public void RecvSaveDeck()
	{
		if (m_UnitInfo != null)
			RefreshData(m_UnitInfo.m_nCode);
	}
}
