// Stand-in for Unity IAP's StandardPurchasingModule. There is no store here: purchases fail unpaid
// unless a test sets TestPurchaseSucceeds.
namespace UnityEngine.Purchasing
{
	public class StandardPurchasingModule
	{
		static StandardPurchasingModule s_Instance;

		/// <summary>Set only by tests: when true, a purchase is delivered with a test receipt instead of failing.</summary>
		public static bool TestPurchaseSucceeds;

		StandardPurchasingModule() { }

		public static StandardPurchasingModule Instance()
		{
			if (s_Instance == null) s_Instance = new StandardPurchasingModule();
			return s_Instance;
		}
	}
}
