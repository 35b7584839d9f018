/*
 * Builds a scrollable list of PVP grade rows from the PVP info table. Enabling the panel clears
 * the invalidate flag and calls Invalidate. OnInvalidate sets the flag, so RefreshSetting rebuilds
 * the row list, moves the scroll view back to its origin and refills the reuse grid with one cell
 * per row.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIPanel_Ranking_Grade : UI_Panel
{
	public UIReuseGrid m_Grid_Ranking;
	public UIPanel m_ScrollView;

	private bool		m_isInvalidateState = false;
	private List<RankingGradeInfo>	m_List		= new List<RankingGradeInfo>();

	protected override void OnAwake()
	{
		UI.AddPanel(this);
		EnableFade(0.2f, 0.15f);
	}

	void OnEnable()
	{
		m_isInvalidateState = false;
		Invalidate();
	}

	protected override void OnInvalidate()
	{
		m_isInvalidateState = true;
		RefreshSetting();
	}

	private void RefreshSetting()
	{
		if(false == m_isInvalidateState)
			return;

		
		SetData_RankingGrade();
	}

    public void ResetPos()
    {
        if (null == m_ScrollView)
            return;


        SpringPanel sp = m_ScrollView.GetComponent<SpringPanel>();
        if (null != sp)
        {
            sp.strength = 0.0f;
        } 
        
        m_ScrollView.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
        // Position and clip offset are both zeroed, so the view returns to its origin.
        m_ScrollView.clipOffset = new Vector2(0f, 0f);
    }


    void SetData_RankingGrade()
	{
        SetRankingList();
        ResetPos();
        
		// Old cells are cleared first; without this, each refresh would append to the previous
		// rows.
		m_Grid_Ranking.ClearItem(false);

		// Cell 추가
		for (int i=0; i < m_List.Count; ++i)
		{
			UIListItem_Ranking_GradeCellData data = new UIListItem_Ranking_GradeCellData(i, m_List[i]);
			m_Grid_Ranking.AddItem(data, false);
		}

		m_Grid_Ranking.UpdateAllCellData();
	}


    void SetRankingList()
    {
        m_List.Clear();


        int maxCount = TableManager.Get().m_PVPInfoTable.dataMap.Count - 1;
        // Walks keys from Count-1 down to 1 and skips key 0. For example, five entries give rows
        // for keys 4, 3, 2 and 1, highest first.
        for (int i = maxCount; i > 0; --i)
        {
            pvpInfo info = null;
            TableManager.Get().m_PVPInfoTable.GetData(i, out info);

            if (null != info)
            {
                string strGrade = string.Empty;
                // The highest key shows only its minWp; every other row shows a "min ~ max" range.
                if(i.Equals(maxCount))
                {
                    strGrade = info.minWp.ToString();
                }
                else
                {
                    strGrade = string.Format("{0} ~ {1}", info.minWp, info.maxWp);
                }

                RankingGradeInfo rkInfo = new RankingGradeInfo(strGrade, i, info.honorWin, info.honorLose, info.HonorMax);
                m_List.Add(rkInfo);
            }
        }
    }
}
