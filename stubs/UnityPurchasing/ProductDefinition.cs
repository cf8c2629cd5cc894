// Stand-in for Unity IAP's ProductDefinition: a product's id and type; two definitions with one id are equal.
namespace UnityEngine.Purchasing
{
	public class ProductDefinition
	{
		public string id { get; private set; }
		public ProductType type { get; private set; }

		public ProductDefinition(string id, ProductType type)
		{
			this.id = id;
			this.type = type;
		}

		public override bool Equals(object obj)
		{
			ProductDefinition other = obj as ProductDefinition;
			return other != null && other.id == id;
		}

		public override int GetHashCode()
		{
			return id == null ? 0 : id.GetHashCode();
		}
	}
}
