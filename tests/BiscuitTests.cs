/*
 * Drives the biscuit recipe through its scenes with typed commands and the animation events its
 * clips would fire. Biscuit mixes and chills the dough, BiscuitOven shapes and bakes it,
 * BiscuitDecoration dusts it, and Eating finishes it. Each test opens its scene directly and then
 * checks the stage fields, timers, sounds and the scene that follows.
 */
using System.Collections.Generic;
using System.Linq;
using Play;
using UnityEngine;
using Xunit;

namespace Tests
{
    [Collection("game")]
    public class BiscuitTests : GameTest
    {
        [Fact]
        public void BowlTakesEachIngredientInTurnThenGoesToTheOven()
        {
            Open("Biscuit");
            // Each ingredient takes a tap followed by the events its clip would fire, ending with
            // ActiveTap; the four drags across the butter slice it.
            Play("tap яйцо", "event яйцо EndEgsBiscuit", "event яйцо ActiveTap",
                "tap \"яйцо (1)\"", "event \"яйцо (1)\" EndEgsBiscuit", "event \"яйцо (1)\" ActiveTap",
                "tap сахар", "event сахар EndSugar", "event сахар ActiveTap",
                "tap mixer", "event mixer EndMixer", "event mixer ActiveTap",
                "tap maslo", "wait 2", "drag 4,-1 4,-2.8", "drag 4.25,-1 4.25,-2.8", "drag 3.75,-1 3.75,-2.8", "drag 4.1,-1 4.1,-2.8");
            // After the four slices the knife is put away, and the slices exist as 3 to 8 objects
            // tagged butterCol.
            Assert.False(lookat.IsKnife);
            Assert.InRange(GameObject.FindGameObjectsWithTag("butterCol").Length, 3, 8);
            // Moving every butter piece to (4, −5) plays hp-68.
            Play("move #butterCol 4 -5", "wait 1");
            Assert.Contains("[sound] hp-68", Since());
            // Flour fires flourBiscuit twice with a wait between, and the lemon's EndUpgradeMixer
            // event comes from the mixer.
            Play("tap соль", "event соль EndSalt", "event соль ActiveTap",
                "tap мука", "event мука flourBiscuit", "wait 1", "event мука flourBiscuit",
                "tap сода", "event сода Soda", "event сода EndSoda", "event сода ActiveTap",
                "tap лимон", "event лимон EndLime", "event mixer EndUpgradeMixer",
                "tap mixer", "event mixer DoughMix", "event mixer EndMixing", "event mixer ActiveTap",
                "tap холодильник", "event холодильник ActiveTap", "tap миска", "event миска IceBoxCloseDoor", "event миска ActiveTap");
            // Once the dough is in the fridge the stage is timer; five pluses then reach 25
            // minutes, the cap checked in the next test.
            Assert.Equal(global::Biscuit.Stage.timer, global::Biscuit.Instance.Action);
            Play("tap plus", "tap plus", "tap plus", "tap plus", "tap plus", "tap enter", "wait 3",
                "tap холодильник", "event холодильник ActiveTap", "tap миска", "tap миска", "wait 4");
            // Taking the bowl back out loads BiscuitOven within four seconds, with no error logged
            // on the way.
            Assert.Equal("BiscuitOven", Scene);
            Assert.DoesNotContain(Since(), l => l.StartsWith("[error]"));
        }

        [Fact]
        public void TimerTakesOnlyTwentyFiveMinutes()
        {
            Open("Biscuit");
            global::Biscuit biscuit = global::Biscuit.Instance;
            // Jumps straight to the timer stage instead of replaying the mixing.
            biscuit.Action = global::Biscuit.Stage.timer;
            // After enter and a minus the time reads 0; six pluses stop at 25, shown in green.
            Play("tap enter", "tap minus");
            Assert.Equal(0, biscuit.resultTime);
            Play("tap plus", "tap plus", "tap plus", "tap plus", "tap plus", "tap plus");
            Assert.Equal(25, biscuit.resultTime);
            Assert.Equal("25", biscuit.minute.GetComponent<TextMesh>().text);
            Assert.Equal((Color)new Color32(0, 255, 0, 255), biscuit.minute.GetComponent<TextMesh>().color);
            // Going below 25 turns the digits red within 0.4 s.
            Play("tap minus", "wait 0.4");
            Assert.Equal((Color)new Color32(255, 0, 0, 255), biscuit.minute.GetComponent<TextMesh>().color);
            // Back at 25, enter uses up the timer: resultTime returns to 0, the stage moves to
            // miskaouticebox and taps are open again.
            Play("tap plus", "tap enter", "wait 3");
            Assert.Equal(0, biscuit.resultTime);
            Assert.Equal(global::Biscuit.Stage.miskaouticebox, biscuit.Action);
            Assert.True(global::Biscuit.ActiveTap);
        }

        [Fact]
        public void OvenBakesTwoBatchesThenGoesToDecoration()
        {
            Open("BiscuitOven");
            // Two rounds of bowl, forms and machine events fill the board, and the trays then go
            // into oven1 and oven2, which leads to the timer stage.
            Play("tap миска", "event миска ActiveTap", "tap формы", "event формы ActiveTap", "tap biscuit",
                "event машинка DoughMachineStart", "event машинка DoughMachineEnd", "event доска_0 Forms", "event доска_0 FoermsEnd", "event доска_0 bisc1",
                "tap миска", "event миска ActiveTap", "tap формы", "event формы ActiveTap", "event доска_0 Forms", "tap biscuit", "event доска_0 bisc1",
                "tap противень", "event oven1 EndOven", "event oven1 ActiveTap", "tap противень1", "event oven2 EndOven");
            Assert.Equal(global::BiscuitOven.Action.timer, global::BiscuitOven.Instance.Actions);
            // Seven pluses stop at 30, and the minus after enter leaves it at 30.
            Play("event oven2 ActiveTap", "tap plus", "tap plus", "tap plus", "tap plus", "tap plus", "tap plus", "tap plus", "tap enter", "tap minus");
            Assert.Equal(30, global::BiscuitOven.Instance.resultTime);
            // Baking ends in BiscuitDecoration within eight seconds and plays hp-106.
            Play("wait 8");
            Assert.Equal("BiscuitDecoration", Scene);
            Assert.Contains("[sound] hp-106", Since());
        }

        [Fact]
        public void DustedBiscuitIsCarriedToTheEatingScene()
        {
            Open("BiscuitDecoration");
            // Two dustings and a wait move to Eating, and the scene switch is logged exactly once.
            Play("tap pudra", "wait 3", "tap pudra", "wait 9");
            Assert.Equal("Eating", Scene);
            Assert.Single(Since(), "[scene] Eating");
            Assert.True(EatingController.biscuit);
            // The finished biscuit arrives as a DontDest(Clone) placed under tortInTarelka.
            Assert.Equal("DontDest(Clone)", EatingController.Instance.Instans.name);
            Assert.Equal("tortInTarelka", EatingController.Instance.Instans.transform.parent.name);
            // Peppa's clip events finish the meal; afterwards the flag is cleared, no
            // DontDestroyFull object is left, and one of the two eat sounds has played.
            Play("wait 3", "event peppa EatSound", "event peppa CakeEat", "event peppa EndEat", "wait 2");
            Assert.Equal("main", Scene);
            Assert.False(EatingController.biscuit);
            Assert.Empty(GameObject.FindGameObjectsWithTag("DontDestroyFull"));
            Assert.Contains(Since(), l => l == "[sound] eat_01" || l == "[sound] eat_02");
        }
    }
}
