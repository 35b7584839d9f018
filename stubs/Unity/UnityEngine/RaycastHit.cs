// Stand-in for Unity's RaycastHit: what a ray hit (never filled here, see Physics).
namespace UnityEngine
{
	public struct RaycastHit
	{
		public Collider collider { get; set; }
		public Vector3 point { get; set; }
		public Transform transform { get { return collider != null ? collider.transform : null; } }
	}
}
