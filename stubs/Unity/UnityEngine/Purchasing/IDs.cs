// Stand-in for Unity IAP's IDs: store-specific product ids by store name (collection initializer).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
	public class IDs : IEnumerable<KeyValuePair<string, string>>
	{
		readonly Dictionary<string, string> m_Ids = new Dictionary<string, string>();

		/// <summary>Uses id as the product's id in each of the named stores.</summary>
		public void Add(string id, params string[] stores)
		{
			foreach (string store in stores)
				m_Ids[store] = id;
		}

		public IEnumerator<KeyValuePair<string, string>> GetEnumerator()
		{
			return m_Ids.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}
}
