// Stand-in for NGUI's UIDragScrollView: marks an object whose drags scroll a view; nothing scrolls here.
using UnityEngine;

public class UIDragScrollView : MonoBehaviour
{
}
