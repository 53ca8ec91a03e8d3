/*
 * Implements the billing provider interface without reaching any store. Init only logs a message
 * flagged as an error, and Purchase logs the sku and then raises the failure event at once.
 * Restore does nothing, and IsInitialized stays false because nothing here sets the flag. Each
 * event is raised through a helper that first checks for subscribers.
 */
using System;

namespace OBTAVEL.IAP
{
    public class OpenIABProvider : IBillingProvider
    {
        /// <summary>
        /// No method in this class assigns this field, so it keeps its default of false.
        /// </summary>
        private bool _isInitialized;
        #region IBillingProvider implementation
        public event Action<string> OnPurchaseSucceded;
        public event Action<string> OnPurchaseCancelled;
        public event Action OnInitializationComplete;
        public event Action OnPurchaseFailure;
        public event Action<string, bool> OnMessageLogged;
        #endregion

        #region IBillingProvider METHODS

        public bool IsInitialized()
        {
            return _isInitialized;
        }

        /// <summary>
        /// Forwards log text and the error flag to OnMessageLogged subscribers, and does nothing
        /// when there are none.
        /// </summary>
        private void DebugLog(string s, bool error = false)
        {
            if (OnMessageLogged != null)
            {
                OnMessageLogged(s, error);
            }
        }

        public void Init(string public_key)
        {
            DebugLog("Set up OpenIAB", true);
            return;
        }

        public void Purchase(ProductProperties prod)
        {
            DebugLog("Trying to purchase " + prod.sku);
            // The failure is raised before Purchase returns, so handlers run inside the caller's
            // own call.
            PurchaseFailed();
            return;
        }

        public void Restore()
        {
        }

        #endregion

        #region  PRIVATE METHODS
        private void PurchaseSucceded(string sku)
        {
            if (OnPurchaseSucceded != null)
            {
                OnPurchaseSucceded(sku);
            }
        }

        private void PurchaseCancelled(string sku)
        {
            if (OnPurchaseCancelled != null)
            {
                OnPurchaseCancelled(sku);
            }
        }

        private void PurchaseFailed()
        {
            if (OnPurchaseFailure != null)
            {
                OnPurchaseFailure();
            }
        }
        #endregion
    }
}
