/*
 * Shows one row of the PVP grade table in a reusable scroll list. UpdateData unwraps a
 * UIListItem_Ranking_GradeCellData and passes its index and RankingGradeInfo to SetData, which
 * tints the labels, fills them and picks the grade sprite. RankingGradeInfo holds one row's
 * values, either given to it or generated at random.
 */
using UnityEngine;

public class UIListItem_Ranking_Grade : UIReuseScrollViewCell
{
	// 컨트롤 된 UIWidget 들
	public UISprite m_Sprite_Grade = null;	// 등급
	public UILabel m_Label_Grade = null;	// 등급
	public UILabel m_Label_Score = null;	// 점수
	public UILabel m_Label_Win = null;		// 승
	public UILabel m_Label_Lose = null;		// 패
	public UILabel m_Label_Get = null;		// 획득 점수

	// 데이터를 변경하도록 한다.
	// [인자] CellData : UpdateCell()에서 인자로 넘어오는 데이터
	public override void UpdateData( IReuseCellData CellData )
	{
		// 타입이 맞는지 검사
		UIListItem_Ranking_GradeCellData tUIListItem_Ranking_GradeCellData = CellData as UIListItem_Ranking_GradeCellData;

		// Data of any other cell type is ignored, and the labels keep whatever an earlier call put
		// in them.
		if ( null == tUIListItem_Ranking_GradeCellData )
			return;

		SetData(tUIListItem_Ranking_GradeCellData.m_Index, tUIListItem_Ranking_GradeCellData.data);
	}

	public void SetData(int idx, RankingGradeInfo info)
	{
		// Row 0 gets a gold tint on every label and all other rows are reset to white. The reset
		// matters because cells are reused and would otherwise keep the gold from an earlier row
		// 0.
		if(idx.Equals(0))
		{
			m_Label_Grade.color = new Color32(245, 186, 57, 255);
			m_Label_Score.color = new Color32(245, 186, 57, 255);
			m_Label_Win.color = new Color32(245, 186, 57, 255);
			m_Label_Lose.color = new Color32(245, 186, 57, 255);
			m_Label_Get.color = new Color32(245, 186, 57, 255);
		}
		else
		{
			m_Label_Grade.color = new Color32(255, 255, 255, 255);
			m_Label_Score.color = new Color32(255, 255, 255, 255);
			m_Label_Win.color = new Color32(255, 255, 255, 255);
			m_Label_Lose.color = new Color32(255, 255, 255, 255);
			m_Label_Get.color = new Color32(255, 255, 255, 255);
		}

		// The stored grade is offset by one for both the text and the sprite name; for example,
		// grade 3 calls GetPVPRankingGrade(4) and uses sprite Challenge_Class_4.
		m_Label_Grade.text = CommonDefine.UI.GetPVPRankingGrade(info.grade+1);
		m_Label_Score.text = info.score;
		m_Label_Win.text = info.win.ToString();
		m_Label_Lose.text = info.lose.ToString();
		m_Label_Get.text = info.point.ToString();
		m_Sprite_Grade.spriteName = string.Format("Challenge_Class_{0}", info.grade+1);
	}
}

public class RankingGradeInfo
{
	public int grade;
	public string score;
	public long win;
	public long lose;
	public long point;

	/// <summary>
	/// Random.Range with int arguments excludes its upper bound, so grade is 1 to 9, win and lose
	/// are 0 to 999, point is 0 to 9999, and score reads like "523 ~ 6104".
	/// </summary>
	public RankingGradeInfo ()
	{
		score = string.Format("{0} ~ {1}", Random.Range(1, 2000), Random.Range(4000, 8000));
		grade = Random.Range(1, 10);
		win = Random.Range(0, 1000);
		lose = Random.Range(0, 1000);
		point = Random.Range(0, 10000);
	}

	public RankingGradeInfo (string s, int g, long w, long l, long p)
	{
		score = s;
		grade = g;
		win = w;
		lose = l;
		point = p;
	}
}

/// <summary>
/// ReuseScrollView에서 Cell에 넘겨주는 데이터 UIListItem_Ranking_GradeCellData 구현부
/// </summary>
public class UIListItem_Ranking_GradeCellData : IReuseCellData
{
	// 인덱스
	public int m_Index = -1;
	public RankingGradeInfo data = null;

	public UIListItem_Ranking_GradeCellData( int index, RankingGradeInfo info )
	{
		this.m_Index = index;
		data = info;
	}

	public int Index
	{
		get
		{
			return this.m_Index;
		}

		set
		{
			this.m_Index = value;
		}
	}
}
