/*
 * Lays a fixed grid over the playing area and answers movement questions on it: which node a world
 * point falls in, whether a straight line is clear, and the A* path between two points.
 * RefreshRunTimeMapNode rewrites every node's runtime block flag, so it belongs before the frame's
 * path queries. FindPath reuses the search fields stored in each node instead of clearing them,
 * and stamps each node with the current search ID so values left by earlier searches are ignored.
 * The open list is a binary heap that stores each node's slot in the node, so a node reached by a
 * cheaper route can be re-sorted in place.
 */
using System.Collections.Generic;

/// <summary>
/// The battle field as a grid of GameWorldMapNode (half a world unit each) over the playing area.
/// Structures block the nodes they stand on (refreshed every frame); paths around them are found
/// with A* over the grid, the open list being a binary heap of IHeapItem nodes.
/// </summary>
public class GameWorldMap
{
	public enum PATH_TYPE
	{
		GROUND = 0,		// blocked by map and structures
		FLY,			// blocked by the map only
	}

	/// <summary>
	/// Grid spacing and half extents are in world units: 45000*2/500+1 = 181 columns and
	/// 16000*2/500+1 = 65 rows, and the +1 puts a node on both edges.
	/// </summary>
	public const int NODE_SIZE = 500;
	public const int MAP_HALF_WIDTH = 45000;
	public const int MAP_HALF_HEIGHT = 16000;

	readonly int m_nGridCountX;
	readonly int m_nGridCountY;
	readonly GameWorldMapNode[,] m_arrNode;
	/// <summary>
	/// Incremented by every FindPath. A node whose nSearchID differs has not been reached in the
	/// current search, so its cost fields are stale.
	/// </summary>
	int m_nSearchID;

	public GameWorldMap()
	{
		m_nGridCountX = MAP_HALF_WIDTH * 2 / NODE_SIZE + 1;
		m_nGridCountY = MAP_HALF_HEIGHT * 2 / NODE_SIZE + 1;
		m_arrNode = new GameWorldMapNode[m_nGridCountX, m_nGridCountY];
		for (int x = 0; x < m_nGridCountX; x++)
		{
			for (int y = 0; y < m_nGridCountY; y++)
			{
				// Node (x,y) sits at world (x*500-45000, y*500-16000), so node (0,0) is the
				// bottom-left corner and node (90,32) is the origin.
				GameWorldPosition pos = new GameWorldPosition(x * NODE_SIZE - MAP_HALF_WIDTH, y * NODE_SIZE - MAP_HALF_HEIGHT);
				m_arrNode[x, y] = new GameWorldMapNode(x, y, pos);
			}
		}
	}

	public GameWorldPosition Clamp(GameWorldPosition pos)
	{
		int nX = System.Math.Max(-MAP_HALF_WIDTH, System.Math.Min(MAP_HALF_WIDTH, pos.nX));
		int nY = System.Math.Max(-MAP_HALF_HEIGHT, System.Math.Min(MAP_HALF_HEIGHT, pos.nY));
		return new GameWorldPosition(nX, nY);
	}

	public GameWorldMapNode GetNodeFromWorldPoint(GameWorldPosition pos)
	{
		// Adding half a node before dividing rounds to the nearest node: nX=-44700 gives
		// (300+250)/500 = 1, the node at -44500.
		int x = (pos.nX + MAP_HALF_WIDTH + NODE_SIZE / 2) / NODE_SIZE;
		int y = (pos.nY + MAP_HALF_HEIGHT + NODE_SIZE / 2) / NODE_SIZE;
		// Points outside the map clamp to the edge node. C# division truncates toward zero, so
		// small negative sums already give index 0 before the clamp.
		x = System.Math.Max(0, System.Math.Min(m_nGridCountX - 1, x));
		y = System.Math.Max(0, System.Math.Min(m_nGridCountY - 1, y));
		return m_arrNode[x, y];
	}

