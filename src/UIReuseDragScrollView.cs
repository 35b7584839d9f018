using UnityEngine;

/// <summary>
/// Drag handler of a reuse list; ScrollStop holds the list still while an item is dragged out of it.
/// </summary>
public class UIReuseDragScrollView : MonoBehaviour
{
	public bool ScrollStop = false;
}
