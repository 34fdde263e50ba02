// Stand-in for Easy Mobile's InAppPurchasing. There is no store: products have no price, and every
// purchase is answered unpaid (PurchaseFailed) unless a test sets AnswerPaidForTest.
using System;
using UnityEngine.Purchasing;

namespace EasyMobile
{
    public static class InAppPurchasing
    {
        // Both pass the product name.
        public static event Action<string> PurchaseCompleted, PurchaseFailed;

        // For tests only; the program never sets it.
        public static bool AnswerPaidForTest = false;

        // No store gives a price, so the localized price string is empty.
        public static Product GetProduct(string productName)
        {
            return new Product(new ProductMetadata(string.Empty));
        }

        public static void Purchase(string productName)
        {
            if (AnswerPaidForTest)
            {
                UnityEngine.Debug.Log("[InAppPurchasing] purchase completed: " + productName);
                PurchaseCompleted?.Invoke(productName);
            }
            else
            {
                UnityEngine.Debug.Log("[InAppPurchasing] purchase failed (no store): " + productName);
                PurchaseFailed?.Invoke(productName);
            }
        }
    }
}
