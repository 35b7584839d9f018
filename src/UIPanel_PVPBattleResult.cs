using UnityEngine;

/// <summary>
/// Result of the last PVP battle, opened from the main menu (GameResultData): win or loss, and
/// the rank points before and after (RecvPvpInfo).
/// </summary>
public class UIPanel_PVPBattleResult : UI_Panel
{
	public GameObject m_Group_Win;
	public GameObject m_Group_Lose;
	public UILabel m_Label_Result;
	public UILabel m_Label_WinPoint;

	protected override void OnAwake()
	{
		UI.AddPanel(this);
	}

	protected override void OnInvalidate()
	{
		bool win = DataManager.Instance.m_GameResultData.m_PVP_Result_User_Win;
		m_Group_Win.SetActive(win);
		m_Group_Lose.SetActive(!win);
		m_Label_Result.text = win ? "WIN" : "LOSE";
		if (DataManager.Instance.m_RecvPvpInfo != null)
		{
			m_Label_WinPoint.text = string.Format("{0} > {1}", DataManager.Instance.m_RecvPvpInfo.m_nWinPoint_Old, DataManager.Instance.m_RecvPvpInfo.m_nWinPoint);
		}
	}

	public override void OnButtonClose()
	{
		SetVisible(false);
		UI.SetVisiblePanel<UIPanel_PVPBattleLobby>(true);
	}
}
