// Stand-in for Unity's Input: no touch screen or mouse here, so no touches and the mouse at zero.
namespace UnityEngine
{
	public static class Input
	{
		static readonly Touch[] s_NoTouches = new Touch[0];

		public static Vector3 mousePosition { get { return Vector3.zero; } }

		public static int touchCount { get { return 0; } }

		public static Touch[] touches { get { return s_NoTouches; } }

		public static Touch GetTouch(int index)
		{
			throw new System.ArgumentException("Index out of bounds.");
		}
	}
}
