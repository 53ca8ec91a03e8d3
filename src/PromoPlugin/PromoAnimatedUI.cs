using System;
using UnityEngine;
using UnityEngine.UI;

namespace PromoPlugin
{
    /// <summary>
    /// The promoted games. The icons first show the first promos in order; an icon that scrolls round
    /// takes the next promo not yet shown, and the list starts over at its end.
    /// </summary>
    public class PromoAnimatedUI : MonoBehaviour
    {
        [Serializable]
        public class Promo
        {
            public string alias;
            public Sprite icon;
        }

        public Promo[] promos;
        private int repositioned;

        public void OnItemRepositioned(PromoButton button, int count)
        {
            if (promos == null || promos.Length == 0)
                return;
            Promo next = promos[(count + repositioned++) % promos.Length];
            button.app_alias = next.alias;
            button.GetComponent<Image>().sprite = next.icon;
        }
    }
}
