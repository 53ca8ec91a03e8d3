/*
 * Checks the store address MarketBridge builds for each platform and the promo icons on the main
 * menu. Clicking an icon opens its store page and logs a promo analytics event. The icons scroll
 * left; one that moves off the strip comes back on the right and takes the next promo in turn. The
 * platform is changed for the address checks and set back to Android, whose store addresses the
 * icon test expects.
 */
using System.Collections.Generic;
using OBTAVEL;
using Play;
using PromoPlugin;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    [Collection("game")]
    public class PromoTests : GameTest
    {
        [Fact]
        public void StoreAddressFollowsThePlatformAndAPromoOpensIt()
        {
            try
            {
                Application.platform = RuntimePlatform.IPhonePlayer;
                // iPhone and WP8 each get their own store scheme in front of the app id.
                Assert.Equal("itms-apps://itunes.apple.com/app/x", MarketBridge.GetAppMarketURL("x"));
                Application.platform = RuntimePlatform.WP8Player;
                Assert.Equal("ms-windows-store:navigate?appid=x", MarketBridge.GetAppMarketURL("x"));
                Application.platform = RuntimePlatform.LinuxPlayer;
                // A platform with no store gets an empty string.
                Assert.Equal("", MarketBridge.GetAppMarketURL("x"));
            }
            finally
            {
                Application.platform = RuntimePlatform.Android;
            }
            SwitchTo(Scenes.MainMenu);
            Host.Click("Icon2");
            List<string> lines = Since();
            Assert.Contains("[app] OpenURL market://details?id=com.example.promo2", lines);
            Assert.Contains("[analytics] Unity Promo {OpenURL Android=com.example.promo2}", lines);
        }

        [Fact]
        public void IconsScrollRoundAndTakeTheNextPromo()
        {
            SwitchTo(Scenes.MainMenu);
            // The icon strip is 400 units wide.
            Assert.Equal(400, Host.Find("Strip").GetComponent<RectTransform>().sizeDelta.x);
            RectTransform first = Host.Find("Icon1").GetComponent<RectTransform>();
            float before = first.anchoredPosition.x;
            Host.Wait(0.5f);
            // The icons move 25 units in 0.5 seconds, which is 50 units per second.
            Assert.Equal(before - 25, first.anchoredPosition.x, 2);
            // Waits in 0.1-second steps, for 10 seconds at most, until the icon has wrapped past
            // its starting x.
            for (int i = 0; i < 100 && first.anchoredPosition.x < before; i++) Host.Wait(0.1f);
            // After wrapping, the icon comes back between 190 and 200 on the right.
            Assert.InRange(first.anchoredPosition.x, 190, 200);
            // The wrapped icon now carries the fourth promo's alias and sprite.
            Assert.Equal("com.example.promo4", first.GetComponent<PromoButton>().app_alias);
            Assert.Equal("promo4", first.GetComponent<Image>().sprite.name);
            Host.Wait(2);
            // Two seconds later Icon2 has wrapped as well and carries the fifth promo.
            Assert.Equal("com.example.promo5", Host.Find("Icon2").GetComponent<PromoButton>().app_alias);
        }
    }
}
