// Stand-in for NGUI's UIDrawCall: the batch that renders widgets, with its material.
using UnityEngine;

public class UIDrawCall : MonoBehaviour
{
	public Material dynamicMaterial;
}
