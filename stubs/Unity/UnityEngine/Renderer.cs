// Stand-in for Unity's Renderer: keeps lightmap settings and its own material; draws nothing.
namespace UnityEngine
{
	public class Renderer : Component
	{
		Material m_Material;
		Renderer m_MaterialOwner;

		public int lightmapIndex { get; set; } = -1;

		public Vector4 lightmapScaleOffset { get; set; } = new Vector4(1f, 1f, 0f, 0f);

		/// <summary>This renderer's own material, made on first use (a copy made by Instantiate gets its own).</summary>
		public Material material
		{
			get
			{
				if (m_Material == null) m_Material = new Material();
				else if (!ReferenceEquals(m_MaterialOwner, this)) m_Material = new Material(m_Material);
				m_MaterialOwner = this;
				return m_Material;
			}
			set
			{
				m_Material = value;
				m_MaterialOwner = this;
			}
		}
	}
}
