// Stand-in for Unity's Application: data folders, platform, language, log callback; OpenURL only logs, Quit ends the player's run.
namespace UnityEngine
{
	public static class Application
	{
		public delegate void LogCallback(string condition, string stackTrace, LogType type);

		public static event LogCallback logMessageReceived;

		// Set by Quit (cleared by EngineHost.Init): the player stops after the frame, as on a device.
		public static bool s_QuitRequested { get; internal set; }

		internal static void RaiseLog(string condition, string stackTrace, LogType type)
		{
			LogCallback cb = logMessageReceived;
			if (cb != null)
				cb(condition, stackTrace, type);
		}

		internal static void ClearLogHandlers()
		{
			logMessageReceived = null;
		}

		public static string persistentDataPath
		{
			get
			{
				System.IO.Directory.CreateDirectory(EngineHost.DataFolder);
				return EngineHost.DataFolder;
			}
		}

		public static string dataPath
		{
			get { return System.IO.Path.Combine(EngineHost.ProjectRoot, "Assets"); }
		}

		public static string streamingAssetsPath
		{
			get { return System.IO.Path.Combine(EngineHost.ProjectRoot, "Assets", "StreamingAssets"); }
		}

		public static RuntimePlatform platform
		{
			get { return RuntimePlatform.Android; }
		}

		public static SystemLanguage systemLanguage
		{
			get { return SystemLanguage.English; }
		}

		public static NetworkReachability internetReachability
		{
			get { return NetworkReachability.ReachableViaLocalAreaNetwork; }
		}

		public static string version
		{
			get { return "1.0.0"; }
		}

		public static bool isPlaying
		{
			get { return true; }
		}

		public static string loadedLevelName
		{
			get { return SceneManagement.SceneManager.GetActiveScene().name; }
		}

		public static void OpenURL(string url)
		{
			Debug.Log("[Application.OpenURL] " + url);
		}

		public static void Quit()
		{
			s_QuitRequested = true;
			Debug.Log("[Application.Quit]");
		}
	}
}
