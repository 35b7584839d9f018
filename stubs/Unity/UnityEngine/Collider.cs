// Stand-in for Unity's Collider (the type RaycastHit.collider names); no physics shape is kept.
namespace UnityEngine
{
	public class Collider : Component
	{
	}
}
