/*
 * Carries one unit list cell's data: its index, a unit record (null shows an empty slot), whether
 * it is selected, and the sort type that chooses between the tribe icon and the level display.
 */
using UnityEngine;

public class UIListItem_UnitCellData : IReuseCellData
{
    public int m_Index;
    public RecvUnitInfo m_UnitInfo;
    public bool m_Select;
    public int m_SortType;

    public UIListItem_UnitCellData(int index, RecvUnitInfo data, bool select, int sortType)
    {
        this.m_Index = index;
        this.m_UnitInfo = data;
        this.m_Select = select;
        this.m_SortType = sortType;
    }

    public int Index
    {
        get { return this.m_Index; }
        set { this.m_Index = value; }
    }
}
