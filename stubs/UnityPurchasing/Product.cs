// Stand-in for Unity IAP's Product: a product of the initialised store, with the receipt of its last purchase.
namespace UnityEngine.Purchasing
{
	public class Product
	{
		public ProductDefinition definition { get; private set; }
		public bool availableToPurchase { get; internal set; }
		public string receipt { get; internal set; }
		public string transactionID { get; internal set; }

		public bool hasReceipt
		{
			get { return !string.IsNullOrEmpty(receipt); }
		}

		internal Product(ProductDefinition _definition)
		{
			definition = _definition;
		}
	}
}
