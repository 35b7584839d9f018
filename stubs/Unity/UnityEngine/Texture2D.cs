// Stand-in for Unity's Texture2D: a blank image object (art is not held by the project).
namespace UnityEngine
{
	public class Texture2D : Texture
	{
	}
}
