// Stand-in for Unity's Time: frame time kept by EngineHost (simulated, so tests can run many seconds at once).
namespace UnityEngine
{
	public static class Time
	{
		internal static float s_DeltaTime;
		internal static float s_UnscaledDeltaTime;
		internal static float s_Time;
		internal static float s_UnscaledTime;
		internal static int s_FrameCount;
		static float s_TimeScale = 1f;

		public static float deltaTime { get { return s_DeltaTime; } }
		/// <summary>
		/// Unsmoothed here, unlike Unity, which smooths deltaTime over frames.
		/// </summary>
		public static float smoothDeltaTime { get { return s_DeltaTime; } }
		public static float unscaledDeltaTime { get { return s_UnscaledDeltaTime; } }
		public static float time { get { return s_Time; } }
		public static float unscaledTime { get { return s_UnscaledTime; } }
		/// <summary>
		/// Simulated time here, not the wall-clock time Unity reports.
		/// </summary>
		public static float realtimeSinceStartup { get { return s_UnscaledTime; } }
		public static int frameCount { get { return s_FrameCount; } }

		public static float timeScale
		{
			get { return s_TimeScale; }
			set { s_TimeScale = value < 0f ? 0f : value; }
		}

		internal static void Reset()
		{
			s_DeltaTime = 0f;
			s_UnscaledDeltaTime = 0f;
			s_Time = 0f;
			s_UnscaledTime = 0f;
			s_FrameCount = 0;
			s_TimeScale = 1f;
		}
	}
}
