// Stand-in for NGUI's UIGrid: on Reposition (or when enabled) places its active children in cells, in hierarchy or name order.
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : UIWidgetContainer
{
	public enum Arrangement
	{
		Horizontal,
		Vertical,
		CellSnap,
	}

	public enum Sorting
	{
		None,
		Alphabetic,
		Horizontal,
		Vertical,
	}

	public Arrangement arrangement = Arrangement.Horizontal;
	public Sorting sorting = Sorting.None;
	public int maxPerLine = 0;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public bool hideInactive = true;

	// Like NGUI, a grid lays out its children on its first frame and whenever it is enabled again, then disables itself.
	protected virtual void Start()
	{
		Reposition();
		enabled = false;
	}

	protected virtual void Update()
	{
		Reposition();
		enabled = false;
	}

	// The children that take cells, in the grid's order.
	List<Transform> GetChildList()
	{
		Transform myTrans = transform;
		List<Transform> list = new List<Transform>();
		for (int i = 0; i < myTrans.childCount; ++i)
		{
			Transform t = myTrans.GetChild(i);
			if (!hideInactive || (t != null && t.gameObject.activeSelf))
				list.Add(t);
		}

		if (sorting == Sorting.Alphabetic)
			StableSort(list, (a, b) => string.CompareOrdinal(a.name, b.name));
		else if (sorting == Sorting.Horizontal)
			StableSort(list, (a, b) => a.localPosition.x.CompareTo(b.localPosition.x));
		else if (sorting == Sorting.Vertical)
			StableSort(list, (a, b) => b.localPosition.y.CompareTo(a.localPosition.y));
		return list;
	}

	static void StableSort(List<Transform> list, System.Comparison<Transform> cmp)
	{
		List<Transform> sorted = new List<Transform>(list);
		Dictionary<Transform, int> order = new Dictionary<Transform, int>();
		for (int i = 0; i < list.Count; ++i)
			order[list[i]] = i;
		sorted.Sort((a, b) =>
		{
			int c = cmp(a, b);
			return c != 0 ? c : order[a].CompareTo(order[b]);
		});
		list.Clear();
		list.AddRange(sorted);
	}

	// Places the children: row by row (Horizontal) or column by column (Vertical), maxPerLine to a line,
	// x growing by cellWidth and y falling by cellHeight; CellSnap rounds each position to the cell size.
	public virtual void Reposition()
	{
		List<Transform> list = GetChildList();
		int x = 0;
		int y = 0;
		for (int i = 0; i < list.Count; ++i)
		{
			Transform t = list[i];
			Vector3 pos = t.localPosition;
			float depth = pos.z;

			if (arrangement == Arrangement.CellSnap)
			{
				float px = pos.x, py = pos.y;
				if (cellWidth > 0f)
					px = (float)System.Math.Round(px / cellWidth, System.MidpointRounding.ToEven) * cellWidth;
				if (cellHeight > 0f)
					py = (float)System.Math.Round(py / cellHeight, System.MidpointRounding.ToEven) * cellHeight;
				pos = new Vector3(px, py, depth);
			}
			else if (arrangement == Arrangement.Horizontal)
				pos = new Vector3(cellWidth * x, -cellHeight * y, depth);
			else
				pos = new Vector3(cellWidth * y, -cellHeight * x, depth);

			t.localPosition = pos;

			if (++x >= maxPerLine && maxPerLine > 0)
			{
				x = 0;
				++y;
			}
		}
	}
}
