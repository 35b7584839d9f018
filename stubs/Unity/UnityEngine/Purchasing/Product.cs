// Stand-in for Unity IAP's Product: definition, metadata, availability and the receipt of a purchase.
namespace UnityEngine.Purchasing
{
	public class Product
	{
		internal Product(ProductDefinition definition)
		{
			this.definition = definition;
			metadata = new ProductMetadata();
			availableToPurchase = true;
		}

		public ProductDefinition definition { get; private set; }
		public ProductMetadata metadata { get; private set; }
		public bool availableToPurchase { get; internal set; }

		/// <summary>The store receipt (JSON with Store, TransactionID, Payload); null until bought.</summary>
		public string receipt { get; internal set; }
		public string transactionID { get; internal set; }
	}
}
