// Stand-in for Unity IAP's generated GooglePlayTangle and AppleTangle: the stand-in store's validation keys.
using System.Text;

namespace UnityEngine.Purchasing.Security
{
	public static class GooglePlayTangle
	{
		public static byte[] Data()
		{
			return Encoding.ASCII.GetBytes("stand-in store: google play key");
		}
	}

	public static class AppleTangle
	{
		public static byte[] Data()
		{
			return Encoding.ASCII.GetBytes("stand-in store: apple root certificate");
		}
	}
}
