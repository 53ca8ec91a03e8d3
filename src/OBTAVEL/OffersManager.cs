using System.Collections.Generic;

namespace OBTAVEL
{
    /// <summary>
    /// Offers are asked in turn, once the screen is obscured during a scene switch, whether they
    /// take over that moment. Offers that report themselves empty are dropped first.
    /// </summary>
    public static class OffersManager
    {
        public interface IOffer
        {
            bool IsEmpty();
            bool TryShow(Scenes current_scene, Scenes target_scene);
        }

        private static List<IOffer> offers = new List<IOffer>();

        public static void AddOffer(IOffer offer)
        {
            if (!offers.Contains(offer))
                offers.Add(offer);
        }

        public static void RemoveOffer(IOffer offer)
        {
            offers.Remove(offer);
        }

        /// <summary> True when an offer was shown in place of the interstitial. </summary>
        public static bool ShowOffers(Scenes current_scene, Scenes target_scene)
        {
            offers.RemoveAll(offer => offer.IsEmpty());
            foreach (IOffer offer in offers.ToArray())
            {
                if (offer.TryShow(current_scene, target_scene))
                    return true;
            }
            return false;
        }
    }
}
