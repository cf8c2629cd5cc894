// Stand-in for Unity IAP's ConfigurationBuilder: the products that the store is initialised with.
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
	public class ConfigurationBuilder
	{
		internal readonly List<ProductDefinition> definitions = new List<ProductDefinition>();

		private ConfigurationBuilder()
		{
		}

		/// <summary>
		/// The modules are ignored in this stub, unlike Unity, which sets the builder up from them.
		/// </summary>
		public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest)
		{
			return new ConfigurationBuilder();
		}

		public ConfigurationBuilder AddProducts(IEnumerable<ProductDefinition> products)
		{
			foreach (ProductDefinition product in products)
			{
				if (!definitions.Contains(product)) definitions.Add(product);
			}
			return this;
		}
	}
}
