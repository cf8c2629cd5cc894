// Stand-in for Unity IAP's IAPSecurityException: a receipt that fails validation.
using System;

namespace UnityEngine.Purchasing.Security
{
	public class IAPSecurityException : Exception
	{
		public IAPSecurityException()
		{
		}

		public IAPSecurityException(string message) : base(message)
		{
		}
	}
}