	/// <summary>Marks the nodes under every standing structure as blocked for this frame.</summary>
	public void RefreshRunTimeMapNode()
	{
		for (int x = 0; x < m_nGridCountX; x++)
		{
			for (int y = 0; y < m_nGridCountY; y++)
			{
				// Every flag is cleared first so a tower that died or was removed since the last
				// call no longer blocks.
				m_arrNode[x, y].bRunTimeBlocked = false;
			}
		}

		if (GameWorld.Get() == null)
			return;
		List<GameWorldObject> list = GameWorld.Get().GetAllGamePlayObjects();
		if (list == null)
			return;
		for (int i = 0; i < list.Count; i++)
		{
			Entity ett = list[i] as Entity;
			// Only live STRUCTURE_TOWER entities mark nodes here; other entity types never do.
			if (ett == null || ett.eEntityType != ENTITY_TYPE.STRUCTURE_TOWER || !ett.IsAlive())
				continue;
			int nSize = ett.nCollisionSize;
			// The square of half side nCollisionSize around the tower is converted to its corner
			// nodes. A tower at the origin with size 600 covers columns 89..91 and rows 31..33.
			GameWorldMapNode nodeMin = GetNodeFromWorldPoint(new GameWorldPosition(ett.Position.nX - nSize, ett.Position.nY - nSize));
			GameWorldMapNode nodeMax = GetNodeFromWorldPoint(new GameWorldPosition(ett.Position.nX + nSize, ett.Position.nY + nSize));
			for (int x = nodeMin.nGridX; x <= nodeMax.nGridX; x++)
			{
				for (int y = nodeMin.nGridY; y <= nodeMax.nGridY; y++)
				{
					m_arrNode[x, y].bRunTimeBlocked = true;
				}
			}
		}
	}

	/// <summary>
	/// The walkable node nearest to node (rings around it), nearer to posSearch on a tie; null if none.
	/// </summary>
	public GameWorldMapNode GetNearestWalkableNode(GameWorldMapNode node, GameWorldPosition posSearch, PATH_TYPE ePathType)
	{
		if (node == null)
			return null;
		if (node.CheckWalkable(ePathType))
			return node;

		int nMaxRing = System.Math.Max(m_nGridCountX, m_nGridCountY);
		// Searches square rings of growing radius. The check below keeps only the cells on the
		// ring's border, so ring 1 visits the 8 neighbours and ring 2 the 16 cells around those.
		for (int nRing = 1; nRing < nMaxRing; nRing++)
		{
			GameWorldMapNode best = null;
			int nBest = int.MaxValue;
			for (int x = node.nGridX - nRing; x <= node.nGridX + nRing; x++)
			{
				for (int y = node.nGridY - nRing; y <= node.nGridY + nRing; y++)
				{
					if (System.Math.Abs(x - node.nGridX) != nRing && System.Math.Abs(y - node.nGridY) != nRing)
						continue;
					if (x < 0 || y < 0 || x >= m_nGridCountX || y >= m_nGridCountY)
						continue;
					GameWorldMapNode one = m_arrNode[x, y];
					if (!one.CheckWalkable(ePathType))
						continue;
					// With no posSearch every candidate scores 0, so the first walkable cell met
					// in x-then-y order wins. Otherwise, within a ring, the cell nearest posSearch
					// wins.
					int nDist = posSearch != null ? GameWorldPosition.Distance(one.vecWorldPos, posSearch) : 0;
					if (nDist < nBest)
					{
						nBest = nDist;
						best = one;
					}
				}
			}
			// Returns as soon as any ring has a candidate, so a nearer ring always beats a farther
			// one, even when posSearch is closer to a cell in the farther ring.
			if (best != null)
				return best;
		}
		return null;
	}

