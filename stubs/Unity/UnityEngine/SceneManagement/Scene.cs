// Stand-in for Unity's Scene: the name of a loaded scene layout.
namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		internal string m_Name;

		public string name
		{
			get { return m_Name ?? ""; }
		}

		public bool IsValid()
		{
			return m_Name != null;
		}

		public override string ToString()
		{
			return name;
		}
	}
}
