// Stand-in for the ad network wrapper (ManagerGoogle): banner calls are reported; an interstitial
// request is answered with no ad, raising OnInterstitialShown and then OnInterstitialClosed on the next
// frames, so whatever waits for the ad to close goes on.
using System;
using UnityEngine;

namespace OBTAVEL.ADS
{
    public static class ManagerGoogle
    {
        public static Action OnInterstitialShown;
        public static Action OnInterstitialClosed;

        public static void ShowInterstitial() => ShowInterstitial(false);

        public static void ShowInterstitial(bool home_ads_after_end)
        {
            Engine.Log("[ads] ShowInterstitial home_ads_after_end=" + home_ads_after_end);
            Engine.OnNextFrame(() =>
            {
                OnInterstitialShown?.Invoke();
                Engine.OnNextFrame(() => OnInterstitialClosed?.Invoke());
            });
        }

        public static void RefreshSmallBanner(object pos, object size) => Engine.Log("[ads] RefreshSmallBanner " + pos + " " + size);
        public static void RefreshNativeBanner(object pos, object size) => Engine.Log("[ads] RefreshNativeBanner " + pos + " " + size);
        public static void ShowSmallBanner() => Engine.Log("[ads] ShowSmallBanner");
        public static void ShowNativeBanner() => Engine.Log("[ads] ShowNativeBanner");
        public static void HideSmallBanner(bool hide) => Engine.Log("[ads] HideSmallBanner " + hide);
        public static void HideNativeBanner(bool hide) => Engine.Log("[ads] HideNativeBanner " + hide);
    }
}
