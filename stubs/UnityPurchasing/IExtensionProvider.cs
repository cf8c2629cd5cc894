// Stand-in for Unity IAP's IExtensionProvider: the stores' extensions; the stand-in store has none.
namespace UnityEngine.Purchasing
{
	public interface IExtensionProvider
	{
	}

	internal class ExtensionProvider : IExtensionProvider
	{
	}
}
