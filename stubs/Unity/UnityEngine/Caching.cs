// Stand-in for Unity's Caching: there is no asset-bundle cache here, so clearing it has nothing to do.
namespace UnityEngine
{
	public static class Caching
	{
		/// <summary>Always succeeds: nothing is cached.</summary>
		public static bool ClearCache()
		{
			return true;
		}
	}
}