	/// <summary>Whether the straight line from pos1 to pos2 crosses no blocked node (the end nodes aside).</summary>
	public bool IsStraightWalkable(GameWorldPosition pos1, GameWorldPosition pos2, PATH_TYPE ePathType)
	{
		GameWorldMapNode nodeStart = GetNodeFromWorldPoint(pos1);
		GameWorldMapNode nodeEnd = GetNodeFromWorldPoint(pos2);
		int nDist = GameWorldPosition.Distance(pos1, pos2);
		// Samples every half node along the line: a 2000-unit line gives nSteps 8 and checks
		// points at 250, 500 … 1750. Lines shorter than 500 have no inner sample and always count
		// as walkable.
		int nSteps = nDist / (NODE_SIZE / 2);
		for (int i = 1; i < nSteps; i++)
		{
			// Multiplies in long before dividing, then scales to the i-th of nSteps equal
			// fractions of the distance.
			GameWorldPosition pos = GameWorldPosition.MoveToward(pos1, pos2, (int)((long)nDist * i / nSteps), GameWorldPosition.UNIT);
			GameWorldMapNode node = GetNodeFromWorldPoint(pos);
			// Nodes under the two endpoints are skipped, so a unit standing in a blocked node, or
			// heading into one, is not refused.
			if (node == nodeStart || node == nodeEnd)
				continue;
			if (!node.CheckWalkable(ePathType))
				return false;
		}
		return true;
	}

	/// <summary>
	/// A* from posStart to posEnd over 8 neighbours. Returns the nodes to walk (the start node left
	/// out), or null when no path exists.
	/// </summary>
	public List<GameWorldMapNode> FindPath(GameWorldPosition posStart, GameWorldPosition posEnd, PATH_TYPE ePathType)
	{
		GameWorldMapNode nodeStart = GetNodeFromWorldPoint(posStart);
		// The goal is moved to the nearest walkable node, with ties going to the cell nearer
		// posStart. The start node is used as it is, even when blocked.
		GameWorldMapNode nodeEnd = GetNearestWalkableNode(GetNodeFromWorldPoint(posEnd), posStart, ePathType);
		if (nodeEnd == null)
			return null;

		// Uses a new search ID instead of clearing the grid: nodes keep their old costs but count
		// as unvisited until they are stamped.
		m_nSearchID++;
		// Sized to the whole grid because a node is added only on its first visit in a search, so
		// each node enters the heap at most once.
		OpenList open = new OpenList(m_nGridCountX * m_nGridCountY);
		nodeStart.nSearchID = m_nSearchID;
		nodeStart.gCost = 0;
		nodeStart.hCost = GetCost(nodeStart, nodeEnd);
		nodeStart.parent = null;
		nodeStart.bClosed = false;
		open.Add(nodeStart);

		while (open.Count > 0)
		{
			GameWorldMapNode current = open.RemoveFirst();
			current.bClosed = true;
			// The goal is tested when it is popped, not when it is first queued, so a cheaper
			// route found in the meantime can still replace its parent.
			if (current == nodeEnd)
				return RetracePath(nodeStart, nodeEnd);

			for (int dx = -1; dx <= 1; dx++)
			{
				for (int dy = -1; dy <= 1; dy++)
				{
					if (dx == 0 && dy == 0)
						continue;
					int x = current.nGridX + dx;
					int y = current.nGridY + dy;
					if (x < 0 || y < 0 || x >= m_nGridCountX || y >= m_nGridCountY)
						continue;
					GameWorldMapNode neighbour = m_arrNode[x, y];
					if (!neighbour.CheckWalkable(ePathType) && neighbour != nodeEnd)
						continue;
					bool bVisited = neighbour.nSearchID == m_nSearchID;
					// Closed nodes of this search are final. Nodes stamped by an older search
					// count as unvisited, whatever their bClosed says.
					if (bVisited && neighbour.bClosed)
						continue;

					int nCost = current.gCost + GetCost(current, neighbour);
					// On a first visit or a cheaper route, the costs and parent are rewritten. A
					// node already in the heap is only sifted up, since its cost can only have
					// dropped.
					if (!bVisited || nCost < neighbour.gCost)
					{
						neighbour.gCost = nCost;
						neighbour.hCost = GetCost(neighbour, nodeEnd);
						neighbour.parent = current;
						if (!bVisited)
						{
							neighbour.nSearchID = m_nSearchID;
							neighbour.bClosed = false;
							open.Add(neighbour);
						}
						else
						{
							open.UpdateItem(neighbour);
						}
					}
				}
			}
		}
		return null;
	}

