// Stand-in for Unity IAP's store controller: a purchase fails unpaid (PaymentDeclined) unless a test set
// StandardPurchasingModule.TestPurchaseSucceeds; nothing is charged or sent anywhere.
using System;
using System.Collections.Generic;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace UnityEngine.Purchasing
{
	internal class StandInStoreController : IStoreController
	{
		static readonly JsonSerializerOptions s_Json = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

		readonly IStoreListener m_Listener;
		readonly ProductCollection m_Products;
		readonly List<Product> m_Pending = new List<Product>();

		internal StandInStoreController(IStoreListener listener, List<Product> products)
		{
			m_Listener = listener;
			m_Products = new ProductCollection(products);
		}

		public ProductCollection products { get { return m_Products; } }

		public void InitiatePurchase(Product product, string payload)
		{
			if (product == null || m_Products.WithID(product.definition.id) != product)
			{
				m_Listener.OnPurchaseFailed(product, PurchaseFailureReason.ProductUnavailable);
				return;
			}
			if (m_Pending.Contains(product))
			{
				m_Listener.OnPurchaseFailed(product, PurchaseFailureReason.ExistingPurchasePending);
				return;
			}
			if (!StandardPurchasingModule.TestPurchaseSucceeds)
			{
				m_Listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
				return;
			}

			// Test purchase: a receipt shaped like Unity IAP's (Store, TransactionID, Payload).
			string transactionId = "TEST." + Guid.NewGuid().ToString("N");
			string storePayload = JsonSerializer.Serialize(new Dictionary<string, string>
			{
				{ "orderId", transactionId },
				{ "productId", product.definition.storeSpecificId },
				{ "developerPayload", payload ?? string.Empty },
			}, s_Json);
			product.transactionID = transactionId;
			product.receipt = JsonSerializer.Serialize(new Dictionary<string, string>
			{
				{ "Store", GooglePlay.Name },
				{ "TransactionID", transactionId },
				{ "Payload", storePayload },
			}, s_Json);
			if (m_Listener.ProcessPurchase(new PurchaseEventArgs(product)) == PurchaseProcessingResult.Pending)
				m_Pending.Add(product);
		}

		public void ConfirmPendingPurchase(Product product)
		{
			m_Pending.Remove(product);
		}
	}
}
