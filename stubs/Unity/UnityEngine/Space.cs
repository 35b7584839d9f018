// Stand-in for Unity's Space (axes for Transform.Rotate/Translate).
namespace UnityEngine
{
	public enum Space
	{
		World = 0,
		Self = 1,
	}
}
