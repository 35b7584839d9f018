// Stand-in for Unity's LightmapData: holds the lightmap texture it is given.
namespace UnityEngine
{
	public class LightmapData
	{
		public Texture2D lightmapColor { get; set; }
	}
}
