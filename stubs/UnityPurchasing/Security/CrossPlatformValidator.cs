// Stand-in for Unity IAP's CrossPlatformValidator: accepts only the receipts that the stand-in store issued for this app, checked with its keys.
using System;
using System.Linq;
using System.Text.Json;

namespace UnityEngine.Purchasing.Security
{
	public class CrossPlatformValidator
	{
		private readonly byte[] googlePublicKey;
		private readonly byte[] appleRootCert;
		private readonly string appBundleId;

		public CrossPlatformValidator(byte[] googlePublicKey, byte[] appleRootCert, string appBundleId)
		{
			this.googlePublicKey = googlePublicKey;
			this.appleRootCert = appleRootCert;
			this.appBundleId = appBundleId;
		}

		/// <summary>
		/// Every failure throws the base IAPSecurityException, whereas Unity throws subclasses such
		/// as InvalidBundleIdException, so only a base-type catch fires here.
		/// </summary>
		public IPurchaseReceipt[] Validate(string unityIAPReceipt)
		{
			if (string.IsNullOrEmpty(unityIAPReceipt)) throw new IAPSecurityException("Empty receipt");

			if (googlePublicKey == null || !googlePublicKey.SequenceEqual(GooglePlayTangle.Data())
				|| appleRootCert == null || !appleRootCert.SequenceEqual(AppleTangle.Data()))
			{
				throw new IAPSecurityException("Invalid key");
			}

			if (!StoreController.IssuedReceipts.Contains(unityIAPReceipt)) throw new IAPSecurityException("Receipt not issued by the store");

			JsonElement root;
			try
			{
				root = JsonDocument.Parse(unityIAPReceipt).RootElement;
			}
			catch (JsonException)
			{
				throw new IAPSecurityException("Unreadable receipt");
			}

			if (root.GetProperty("BundleID").GetString() != appBundleId) throw new IAPSecurityException("Invalid bundle id");

			return new IPurchaseReceipt[] { new StandInReceipt(root.GetProperty("ProductID").GetString(), root.GetProperty("TransactionID").GetString()) };
		}
	}
}
