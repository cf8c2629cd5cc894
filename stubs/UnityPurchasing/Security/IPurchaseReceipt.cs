// Stand-in for Unity IAP's IPurchaseReceipt: one purchase that a validated receipt holds.
namespace UnityEngine.Purchasing.Security
{
	public interface IPurchaseReceipt
	{
		string productID { get; }
		string transactionID { get; }
	}

	internal class StandInReceipt : IPurchaseReceipt
	{
		public string productID { get; private set; }
		public string transactionID { get; private set; }

		internal StandInReceipt(string _productID, string _transactionID)
		{
			productID = _productID;
			transactionID = _transactionID;
		}
	}
}
