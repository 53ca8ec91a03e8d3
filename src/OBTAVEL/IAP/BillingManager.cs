using System.Collections.Generic;
using UnityEngine;

namespace OBTAVEL.IAP
{
    /// <summary>
    /// Buys through the game's store provider, set up on the first purchase. Only a purchase the
    /// store confirms counts as bought; the pages of the recipe book are redrawn when one does.
    /// </summary>
    public static class BillingManager
    {
        private static IBillingProvider provider;
        private static List<string> purchased = new List<string>();

        public static void Purchase(ProductProperties prod)
        {
            if (provider == null)
            {
                provider = new OpenIABProvider();
                provider.OnPurchaseSucceded += sku =>
                {
                    purchased.Add(sku);
                    if (Book.Instance)
                        Book.Instance.UpdatePages();
                };
                provider.OnPurchaseFailure += () => Debug.Log("BillingManager: purchase failed");
                provider.OnPurchaseCancelled += sku => Debug.Log("BillingManager: purchase of " + sku + " cancelled");
                provider.OnMessageLogged += (message, error) =>
                {
                    if (error)
                        Debug.LogError("BillingManager: " + message);
                    else
                        Debug.Log("BillingManager: " + message);
                };
                provider.Init(string.Empty);
            }
            provider.Purchase(prod);
        }

        public static bool IsPurchased(ProductProperties prod)
        {
            return purchased.Contains(prod.sku);
        }
    }
}
