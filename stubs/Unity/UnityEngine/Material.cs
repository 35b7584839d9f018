// Stand-in for Unity's Material: keeps the colours, floats and texture offsets set on it; no shader runs.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Material : Object
	{
		readonly Dictionary<string, Vector2> m_Offsets = new Dictionary<string, Vector2>();
		readonly Dictionary<string, Color> m_Colors = new Dictionary<string, Color>();
		readonly Dictionary<string, float> m_Floats = new Dictionary<string, float>();

		public Material() { }

		/// <summary>A copy of source's values.</summary>
		public Material(Material source)
		{
			name = source.name;
			m_Offsets = new Dictionary<string, Vector2>(source.m_Offsets);
			m_Colors = new Dictionary<string, Color>(source.m_Colors);
			m_Floats = new Dictionary<string, float>(source.m_Floats);
		}

		/// <summary>The offset of "_MainTex".</summary>
		public Vector2 mainTextureOffset
		{
			get { return GetTextureOffset("_MainTex"); }
			set { SetTextureOffset("_MainTex", value); }
		}

		public Vector2 GetTextureOffset(string name)
		{
			Vector2 offset;
			return m_Offsets.TryGetValue(name, out offset) ? offset : Vector2.zero;
		}

		public void SetTextureOffset(string name, Vector2 value)
		{
			m_Offsets[name] = value;
		}

		public void SetColor(string name, Color value)
		{
			m_Colors[name] = value;
		}

		public void SetFloat(string name, float value)
		{
			m_Floats[name] = value;
		}
	}
}
