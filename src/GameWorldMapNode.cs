/// <summary>
/// One cell of the battle map grid: its centre in world units, whether it can be walked on, and the
/// costs the path search keeps for it. Ordered for the open list by total cost, then by the
/// estimate to the goal.
/// </summary>
public class GameWorldMapNode : IHeapItem<GameWorldMapNode>
{
	public readonly int nGridX;
	public readonly int nGridY;
	public readonly GameWorldPosition vecWorldPos;

	/// <summary>Blocked by the map itself.</summary>
	public bool bBlocked;
	/// <summary>Blocked this frame by a structure standing on it.</summary>
	public bool bRunTimeBlocked;

	public int gCost;
	public int hCost;
	public GameWorldMapNode parent;
	public int nSearchID;
	public bool bClosed;

	int m_nHeapIndex;

	public GameWorldMapNode(int nGridX, int nGridY, GameWorldPosition vecWorldPos)
	{
		this.nGridX = nGridX;
		this.nGridY = nGridY;
		this.vecWorldPos = vecWorldPos;
	}

	public int fCost
	{
		get { return gCost + hCost; }
	}

	public int IHeapIndex
	{
		get { return m_nHeapIndex; }
		set { m_nHeapIndex = value; }
	}

	public bool CheckWalkable(GameWorldMap.PATH_TYPE ePathType)
	{
		if (bBlocked)
			return false;
		if (ePathType == GameWorldMap.PATH_TYPE.GROUND && bRunTimeBlocked)
			return false;
		return true;
	}

	/// <summary>Lower total cost first; on a tie the one nearer the goal.</summary>
	public int CompareTo(GameWorldMapNode other)
	{
		int nCompare = fCost.CompareTo(other.fCost);
		if (nCompare == 0)
			nCompare = hCost.CompareTo(other.hCost);
		return nCompare;
	}
}
