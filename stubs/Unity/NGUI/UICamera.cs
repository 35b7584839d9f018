// Stand-in for NGUI's UICamera: the camera that sees the UI; no touch input is read here.
using System.Collections.Generic;
using UnityEngine;

public class UICamera : MonoBehaviour
{
	static List<UICamera> s_List = new List<UICamera>();

	// The object under the touch (what a dragged item is dropped on); nothing sets it without input.
	public static GameObject hoveredObject;

	// The Camera on the first active UICamera, or null when there is none.
	public static Camera mainCamera
	{
		get
		{
			for (int i = 0; i < s_List.Count; ++i)
			{
				UICamera cam = s_List[i];
				if (cam != null && cam.enabled && cam.gameObject.activeInHierarchy)
					return cam.GetComponent<Camera>();
			}
			return null;
		}
	}

	protected virtual void Awake()
	{
		s_List.Add(this);
	}

	protected virtual void OnDestroy()
	{
		s_List.Remove(this);
	}
}
