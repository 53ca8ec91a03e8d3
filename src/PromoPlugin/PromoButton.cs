using OBTAVEL;
using UnityEngine;
using UnityEngine.UI;

namespace PromoPlugin
{
    /// <summary> A promoted game's icon: a click opens the game's page in the platform's store. </summary>
    [RequireComponent(typeof(Button))]
    public class PromoButton : MonoBehaviour
    {
        public string app_alias;

        private void Awake()
        {
            GetComponent<Button>().onClick.AddListener(Open);
        }

        private void Open()
        {
            AnalyticsManager.LogEvent(AnalyticsEvents.OpenPromo, app_alias);
            Application.OpenURL(MarketBridge.GetAppMarketURL(app_alias));
        }
    }
}
