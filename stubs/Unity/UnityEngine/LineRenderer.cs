// Stand-in for Unity's LineRenderer: keeps its points; draws nothing.
namespace UnityEngine
{
	public class LineRenderer : Renderer
	{
		Vector3[] m_Positions = new Vector3[0];

		public int positionCount
		{
			get { return m_Positions.Length; }
			set
			{
				// A new array each time, so a copy made by Instantiate never shares its points.
				Vector3[] points = new Vector3[value < 0 ? 0 : value];
				System.Array.Copy(m_Positions, points, System.Math.Min(m_Positions.Length, points.Length));
				m_Positions = points;
			}
		}

		public void SetPosition(int index, Vector3 position)
		{
			m_Positions[index] = position;
		}

		public Vector3 GetPosition(int index)
		{
			return m_Positions[index];
		}
	}
}
