/*
 * Plays the smoothie recipe in the IceCream scene: three fruits are blended and poured, then come
 * the straw and stick, freezing, the freezer timer and the trip to Eating. The second test checks
 * that kiwi must come first, and that the timer wraps around and stops at two hours.
 */
using System.Collections.Generic;
using System.Linq;
using Play;
using UnityEngine;
using Xunit;
using Ice = global::IceCream;

namespace Tests
{
    [Collection("game")]
    public class IceCreamTests : GameTest
    {
        /// <summary>
        /// Builds one fruit's commands: the fruit and its shown event, sugar, two blender taps, six
        /// qiwiGlassScale events and the pour event, with ActiveTap after each clip.
        /// </summary>
        static string[] Fruit(string fruit, string shown, string pour) => new[]
        {
            "tap " + fruit, "event " + fruit + " " + shown, "event " + fruit + " ActiveTap", "tap сахар", "event сахар ActiveTap",
            "tap blender", "event blender ActiveTap", "tap blender",
            "event blender qiwiGlassScale", "event blender qiwiGlassScale", "event blender qiwiGlassScale",
            "event blender qiwiGlassScale", "event blender qiwiGlassScale", "event blender qiwiGlassScale",
            "event blender " + pour, "event blender ActiveTap",
        };

        [Fact]
        public void SmoothieIsBlendedPouredFrozenAndCarriedToTheEatingScene()
        {
            Open("IceCream");
            Play(Fruit("киви", "VisibleQiwiBlender", "EndPour"));
            Play(Fruit("клубника", "VisibleStrawberryBlender", "EndPour"));
            Play(Fruit("банан", "VisibleBananaBlender", "EndPour"));
            Play("wait 1");
            // Three fruits with six qiwiGlassScale events each leave glassNum at 18 and the stage
            // at ducts.
            Assert.Equal(18, Ice.Instance.glassNum);
            Assert.Equal(Ice.Action.ducts, Ice.Actions);
            Assert.Equal(0.7456106f, Host.Find("glass (5)").transform.Find("смузи_1 (2)").localScale.y, 4);
            // Straw and then stick, 2.5 s each, move the stage to icebox.
            Play("tap трубочка", "wait 2.5", "tap палочка", "wait 2.5");
            Assert.Equal(Ice.Action.icebox, Ice.Actions);
            Play("tap морозилка", "tap \"glass (5)\"", "wait 5");
            Assert.Equal(Ice.Action.timers, Ice.Actions);
            // Eight pluses, two enters and a late minus end the timer stage, with hour and
            // resultTime back at 0.
            Play(Enumerable.Repeat("tap Plus", 8).Concat(new[] { "tap Enter", "tap Enter", "wait 1", "tap Minus", "wait 5" }).ToArray());
            Assert.Equal(Ice.Action.icecreambox, Ice.Actions);
            Assert.Equal((0, 0), (Ice.Instance.hour, Ice.Instance.resultTime));
            // Taking the glass out twice loads Eating within eight seconds, with no exception or
            // error logged.
            Play("tap морозилка", "tap \"glass (5)\"", "tap \"glass (5)\"", "wait 8");
            Assert.Equal("Eating", Scene);
            Assert.True(EatingController.iceCream);
            Assert.DoesNotContain(Since(), l => l.StartsWith("[exception]") || l.StartsWith("[error]"));
            EatAndGoBack();
        }

        [Fact]
        public void KiwiComesFirstAndTheTimerWrapsAndTakesOnlyTwoHours()
        {
            Open("IceCream");
            Since();
            // Sugar tapped before kiwi only plays hp-110, and the stage stays at qiwi.
            Play("tap сахар");
            Assert.Contains("[sound] hp-110", Since());
            Assert.Equal(Ice.Action.qiwi, Ice.Actions);

            Ice.Actions = Ice.Action.timers;
            // Starting from the timer stage, a minus wraps to hour 12, shown as ' 12' and '45',
            // and one plus wraps back to 0 and 0.
            Play("tap Enter", "tap Minus");
            Assert.Equal(12, Ice.Instance.hour);
            Assert.Equal(" 12", Ice.Instance.Minutes.text);
            Assert.Equal("45", Ice.Instance.Secund.text);
            Play("tap Plus");
            Assert.Equal((0, 0), (Ice.Instance.hour, Ice.Instance.resultTime));
            // Ten pluses reach hour 2 with resultTime 0, the limit in the test's name; enter then
            // moves on to icecreambox.
            Play(Enumerable.Repeat("tap Plus", 10).ToArray());
            Assert.Equal((2, 0), (Ice.Instance.hour, Ice.Instance.resultTime));
            Play("tap Enter", "wait 5");
            Assert.Equal(Ice.Action.icecreambox, Ice.Actions);
        }
    }
}
