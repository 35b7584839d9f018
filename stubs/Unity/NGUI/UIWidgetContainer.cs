// Stand-in for NGUI's UIWidgetContainer: the base of buttons, grids and bars.
using UnityEngine;

public abstract class UIWidgetContainer : MonoBehaviour
{
}
