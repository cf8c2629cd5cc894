// Stand-in for Unity IAP's PurchaseEventArgs: the product of a paid purchase, its receipt set.
namespace UnityEngine.Purchasing
{
	public class PurchaseEventArgs
	{
		public Product purchasedProduct { get; private set; }

		internal PurchaseEventArgs(Product _purchasedProduct)
		{
			purchasedProduct = _purchasedProduct;
		}
	}
}
