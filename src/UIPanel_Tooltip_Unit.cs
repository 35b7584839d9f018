/*
 * Forwards unit data to its UITooltip_UnitInfo, always passing false as the third SetData
 * argument, and refreshes it by unit code.
 */
using UnityEngine;

/// <summary>
/// Tooltip panel of one unit (UITooltip_UnitInfo).
/// </summary>
public class UIPanel_Tooltip_Unit : UI_Panel
{
	public UITooltip_UnitInfo m_Tooltip_UnitInfo;

	protected override void OnAwake()
	{
		UI.AddPanel(this);
		EnableFade(0.2f, 0.15f);
	}

	public void SetData(RecvUnitInfo unitInfo, bool use)
	{
		m_Tooltip_UnitInfo.SetData(unitInfo, use, false);
	}

	public void RefreshData(long unitCode)
	{
		m_Tooltip_UnitInfo.RefreshData(unitCode);
	}
}