	static List<GameWorldMapNode> RetracePath(GameWorldMapNode nodeStart, GameWorldMapNode nodeEnd)
	{
		List<GameWorldMapNode> path = new List<GameWorldMapNode>();
		GameWorldMapNode current = nodeEnd;
		// Walks parents back from the goal and stops before the start, so the start is left out;
		// the list is then reversed into walking order. When start equals goal the list is empty.
		while (current != null && current != nodeStart)
		{
			path.Add(current);
			current = current.parent;
		}
		path.Reverse();
		return path;
	}

	/// <summary>Octile distance in tenths of a node (10 straight, 14 diagonal).</summary>
	static int GetCost(GameWorldMapNode a, GameWorldMapNode b)
	{
		// Example: dx=3 and dy=1 give 14*1 + 10*2 = 34, one diagonal step plus two straight ones.
		int dx = System.Math.Abs(a.nGridX - b.nGridX);
		int dy = System.Math.Abs(a.nGridY - b.nGridY);
		if (dx > dy)
			return 14 * dy + 10 * (dx - dy);
		return 14 * dx + 10 * (dy - dx);
	}

	/// <summary>The open list: a binary min-heap of nodes keeping each node's index (IHeapIndex).</summary>
	class OpenList
	{
		GameWorldMapNode[] m_arrItem;
		int m_nCount;

		public OpenList(int nMax)
		{
			m_arrItem = new GameWorldMapNode[nMax];
		}

		public int Count
		{
			get { return m_nCount; }
		}

		public void Add(GameWorldMapNode item)
		{
			// Each node records its own slot so that UpdateItem and Swap can find it without
			// searching the array.
			item.IHeapIndex = m_nCount;
			m_arrItem[m_nCount] = item;
			m_nCount++;
			SortUp(item);
		}

		public GameWorldMapNode RemoveFirst()
		{
			// The last item moves to the root and sinks. Call this only when Count > 0.
			GameWorldMapNode first = m_arrItem[0];
			m_nCount--;
			m_arrItem[0] = m_arrItem[m_nCount];
			m_arrItem[0].IHeapIndex = 0;
			SortDown(m_arrItem[0]);
			return first;
		}

		public void UpdateItem(GameWorldMapNode item)
		{
			SortUp(item);
		}

		void SortDown(GameWorldMapNode item)
		{
			while (true)
			{
				int nLeft = item.IHeapIndex * 2 + 1;
				int nRight = nLeft + 1;
				if (nLeft >= m_nCount)
					return;
				int nSwap = nLeft;
				// Picks the smaller child so the parent stays no larger than either child.
				if (nRight < m_nCount && m_arrItem[nRight].CompareTo(m_arrItem[nLeft]) < 0)
					nSwap = nRight;
				if (m_arrItem[nSwap].CompareTo(item) < 0)
					Swap(item, m_arrItem[nSwap]);
				else
					return;
			}
		}

		void SortUp(GameWorldMapNode item)
		{
			while (item.IHeapIndex > 0)
			{
				GameWorldMapNode parentItem = m_arrItem[(item.IHeapIndex - 1) / 2];
				if (item.CompareTo(parentItem) < 0)
					Swap(item, parentItem);
				else
					return;
			}
		}

		void Swap(GameWorldMapNode a, GameWorldMapNode b)
		{
			// Array slots are written using the old indexes before the indexes are exchanged;
			// doing it the other way round would put both nodes in the same slot.
			m_arrItem[a.IHeapIndex] = b;
			m_arrItem[b.IHeapIndex] = a;
			int nIndex = a.IHeapIndex;
			a.IHeapIndex = b.IHeapIndex;
			b.IHeapIndex = nIndex;
		}
	}
}
