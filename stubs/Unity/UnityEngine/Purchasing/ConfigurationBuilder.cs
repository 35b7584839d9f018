// Stand-in for Unity IAP's ConfigurationBuilder: collects the products to register.
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
	public class ConfigurationBuilder
	{
		internal readonly List<ProductDefinition> m_Products = new List<ProductDefinition>();

		ConfigurationBuilder() { }

		public static ConfigurationBuilder Instance(StandardPurchasingModule module)
		{
			return new ConfigurationBuilder();
		}

		/// <summary>Registers a product; its store id is the Google Play id in storeIDs when given, else id.</summary>
		public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs)
		{
			string storeId = id;
			if (storeIDs != null)
			{
				foreach (KeyValuePair<string, string> pair in storeIDs)
					if (pair.Key == GooglePlay.Name) storeId = pair.Value;
			}
			m_Products.RemoveAll(p => p.id == id);
			m_Products.Add(new ProductDefinition(id, storeId, type));
			return this;
		}
	}
}
