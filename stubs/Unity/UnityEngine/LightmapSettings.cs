// Stand-in for Unity's LightmapSettings: keeps the scene's lightmap list (empty at start).
namespace UnityEngine
{
	public static class LightmapSettings
	{
		static LightmapData[] s_Lightmaps = new LightmapData[0];

		public static LightmapData[] lightmaps
		{
			get { return s_Lightmaps; }
			set { s_Lightmaps = value ?? new LightmapData[0]; }
		}
	}
}
