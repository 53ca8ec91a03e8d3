/*
 * BillingManager calls Init, then Purchase, and learns the outcome from the events. Success and
 * cancellation carry the sku, and OnMessageLogged's flag marks an error.
 */
using System;

namespace OBTAVEL.IAP
{
    /// <summary> A store the game buys through. </summary>
    public interface IBillingProvider
    {
        event Action<string> OnPurchaseSucceded;
        event Action<string> OnPurchaseCancelled;
        event Action OnInitializationComplete;
        event Action OnPurchaseFailure;
        event Action<string, bool> OnMessageLogged;

        bool IsInitialized();
        void Init(string public_key);
        void Purchase(ProductProperties prod);
        void Restore();
    }
}
