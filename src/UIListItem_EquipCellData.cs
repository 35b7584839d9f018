/*
 * Carries a list position and one equipment record, which may be null for an empty cell, into
 * UIListItem_Equip.
 */
#nullable disable
public class UIListItem_EquipCellData : IReuseCellData
{
    public int m_Index;
    public RecvEquipInfo m_RecvEquipInfo;

    public UIListItem_EquipCellData(int index, RecvEquipInfo data)
    {
        this.m_Index = index;
        this.m_RecvEquipInfo = data;
    }

    public int Index
    {
        get => this.m_Index;
        set => this.m_Index = value;
    }
}
