// Stand-in for Unity's Camera: keeps its settings, builds rays; nothing is drawn.
namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;

		/// <summary>
		/// The first enabled camera on an active object tagged "MainCamera", or else the first enabled
		/// camera on an active object; null when there is none.
		/// </summary>
		public static Camera main
		{
			get
			{
				Camera first = null;
				foreach (Object o in EngineHost.EnumerateLiveObjects(typeof(Camera), false))
				{
					Camera cam = (Camera)o;
					if (!cam.isActiveAndEnabled) continue;
					if (cam.gameObject.tag == "MainCamera") return cam;
					if (first == null) first = cam;
				}
				return first;
			}
		}

		/// <summary>A ray from the camera's position along its forward axis (no projection is modelled).</summary>
		public Ray ScreenPointToRay(Vector3 pos)
		{
			return new Ray(transform.position, transform.rotation * Vector3.forward);
		}
	}
}
