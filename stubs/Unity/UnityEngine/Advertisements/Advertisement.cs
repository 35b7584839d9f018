// Stand-in for Unity Ads' Advertisement: no ad is ever available, unless a test sets TestAdAvailable;
// nothing is fetched or shown.
namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
		/// <summary>Set only by tests: when true, every placement is ready and Show reports Finished.</summary>
		public static bool TestAdAvailable;

		/// <summary>Nothing to set up: no ad service is reached.</summary>
		public static void Initialize(string gameId, bool testMode)
		{
		}

		public static bool IsReady(string placementId)
		{
			return TestAdAvailable;
		}

		/// <summary>Reports Finished when a test made an ad available, else Failed, through options.resultCallback.</summary>
		public static void Show(string placementId, ShowOptions options)
		{
			ShowResult result = TestAdAvailable ? ShowResult.Finished : ShowResult.Failed;
			if (options != null && options.resultCallback != null)
				options.resultCallback(result);
		}
	}
}
