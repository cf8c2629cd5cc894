// Stand-in for Unity IAP's StandardPurchasingModule: the stand-in store; it answers unpaid unless a test sets PayForTests.
namespace UnityEngine.Purchasing
{
	public interface IPurchasingModule
	{
	}

	public class StandardPurchasingModule : IPurchasingModule
	{
		private static readonly StandardPurchasingModule instance = new StandardPurchasingModule();

		/// <summary>Stand-in only, false by default: a test that sets it gets its purchases paid.</summary>
		public static bool PayForTests { get; set; }

		private StandardPurchasingModule()
		{
		}

		public static StandardPurchasingModule Instance()
		{
			return instance;
		}
	}
}
