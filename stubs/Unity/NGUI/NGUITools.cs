// Stand-in for NGUI's NGUITools: helpers on the object hierarchy.
using UnityEngine;

public static class NGUITools
{
	// Detaches and destroys every child of the transform.
	public static void DestroyChildren(Transform t)
	{
		while (t.childCount != 0)
		{
			Transform child = t.GetChild(0);
			child.parent = null;
			Object.Destroy(child.gameObject);
		}
	}

	// Puts every object below the transform (not the transform's own object) on the layer.
	public static void SetChildLayer(Transform t, int layer)
	{
		for (int i = 0; i < t.childCount; ++i)
		{
			Transform child = t.GetChild(i);
			child.gameObject.layer = layer;
			SetChildLayer(child, layer);
		}
	}
}
