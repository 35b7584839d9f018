// Stand-in for the Adjust SDK's Adjust: keeps the config it was started with and every tracked
// event in a list to read back; nothing is sent.
using System.Collections.Generic;

namespace com.adjust.sdk
{
	public static class Adjust
	{
		static readonly List<AdjustEvent> s_TrackedEvents = new List<AdjustEvent>();

		/// <summary>The config of the last start call; null before any.</summary>
		public static AdjustConfig Config { get; private set; }

		/// <summary>Every event passed to trackEvent, oldest first.</summary>
		public static List<AdjustEvent> TrackedEvents { get { return s_TrackedEvents; } }

		public static void start(AdjustConfig adjustConfig)
		{
			Config = adjustConfig;
		}

		public static void trackEvent(AdjustEvent adjustEvent)
		{
			if (adjustEvent != null) s_TrackedEvents.Add(adjustEvent);
		}
	}
}
