// Stand-in for Unity's Texture: a blank image object (art is not held by the project).
namespace UnityEngine
{
	public class Texture : Object
	{
	}
}
