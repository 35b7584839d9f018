using UnityEngine;

/// <summary>
/// The hero list of the hero screen: every hero of the account in a UIReuseGrid of UIListItem_Hero
/// cells, sorted by the screen's sort (0 enchant, 1 type, 2 race), the selected hero marked.
/// </summary>
public class UIHeroManage_HeroList : MonoBehaviour
{
	public UIReuseGrid m_Grid;

	private long m_SelectCode = -1L;

	public void OpenList(long selectCode, bool refreshList, int sortType, bool sortUp)
	{
		gameObject.SetActive(true);
		m_SelectCode = selectCode;
		SetData_Hero(refreshList, sortType, sortUp);
	}

	public void SetData_Hero(bool resetList, int sortType, bool sortUp)
	{
		RecvHeroData heroData = DataManager.Instance.m_RecvHeroData;
		heroData.CheckIsUse();

		if (sortType.Equals(0))
			heroData.SetSort_Enchant(sortUp, true);
		else if (sortType.Equals(1))
			heroData.SetSort_Type(sortUp, true);
		else if (sortType.Equals(2))
			heroData.SetSort_Race(sortUp, true);

		m_Grid.ClearItem(resetList);
		for (int i = 0; i < heroData.GetListRecvHeroInfoCount(); ++i)
		{
			RecvHeroInfo info = heroData.GetListRecvHeroInfo(i);
			m_Grid.AddItem(new UIListItem_HeroCellData(i, info, info.m_nCode.Equals(m_SelectCode), sortType), resetList);
		}
		m_Grid.UpdateAllCellData();
	}
}
