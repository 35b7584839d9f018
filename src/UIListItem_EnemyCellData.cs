
/// <summary>
/// Cell data of one enemy of a stage (UISlot_Enemy's grid).
/// </summary>
public class UIListItem_EnemyCellData : IReuseCellData
{
	public int m_Index;
	public EnemyInfo m_EnemyInfo;

	public UIListItem_EnemyCellData(int index, EnemyInfo info)
	{
		m_Index = index;
		m_EnemyInfo = info;
	}

	public int Index
	{
		get { return m_Index; }
		set { m_Index = value; }
	}
}
