
/// <summary>
/// Cell data of one crest row (UIListItem_Crest).
/// </summary>
public class UIListItem_CrestCellData : IReuseCellData
{
	public int m_Index;
	public RecvCrestInfo m_CrestInfo;
	public bool m_Select;

	public UIListItem_CrestCellData(int index, RecvCrestInfo info, bool select)
	{
		m_Index = index;
		m_CrestInfo = info;
		m_Select = select;
	}

	public int Index
	{
		get { return m_Index; }
		set { m_Index = value; }
	}
}
