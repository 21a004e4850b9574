// Stand-in for Unity IAP's receipt validation (UnityEngine.Purchasing.Security), including the key classes
// GooglePlayTangle and AppleTangle that Unity IAP generates into a project: no store key exists here and
// none is made, so the tangles hold no key and CrossPlatformValidator refuses every receipt.
using System;

namespace UnityEngine.Purchasing.Security
{
    public interface IPurchaseReceipt
    {
        string productID { get; }
        DateTime purchaseDate { get; }
        string transactionID { get; }
    }

    // Receipt kinds that a validation can give; none is ever given, since every receipt is refused.
    public class GooglePlayReceipt
    {
    }

    public class AppleInAppPurchaseReceipt
    {
    }

    public class IAPSecurityException : Exception
    {
        public IAPSecurityException(string message) : base(message)
        {
        }
    }

    public class CrossPlatformValidator
    {
        public CrossPlatformValidator(byte[] googlePublicKey, byte[] appleRootCert, string appBundleId)
        {
        }

        public IPurchaseReceipt[] Validate(string unityIAPReceipt)
        {
            throw new IAPSecurityException("No store key: the receipt cannot be validated");
        }
    }

    public static class GooglePlayTangle
    {
        public static byte[] Data()
        {
            return new byte[0];
        }
    }

    public static class AppleTangle
    {
        public static byte[] Data()
        {
            return new byte[0];
        }
    }
}
