// Stand-in for NGUI's UIRect: the base of widgets and panels, with the alpha they keep.
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
	public abstract float alpha { get; set; }
}
