// Stand-in for Unity IAP's GooglePlay: the store name used in IDs.
namespace UnityEngine.Purchasing
{
	public static class GooglePlay
	{
		public const string Name = "GooglePlay";
	}
}
