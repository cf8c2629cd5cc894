// Stand-in for Unity IAP's ProductCollection: the store's products, found by id.
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
	public class ProductCollection
	{
		private readonly List<Product> products;

		internal ProductCollection(List<Product> _products)
		{
			products = _products;
		}

		public Product WithID(string id)
		{
			return products.Find(_product => _product.definition.id == id);
		}

		internal bool Contains(Product _product)
		{
			return products.Contains(_product);
		}
	}
}
