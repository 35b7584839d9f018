// Stand-in for Unity's SceneManager: loads a scene layout (Assets/Resources/Scenes/<name>.scene.json) at the end of the frame.
namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static Scene GetActiveScene()
		{
			Scene s = new Scene();
			s.m_Name = EngineHost.s_ActiveScene;
			return s;
		}

		public static void LoadScene(string sceneName)
		{
			EngineHost.RequestSceneLoad(sceneName, null);
		}

		public static AsyncOperation LoadSceneAsync(string sceneName)
		{
			AsyncOperation op = new AsyncOperation();
			EngineHost.RequestSceneLoad(sceneName, op);
			return op;
		}
	}
}
