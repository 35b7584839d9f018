using System;
using UnityEngine;

/// <summary>
/// Small helpers: children found by name, enum values named in table text, event delegate
/// arguments, the screen kind, world-to-UI positions.
/// </summary>
public static class UnityUtil
{
	public enum DisplayType
	{
		OLD,		// 4:3 class screens
		NORMAL,
		IPHONE,		// wide (about 2:1) screens
	}

	/// <summary>
	/// The first descendant (depth first) of parent named name, or null.
	/// </summary>
	public static GameObject FindChildGameObject(GameObject parent, string name)
	{
		if (parent == null)
			return null;
		Transform found = FindChild(parent.transform, name);
		return found != null ? found.gameObject : null;
	}

	public static T FindChildComponent<T>(GameObject parent, string name) where T : Component
	{
		GameObject obj = FindChildGameObject(parent, name);
		return obj != null ? obj.GetComponent<T>() : null;
	}

	// A child of any depth by name, or by a path ("a/b") below any descendant.
	private static Transform FindChild(Transform parent, string name)
	{
		Transform hit = parent.Find(name);
		if (hit != null)
			return hit;
		for (int i = 0; i < parent.childCount; ++i)
		{
			Transform found = FindChild(parent.GetChild(i), name);
			if (found != null)
				return found;
		}
		return null;
	}

	/// <summary>
	/// Value of the member of enum T named text (case ignored); 0 when text names none.
	/// </summary>
	public static int GetEnumTypeIndexByString<T>(string text) where T : struct
	{
		T value;
		if (string.IsNullOrEmpty(text) == false && Enum.TryParse<T>(text.Trim(), true, out value))
			return Convert.ToInt32(value);
		return 0;
	}

	public static EventDelegate.Parameter MakeEventDelegateParam(UnityEngine.Object obj, Type type = null)
	{
		EventDelegate.Parameter param = new EventDelegate.Parameter(obj, null);
		param.expectedType = type != null ? type : (obj != null ? obj.GetType() : typeof(UnityEngine.Object));
		return param;
	}

	public static DisplayType GetDisplayType()
	{
		float ratio = Screen.height > 0 ? (float)Screen.width / Screen.height : 16f / 9f;
		if (ratio < 1.5f)
			return DisplayType.OLD;
		if (ratio > 1.9f)
			return DisplayType.IPHONE;
		return DisplayType.NORMAL;
	}

	/// <summary>
	/// Position on the UI layer over a world position. Headless the world and the UI share one
	/// space, so the position is the same.
	/// </summary>
	public static Vector3 GetWorldToUIPosition(Vector3 worldPos)
	{
		return worldPos;
	}
}
