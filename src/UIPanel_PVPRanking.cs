/*
 * Shows the PVP top ranking list and keeps a separate row for the local player. Every enable calls
 * Invalidate and then requests ranks 1 to 200 through WebPacketManager. When RecvPacketEnd
 * receives a list, it sorts the list and looks for the player's own user ID. If that ID is
 * missing, it builds a matching entry from local user, PVP and deck data. It then rebuilds the
 * reuse grid from the sorted list.
 */
using UnityEngine;
using System.Collections.Generic;
using static Sort;

public class UIPanel_PVPRanking : UI_Panel {
	public GameObject m_Prefabs_Ranking;
	public Transform m_Transform_Item;
	public UIReuseGrid m_Grid_Ranking;
	public UIPanel m_ScrollView;

	/// <summary>
	/// The player's own row is instantiated once on first use and only updated after that.
	/// </summary>
	private UIListItem_PVPRanking m_ListItem_Ranking = null;

	private List<PVPRankInfo> m_RankingList = new List<PVPRankInfo>();

	private int m_Page = 0;

	private bool m_isInvalidateState = false;

	protected override void OnAwake() {
		UI.AddPanel(this);
		
		EnableFade(0.2f, 0.15f);
	}

	void OnEnable() {
		m_isInvalidateState = false;
		Invalidate();
	}

	protected override void OnInvalidate() {
		m_isInvalidateState = true;

		RefreshSetting();
	}

	void RefreshSetting() {
		m_Page = 0;
		WebPacketManager.Instance.Send_Packet_PVP_TopRank(1, 200);
	}

	public void RecvPacketEnd(List<PVPRankInfo> rankilist) {
		if (m_RankingList == null) {
			m_RankingList = new List<PVPRankInfo> ();
		}
		// The received list is kept by reference, and Sort reorders it in place, so the caller's
		// list ends up sorted as well.
		m_RankingList = rankilist;
		m_RankingList.Sort(new Sort_Rank(true));

		bool hasrank = false;
		// This is a linear search on the user ID field u; only the first match is shown.
		for(int i = 0; i < m_RankingList.Count; i++) {
			var rank = m_RankingList[i];
			if (rank.u.Equals (DataManager.Instance.m_RecvUserData.m_nUserID)) {
				SetData_MyRanking (m_RankingList [i]);
				hasrank = true;
				break;
			}
		}

		if(hasrank == false) {
			var myrank = new PVPRankInfo();
			myrank.n = DataManager.Instance.m_RecvUserData.m_strUserName;
			myrank.l = DataManager.Instance.m_RecvUserData.m_nLevel;
			myrank.p = DataManager.Instance.m_RecvUserData.m_nIconNumber;

			myrank.g = DataManager.Instance.m_RecvPvpInfo.m_nGrade;
			myrank.r = DataManager.Instance.m_RecvPvpInfo.m_nLeagueRank;
			myrank.w = DataManager.Instance.m_RecvPvpInfo.m_nWinPoint;
			// The fallback entry uses the currently selected deck. Field hs gets that deck's hero
			// table IDs. Field us gets unit code and count pairs laid out flat. For example, units
			// (7, 3) and (9, 1) become 7, 3, 9, 1.
			var choicedeck = DataManager.Instance.m_RecvUserData.m_nUsedDeck;
			myrank.hs = new List<long>();
			for(int i = 0; i < DataManager.Instance.m_RecvDeckData.GetRecvDeckInfo(choicedeck).m_ListHeroTableID.Count; i++) {
				myrank.hs.Add(DataManager.Instance.m_RecvDeckData.GetRecvDeckInfo(choicedeck).m_ListHeroTableID[i]);
			}
			myrank.us = new List<long>();
			for(int i = 0; i < DataManager.Instance.m_RecvDeckData.GetRecvDeckInfo(choicedeck).m_ListUnitInfo.Count; i++) {
				myrank.us.Add(DataManager.Instance.m_RecvDeckData.GetRecvDeckInfo(choicedeck).m_ListUnitInfo[i].unitCode);
				myrank.us.Add(DataManager.Instance.m_RecvDeckData.GetRecvDeckInfo(choicedeck).m_ListUnitInfo[i].unitCount);
			}
			SetData_MyRanking (myrank);
		}

		SetData_Ranking();
	}

	void SetData_MyRanking(PVPRankInfo info) {
		// The row is placed at the origin under m_Transform_Item with unit scale and given a fixed
		// name.
		if (m_ListItem_Ranking == null) {
			GameObject item = GameObject.Instantiate (m_Prefabs_Ranking, m_Transform_Item) as GameObject;
			item.transform.localScale = Vector3.one;
			item.transform.localPosition = new Vector3(0f, 0f, 0f);
			item.name = "PVPRanking_ME";

			m_ListItem_Ranking = item.GetComponent<UIListItem_PVPRanking>();
			m_ListItem_Ranking.SetData(10, info, true);
		}else{
			m_ListItem_Ranking.SetData(10, info, true);
		}
	}

	/// <summary>
	/// Setting the SpringPanel strength to zero stops any spring animation from pulling the view.
	/// Zeroing both the panel's position and its clip offset then returns the list to its start.
	/// </summary>
	public void ResetPos() {
		if(m_ScrollView == null) {
			return;
		}

		SpringPanel sp = m_ScrollView.GetComponent<SpringPanel>();
		if(sp != null) {
			sp.strength = 0.0f;
		}
		m_ScrollView.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
		m_ScrollView.clipOffset = new Vector2(0.0f, 0.0f);
	}

	void SetData_Ranking() {
		ResetPos();

		// The grid is cleared and refilled in sorted order, and each cell carries its index i
		// alongside its rank data. Cell data is only pushed to the visible items once all rows are
		// added.
		m_Grid_Ranking.ClearItem(false);
		for(int i = 0; i < m_RankingList.Count; i++) {	
			var ranking = m_RankingList[i];
			UIListItem_PVPRankingCellData cell = new UIListItem_PVPRankingCellData(i, ranking);
			m_Grid_Ranking.AddItem(cell, false);
		}
		m_Grid_Ranking.UpdateAllCellData();
	}
}
