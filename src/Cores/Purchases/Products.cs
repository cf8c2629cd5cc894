/*
 * Turns the universe list into Unity IAP product definitions. It adds one non-consumable entry
 * keyed by ProductId for each universe marked Purchasable, in list order. Other universes are
 * skipped, so the list can be empty.
 */
using Universes;
using System.Collections.Generic;
using UnityEngine.Purchasing;

namespace Cores.Purchases
{
    public static class Products
    {
        public static List<ProductDefinition> GenerateList(UniverseList _list)
        {
            List<ProductDefinition> productList = new List<ProductDefinition>();

            foreach (Data data in _list.List)
            {
                if(data.Purchasable)
                {
                    productList.Add(new ProductDefinition(data.ProductId, ProductType.NonConsumable));
                }
            }

            return productList;
        }
    }
}
