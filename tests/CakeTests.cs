/*
 * Plays the cake recipe (level3) through baking, piping and decorating to the Eating scene.
 */
using System.Linq;
using Play;
using UnityEngine;
using Xunit;

namespace Tests
{
    [Collection("game")]
    public class CakeTests : GameTest
    {
        [Fact]
        public void CakeBakesAtThirtyIsPipedDecoratedAndEaten()
        {
            Open("level3");
            // Starting the oven plays hp-47; four pluses and a second start bake the cake, and
            // after six seconds stoltort loads with no errors.
            Play("tap миска", "wait 1", "tap forma", "wait 3", "tap start");
            Assert.Contains("[sound] hp-47", Since());
            Play("tap plus", "tap plus", "tap plus", "tap plus", "tap start", "wait 6");
            Assert.Equal("stoltort", Scene);
            Assert.DoesNotContain(Since(), l => l.StartsWith("[error]"));
            // Holding the piping tools over the cake leaves children tagged krem and roza under
            // торт.
            Play("hold 1ш 0.1", "hold торт 0.5", "hold ш 0.1", "tap торт", "tap kusok2");
            Transform cake = Host.Find("торт").transform;
            Assert.Contains(cake.GetComponentsInChildren<Transform>(), t => t.tag == "krem");
            Assert.Contains(cake.GetComponentsInChildren<Transform>(), t => t.tag == "roza");
            // The next button shows Decorations and removes 1ш.
            Play("click nextbutton", "wait 1");
            Assert.True(Host.Find("Decorations").activeSelf);
            Assert.False(GameObject.Find("1ш"));
            Play("drag \"посыпка 1\" kusok1", "drag \"посыпка 2\" kusok3", "drag \"посыпка 3\" kusok5", "wait 0.5", "click NextButton", "wait 3");
            Assert.Equal("Eating", Scene);
            Assert.True(EatingController.torts);
            // The carried cake sits at (−0.65, −0.437) with scale 0.2, and no object named 2
            // remains.
            Transform dish = GameObject.FindWithTag("DontDestroyFull").transform;
            Assert.Equal((-0.65f, -0.437f, 0.2f), (dish.position.x, dish.position.y, dish.localScale.x));
            Assert.False(GameObject.Find("2"));
            EatAndGoBack();
        }
    }
}
