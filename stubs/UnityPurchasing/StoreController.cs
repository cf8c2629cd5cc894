// Stand-in for the store behind Unity IAP's IStoreController: declines payment, or pays with a receipt that it issues when a test asks.
using System;
using System.Collections.Generic;
using System.Text.Json;

namespace UnityEngine.Purchasing
{
	internal class StoreController : IStoreController
	{
		internal const string StoreName = "StandInStore";

		/// <summary>Every receipt that this store has issued, as issued.</summary>
		internal static readonly HashSet<string> IssuedReceipts = new HashSet<string>();

		private readonly IStoreListener listener;

		public ProductCollection products { get; private set; }

		internal StoreController(IStoreListener _listener, ProductCollection _products)
		{
			listener = _listener;
			products = _products;
		}

		public void InitiatePurchase(Product product)
		{
			if (product == null || !products.Contains(product) || !product.availableToPurchase)
			{
				listener.OnPurchaseFailed(product, PurchaseFailureReason.ProductUnavailable);
				return;
			}

			if (!StandardPurchasingModule.PayForTests)
			{
				listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
				return;
			}

			string transactionId = Guid.NewGuid().ToString("N");
			string receipt = JsonSerializer.Serialize(new Dictionary<string, string> {
				{ "Store", StoreName },
				{ "TransactionID", transactionId },
				{ "ProductID", product.definition.id },
				{ "BundleID", Application.identifier }
			});

			IssuedReceipts.Add(receipt);
			product.transactionID = transactionId;
			product.receipt = receipt;

			listener.ProcessPurchase(new PurchaseEventArgs(product));
		}
	}
}
