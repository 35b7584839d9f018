using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// List of rows: the data added with AddItem, shown by one cell per item instantiated from
/// m_CellPrefab under the grid (cells are kept and reused). UpdateAllCellData hands each cell its
/// data through UIReuseScrollViewCell.UpdateData.
/// </summary>
public class UIReuseGrid : MonoBehaviour
{
	public GameObject m_CellPrefab;

	private List<IReuseCellData> m_ListData = new List<IReuseCellData>();
	private List<GameObject> m_ListCell = new List<GameObject>();
	private int m_ScrollIndex = 0;

	public void ClearItem(bool resetPosition = true)
	{
		m_ListData.Clear();
		if (resetPosition)
			m_ScrollIndex = 0;
	}

	public void AddItem(IReuseCellData item, bool resetPosition = true)
	{
		m_ListData.Add(item);
		if (resetPosition)
			m_ScrollIndex = 0;
	}

	public void UpdateAllCellData()
	{
		for (int i = 0; i < m_ListData.Count; ++i)
		{
			GameObject cell = GetCell(i);
			if (cell == null)
				break;
			if (cell.activeSelf == false)
				cell.SetActive(true);

			UIReuseScrollViewCell view = cell.GetComponent<UIReuseScrollViewCell>();
			if (view != null)
				view.UpdateData(m_ListData[i]);
		}

		for (int i = m_ListData.Count; i < m_ListCell.Count; ++i)
		{
			if (m_ListCell[i] != null)
				m_ListCell[i].SetActive(false);
		}
	}

	/// <summary>
	/// Shows the same rows again (after their data changed).
	/// </summary>
	public void RefreshList()
	{
		UpdateAllCellData();
	}

	/// <summary>
	/// Scrolls so that row index is the first one shown.
	/// </summary>
	public void SetPostion(int index)
	{
		if (index < 0)
			index = 0;
		m_ScrollIndex = index;
	}

	private GameObject GetCell(int index)
	{
		while (m_ListCell.Count <= index)
		{
			if (m_CellPrefab == null)
				return null;
			GameObject cell = Instantiate(m_CellPrefab, transform);
			cell.name = m_CellPrefab.name + "_" + m_ListCell.Count;
			m_ListCell.Add(cell);
		}
		if (m_ListCell[index] == null)
		{
			m_ListCell[index] = Instantiate(m_CellPrefab, transform);
		}
		return m_ListCell[index];
	}
}
