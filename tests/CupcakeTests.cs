/*
 * Plays the cupcake recipe (level2) from bowl and tray through the oven timer to the stolkeks
 * table and on to Eating, and checks the oven timer's limit of 40.
 */
using System.Collections.Generic;
using Play;
using UnityEngine;
using Xunit;

namespace Tests
{
    [Collection("game")]
    public class CupcakeTests : GameTest
    {
        [Fact]
        public void CupcakesBakeAtFortyAreDecoratedAndEaten()
        {
            Open("level2");
            Play("wait 1", "tap миска", "wait 1", "tap протвень", "wait 3");
            // After the bowl and the tray, the oven's static deystvie reads 3.
            Assert.Equal(3, duhovka.deystvie);
            Play("tap plus", "tap plus", "tap plus", "tap plus", "tap start", "wait 6");
            Assert.Equal("stolkeks", Scene);
            // With only two of the three sprinkles placed, the next button stays hidden.
            Play("drag \"посыпка 1\" keks1", "drag \"посыпка 2\" keks2");
            Assert.False(Host.Find("button").activeSelf);
            // The third sprinkle is dropped at (5, 5), away from the cupcakes, and keks1 still
            // holds a single child.
            Play("drag \"посыпка 3\" 5,5");
            Assert.Equal(1, Host.Find("keks1").transform.childCount);
            // The button leads to Eating, and hp-50 and hp-51 have played on the way.
            Play("click button", "wait 3");
            Assert.Equal("Eating", Scene);
            Assert.True(EatingController.keks);
            List<string> lines = Since();
            Assert.Contains("[sound] hp-50", lines);
            Assert.Contains("[sound] hp-51", lines);
            EatAndGoBack();
        }

        [Fact]
        public void OvenTimerTakesOnlyForty()
        {
            Open("level2");
            // A second tap on the tray still leaves deystvie at 3.
            Play("tap миска", "wait 1", "tap протвень", "wait 0.5", "tap протвень", "wait 3");
            Assert.Equal(3, duhovka.deystvie);
            Since();
            Play("tap start");
            Assert.Contains("[sound] hp-47", Since());
            // Five pluses and then a minus leave thour at 40, with the green button shown.
            Play("tap plus", "tap plus", "tap plus", "tap plus", "tap plus", "tap minus");
            duhovka oven = Host.Find("duhovka").GetComponent<duhovka>();
            Assert.Equal(40, oven.thour);
            Assert.True(oven.GreenBtnGameObjects.GetComponent<SpriteRenderer>().enabled);
            // Starting shows the first kp object within a second, and stolkeks loads after five
            // more.
            Play("tap start", "wait 1");
            Assert.True(oven.kp[0].activeSelf);
            Play("wait 5");
            Assert.Equal("stolkeks", Scene);
        }
    }
}
