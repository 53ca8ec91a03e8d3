/*
 * Plays the egg recipe (level4): dragging the ketchup л onto the egg for 0.3 s shows btn and
 * leaves the bottle unrotated.
 */
using Play;
using UnityEngine;
using Xunit;

namespace Tests
{
    [Collection("game")]
    public class EggTests : GameTest
    {
        [Fact]
        public void KetchupForTwoSecondsSendsTheEggToBeEaten()
        {
            Open("level4");
            Play("drag л \"яйцо 1\" 0.3");
            Assert.True(Host.Find("btn").activeSelf);
            Assert.Equal(1, Host.Find("stolegs").GetComponent<stolegs>().ket.transform.rotation.w);
            // Holding on the egg for 2 s sends it to Eating as a child of DontDest and plays
            // hp-71; the next test clicks btn instead, which moves on at once.
            Play("hold \"яйцо 1\" 2", "wait 2");
            Assert.Equal("Eating", Scene);
            Assert.True(EatingController.egs);
            Assert.True(Host.Find("DontDest").transform.childCount > 0);
            Assert.Contains("[sound] hp-71", Since());
            EatAndGoBack();
        }

        [Fact]
        public void NextButtonSendsTheEggOnAtOnce()
        {
            Open("level4");
            Play("drag л \"яйцо 1\" 0.3", "click btn", "wait 2");
            Assert.Equal("Eating", Scene);
            EatAndGoBack();
        }
    }
}
