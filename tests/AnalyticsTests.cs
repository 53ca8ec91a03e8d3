/*
 * Checks that AnalyticsManager sends each event first to GA and then to Unity Analytics, turning
 * the event and its label into each back end's form.
 */
using OBTAVEL;
using Xunit;

namespace Tests
{
    [Collection("game")]
    public class AnalyticsTests : GameTest
    {
        [Fact]
        public void EventsReachBothBackEndsWithTheLabelsTheyBuild()
        {
            Since();
            // OpenPub is reported as a Promo event, with the label as the MoreGames value.
            AnalyticsManager.LogEvent(AnalyticsEvents.OpenPub, "menu");
            // Unity gets the label split at ';' into key:value pairs, and 'broken' (no colon) and
            // ':x' (no key) are dropped; GA gets the label whole.
            AnalyticsManager.LogEvent(AnalyticsEvents.LevelComplete, "moves:12;time:3.5;name:cake;broken;:x");
            AnalyticsManager.LogEvent(AnalyticsEvents.LogScreen, "Jam");
            // BannerClicked and HomeAdsError add no lines, as the expected list shows.
            AnalyticsManager.LogEvent(AnalyticsEvents.BannerClicked, "x");
            AnalyticsManager.LogEvent(AnalyticsEvents.HomeAdsError);
            Assert.Equal(new[]
            {
                "[analytics] GA event Promo / OpenURL Android: MoreGames /  / 0",
                "[analytics] Unity Promo {MoreGames Android=menu}",
                "[analytics] GA event LevelComplete / moves:12;time:3.5;name:cake;broken;:x /  / 0",
                "[analytics] Unity LevelComplete {moves=12, time=3.5, name=cake}",
                "[analytics] GA screen Jam",
                "[analytics] Unity LogScreen {screen=Jam}",
            }, Since());

            // With no label, both back ends get an empty value.
            AnalyticsManager.LogEvent(AnalyticsEvents.OpenPromo);
            Assert.Equal(new[]
            {
                "[analytics] GA event Promo / OpenURL Android:  /  / 0",
                "[analytics] Unity Promo {OpenURL Android=}",
            }, Since());
        }
    }
}
