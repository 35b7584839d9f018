/*
 * Fills a reusable ranking cell from a PVPRankInfo. The cell shows a medal or number, level, name,
 * score, picture and grade sprite. A flag switches to the player's own row style. Pressing the
 * info button opens a panel with the stored entry.
 */
using UnityEngine;
using System;

public class UIListItem_PVPRanking : UIReuseScrollViewCell
{
	public GameObject m_Object_MyBG;
	public GameObject m_Object_RankingBG; 
	public UISprite m_Sprite_BG;
	public UISprite m_Sprite_Ranking;
	public UISprite m_Sprite_Grade;
	public UISprite m_Sprite_User;
	public UILabel m_Label_Ranking;
	public UILabel m_Label_Level;
	public UILabel m_Label_Name;
	public UILabel m_Label_Score;
	PVPRankInfo m_Info;

	public override void UpdateData(IReuseCellData CellData)
	{
		UIListItem_PVPRankingCellData item = CellData as UIListItem_PVPRankingCellData;
		if (item == null) {
			return;
		}

		// List cells always pass their index and use the default me of false. Only a direct
		// SetData call can request the own-row style.
		SetData(item.m_Index, item.data);
	}

	/// <summary>
	/// The own row uses its own background and a larger 66x76 rank sprite. Other rows use 56x70 and
	/// alternate colours by parity: indices 0 and 2 share the first colour, 1 and 3 the second.
	/// </summary>
	public void SetData(int idx, PVPRankInfo info, bool me = false)
	{
		m_Info = info;

		if (me) {
			m_Object_MyBG.SetActive (true);
			m_Object_RankingBG.SetActive (false);
			m_Sprite_Ranking.width = 66;
			m_Sprite_Ranking.height = 76;
		} else {
			m_Object_MyBG.SetActive (false);
			m_Object_RankingBG.SetActive (true);
			m_Sprite_Ranking.width = 56;
			m_Sprite_Ranking.height = 70;
			if (idx % 2 == 0) {
				m_Sprite_BG.color = new Color32 (18, 33, 38, 255);
			} else {
				m_Sprite_BG.color = new Color32 (11, 23, 17, 255);
			}
		}

		// Positions 0 to 2 show the medal sprites Rank_Icon_1 to Rank_Icon_3. Later positions show
		// the numeric label.
		if (idx.Equals(0)) {
			m_Sprite_Ranking.gameObject.SetActive (true);
			m_Sprite_Ranking.spriteName = "Rank_Icon_1";
			m_Label_Ranking.gameObject.SetActive (false);
		} else if (idx.Equals(1)) {
			m_Sprite_Ranking.gameObject.SetActive (true);
			m_Sprite_Ranking.spriteName = "Rank_Icon_2";
			m_Label_Ranking.gameObject.SetActive (false);
		} else if(idx.Equals(2)) {
			m_Sprite_Ranking.gameObject.SetActive (true);
			m_Sprite_Ranking.spriteName = "Rank_Icon_3";
			m_Label_Ranking.gameObject.SetActive (false);
		} else {
			m_Sprite_Ranking.gameObject.SetActive (false);
			m_Label_Ranking.gameObject.SetActive (true);
		}

		// An r of 0 overrides the medal choice, even at position 0, and shows fixed text.
		// Otherwise the label text is set even when a medal hides it.
		if (info.r.Equals (0)) {
			m_Sprite_Ranking.gameObject.SetActive (false);
			m_Label_Ranking.gameObject.SetActive (true);
			m_Label_Ranking.text = "순위권 밖";
		} else {
			m_Label_Ranking.text = string.Format ("{0}", info.r);
		}
		
		m_Label_Level.text = string.Format ("Lv.{0}", info.l);
		m_Label_Name.text = info.n;
		m_Label_Score.text = string.Format ("{0}", info.w);
		m_Sprite_User.spriteName = CommonDefine.UI.GetPictureName (info.p);
		// Grade g is offset by one, so g 0 selects Challenge_Class_1.
		m_Sprite_Grade.spriteName = string.Format ("Challenge_Class_{0}", info.g + 1);
	}

	public void OnButton_Info()
	{
		UI.SetVisiblePanel<UIPanel_PVPRanking_Info> (true, delegate(UIPanel_PVPRanking_Info panel) { 
			if (panel != null) {
				panel.Refresh_DeckInfo (m_Info, 1);
			}
		});
	}
}

public class UIListItem_PVPRankingCellData : IReuseCellData
{
	public int m_Index = 0;
	public PVPRankInfo data;

	public UIListItem_PVPRankingCellData(int index, PVPRankInfo info)
	{
		m_Index = index;
		data = info;
	}

	public int Index { get { return m_Index; } set { m_Index = value; } } 
}
