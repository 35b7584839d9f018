// Stand-in for Unity IAP's ProductCollection: the store's products, looked up by id.
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
	public class ProductCollection
	{
		readonly List<Product> m_Products;

		internal ProductCollection(List<Product> products)
		{
			m_Products = products;
		}

		public Product[] all { get { return m_Products.ToArray(); } }

		/// <summary>The product with this id (or store-specific id); null when there is none.</summary>
		public Product WithID(string id)
		{
			foreach (Product p in m_Products)
				if (p.definition.id == id) return p;
			foreach (Product p in m_Products)
				if (p.definition.storeSpecificId == id) return p;
			return null;
		}
	}
}
