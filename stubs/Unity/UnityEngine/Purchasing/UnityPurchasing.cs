// Stand-in for Unity IAP's UnityPurchasing: initialization hands the listener a controller holding the products.
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
	public static class UnityPurchasing
	{
		/// <summary>
		/// Calls listener.OnInitialized with the builder's products (before returning), or
		/// OnInitializeFailed(NoProductsAvailable) when none were added.
		/// </summary>
		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			List<Product> products = new List<Product>();
			foreach (ProductDefinition d in builder.m_Products)
				products.Add(new Product(d));
			if (products.Count == 0)
			{
				listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable);
				return;
			}
			listener.OnInitialized(new StandInStoreController(listener, products), new StandInExtensionProvider());
		}
	}
}
