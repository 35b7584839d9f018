// Stand-in for NGUI's SpringPanel: the spring that pulls a scroll panel; only its strength is kept, nothing starts it.
using UnityEngine;

public class SpringPanel : MonoBehaviour
{
	public float strength = 10f;
}
