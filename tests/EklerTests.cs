/*
 * Plays the eclair recipe in the Ekler scene and tracks its static action counter, which each
 * finished step raises. The second test checks that taps made out of turn start nothing.
 */
using System.Collections.Generic;
using System.Linq;
using Play;
using UnityEngine;
using Xunit;

namespace Tests
{
    [Collection("game")]
    public class EklerTests : GameTest
    {
        [Fact]
        public void EclairsAreMadeStepByStepDecoratedAndCarriedToTheEatingScene()
        {
            Open("Ekler");
            Play("tap water", "event water WaterEnd", "tap glass", "event glass Glass", "event glass PanStart", "event glass GlassEnd");
            Since();
            // Four drags slice the butter, as in the biscuit recipe.
            Play("tap maslo", "wait 2", "drag 4,-1 4,-2.8", "drag 4.25,-1 4.25,-2.8", "drag 3.75,-1 3.75,-2.8", "drag 4.1,-1 4.1,-2.8");
            Assert.False(lookat.IsKnife);
            // The first salt tap comes before SlicerEnd and starts no clip, so the log shows
            // butter, then slicer, then a single salt.
            Play("tap соль", "move #butterCol 4 -5", "event maslo SlicerEnd", "tap соль", "event соль SaltEnd");
            List<string> butter = Since();
            Assert.Equal(new[] { "[anim] maslo botter", "[anim] maslo slicer", "[anim] соль salt" }, butter.FindAll(l => l.StartsWith("[anim]")));
            Assert.Contains("[sound] hp-68", butter);
            Assert.Equal(11, global::Ekler.action);
            // Each spoon of flour is one tap and two clip events; four spoons raise action from 11
            // to 21.
            for (int spoon = 0; spoon < 4; spoon++) Play("tap мука", "event мука Flour", "event мука FlourEnd");
            Assert.Equal(21, global::Ekler.action);
            // Three eggs raise action from 21 to 30.
            foreach (string egg in new[] { "яйцо", "\"яйцо (1)\"", "\"яйцо (2)\"" }) Play("tap " + egg, "event " + egg + " Egs", "event " + egg + " EndEgs");
            Assert.Equal(30, global::Ekler.action);
            // The remaining steps run on clip events and end with the Decorations panel shown.
            Play("tap mixer", "event mixer EndMixProtein", "tap syringe", "event syringe DoughEkler1", "event syringe DoughEkler2",
                "event syringe DoughEkler3", "event syringe EndSuringe", "tap tray", "event tray OvenTrayEnd", "tap oven", "event oven CloseDoor",
                "tap cream", "event cream Pena", "event cream Pena1", "event cream Pena2", "tap glaze", "event glaze EndGlaze", "wait 1");
            Assert.True(Host.Find("Decorations").activeSelf);
            Play("drag \"посыпка 1\" \"место 1\"", "drag \"посыпка 2\" \"место 2\"", "drag \"посыпка 3\" \"место 3\"", "wait 0.5", "click NextButton", "wait 3");
            Assert.Equal("Eating", Scene);
            Assert.True(EatingController.ekler);
            List<string> lines = Since();
            Assert.Contains("[sound] hp-84", lines);
            Assert.Contains("[anim] DoughEler (2) DoughEkler2", lines);
            // Each dropped sprinkle ends up under Блюдо.
            Assert.Equal(3, Host.Find("Блюдо").GetComponentsInChildren<Transform>().Count(t => t.name.StartsWith("посыпка")));
            EatAndGoBack();
        }

        [Fact]
        public void AStepWaitsForItsStageAndEggsGoOneAtATime()
        {
            Open("Ekler");
            Since();
            // Glass and butter are tapped before their turn, so only water starts a clip.
            Play("tap glass", "tap maslo", "tap water");
            Assert.Equal(new[] { "[anim] water water" }, Since().FindAll(l => l.StartsWith("[anim]")));
            // Setting action to 21 skips ahead to the eggs.
            global::Ekler.action = 21;
            // A tap on the second egg while the first is busy starts nothing, and by the first
            // egg's Egs event action has reached 24.
            Play("wait 0.1", "tap яйцо", "tap \"яйцо (1)\"", "event яйцо Egs");
            Assert.Equal(24, global::Ekler.action);
            Assert.Equal(new[] { "[anim] яйцо egs" }, Since().FindAll(l => l.StartsWith("[anim]")));
            // After EndEgs the second egg can start.
            Play("event яйцо EndEgs", "tap \"яйцо (1)\"");
            Assert.Contains("[anim] яйцо (1) egs", Since());
        }
    }
}
