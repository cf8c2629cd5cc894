// Stand-in for Unity IAP's UnityPurchasing: initialises the stand-in store at once with the builder's products.
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
	public static class UnityPurchasing
	{
		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			if (builder.definitions.Count == 0)
			{
				listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable);
				return;
			}

			List<Product> products = new List<Product>();
			foreach (ProductDefinition definition in builder.definitions)
			{
				products.Add(new Product(definition) { availableToPurchase = true });
			}

			listener.OnInitialized(new StoreController(listener, new ProductCollection(products)), new ExtensionProvider());
		}
	}
}
