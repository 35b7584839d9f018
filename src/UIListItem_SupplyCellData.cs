/*
 * Carries the data for one supply list cell: its index plus a supply slot record and a gacha
 * offer. UIListItem_Supply checks m_SupplyData first, so it wins if both are set.
 */
using UnityEngine;

public class UIListItem_SupplyCellData : IReuseCellData
{
    public int m_index;
    public RecvSupplyInfo m_SupplyData;
    public gachaInfo m_GachaInfo;

    public UIListItem_SupplyCellData(int index, RecvSupplyInfo data, gachaInfo info)
    {
        this.m_index = index;
        this.m_SupplyData = data;
        this.m_GachaInfo = info;
    }

    public int Index
    {
        get { return this.m_index; }
        set { this.m_index = value; }
    }
}
