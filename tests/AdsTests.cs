/*
 * Checks where banner ads land on the 1920×1080 test screen and how the main scene's banner panel
 * sizes itself around that space. Expected rects use GUI coordinates, with y growing down from the
 * top edge. The panel checks read the live component after its margin and the platform are
 * changed.
 */
using OBTAVEL;
using OBTAVEL.ADS;
using Play;
using UnityEngine;
using Xunit;

namespace Tests
{
    [Collection("game")]
    public class AdsTests : GameTest
    {
        /// <summary>
        /// Compares each component rounded to two decimals, since layout produces fractions such as
        /// 457.5.
        /// </summary>
        static void Near(Rect expected, Rect actual)
        {
            Assert.Equal(expected.x, actual.x, 2);
            Assert.Equal(expected.y, actual.y, 2);
            Assert.Equal(expected.width, actual.width, 2);
            Assert.Equal(expected.height, actual.height, 2);
        }

        [Fact]
        public void BannerRectFollowsItsPositionSizeAndTheScreen()
        {
            // A 320×50 banner is scaled by 3.3 to 1056×165, so bottom-centred puts x at
            // (1920−1056)/2 = 432 and y at 1080−165 = 915; middle-right gives y = (1080−165)/2 =
            // 457.5.
            Near(new Rect(432, 915, 1056, 165), AdUtils.GetBannerRect(AdSize.Standard_banner_320x50, AdPosition.Bottom_Centered, 0, default));
            Near(new Rect(0, 0, 1920, 132), AdUtils.GetBannerRect(AdSize.Smart_banner, AdPosition.Top_Right, 0, default));
            Near(new Rect(1920 - 1056, 457.5f, 1056, 165), AdUtils.GetBannerRect(AdSize.Standard_banner_320x50, AdPosition.Middle_Right, 0, default));
            // A 4:3 profile picked by aspect, scaled by this screen's longest side.
            Near(new Rect(0, 986.25f, 600, 93.75f), AdUtils.GetBannerRect(AdSize.Standard_banner_320x50, AdPosition.Bottom_Left, 4 / 3f, default));

            Since();
            // The 320×80 size gets the same 3.3 factor and becomes 264 high; the label is the
            // prefix followed by the size, and GUI.color is left as the given colour at half
            // alpha.
            AdUtils.DrawBannerRectGUI(new AdSize(320, 80), AdPosition.Top_Left, 0, Color.green, "native ");
            Assert.StartsWith("[gui] Button (x:0.00, y:0.00, width:1056.00, height:264.00) native 320x80", Since()[0]);
            Assert.Equal(new Color(0, 1, 0, 0.5f), GUI.color);
        }

        [Fact]
        public void BannerPanelMakesRoomForTheBannerOfTheScene()
        {
            SwitchTo(Scenes.main);
            RectTransform panel = Host.Find("BannerPanel").GetComponent<RectTransform>();
            // Main's panel is 33 wider and taller than the 1056×165 banner, and sits 16.5 (half of
            // 33) below its bottom anchor.
            Assert.Equal(1089, panel.sizeDelta.x, 1);
            Assert.Equal(198, panel.sizeDelta.y, 1);
            Assert.Equal(new Vector2(0.5f, 0), panel.pivot);
            Assert.Equal(new Vector2(0.5f, 0), panel.anchorMin);
            Assert.Equal(-16.5f, panel.anchoredPosition.y, 2);

            // Setting Margin lays the panel out again at once, so the height drops straight to the
            // banner's 165.
            panel.GetComponent<BannerPanelController>().Margin = 0;
            Assert.Equal(165, panel.sizeDelta.y, 1);
            try
            {
                // On WindowsPlayer the panel collapses to zero; the finally restores Android
                // because later tests run on this same game.
                Application.platform = RuntimePlatform.WindowsPlayer;
                panel.GetComponent<BannerPanelController>().UpdateBannerPanel();
                Assert.Equal(Vector2.zero, panel.sizeDelta);
            }
            finally
            {
                Application.platform = RuntimePlatform.Android;
            }
        }
    }
}
