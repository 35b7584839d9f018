// Stand-in for Unity IAP's ProductMetadata: the store's price text (no store here, so no price).
namespace UnityEngine.Purchasing
{
	public class ProductMetadata
	{
		public decimal localizedPrice { get; internal set; }
		public string localizedPriceString { get; internal set; } = "-";
	}
}
