/*
 * Plays the Jam recipe from basket to eating through the GameTest helpers: taps, waits, moves,
 * drags and animation events. It then checks the scene name, the lines logged since the last
 * Since() call, and static state on Jam, JamStove, JamInBank and EatingController. SortIntoTheJar
 * and TakeTheFruit hold the sorting loop that two tests share, and the stove test starts from the
 * state that loop leaves behind. A bare Since() call drops the lines logged so far, so the next
 * call returns only what the following steps produced.
 */
using System.Collections.Generic;
using System.Linq;
using Play;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>
    /// xUnit runs the classes in the "game" collection one at a time, because they all drive the
    /// same running game.
    /// </summary>
    [Collection("game")]
    public class JamTests : GameTest
    {
        /// <summary> Tips the basket round after round, sending the fruit to the jar and the junk to the bin. </summary>
        void SortIntoTheJar()
        {
            Open("Jam");
            // Stops after eight rounds at most, or as soon as the scene is no longer Jam; a full
            // jar moves the game on to JamStove.
            for (int round = 0; round < 8 && Scene == "Jam"; round++)
            {
                Play("tap basket", "wait 4");
                TakeTheFruit();
                // Taking the last fruit can end the scene, so the bin step is skipped instead of
                // tapping into the next scene.
                if (Scene != "Jam") break;
                // After the bin tap, the objects tagged other are moved to (3, -3.2), and the
                // waits let the dish settle before the next basket.
                Play("tap ведро", "wait 2.5", "move #other 3 -3.2", "wait 4");
            }
        }

        /// <summary> Taps every fruit on the dish, one that can be touched at a time. </summary>
        static void TakeTheFruit()
        {
            // Capped at 40 taps so that a fruit which never leaves the dish cannot keep the loop
            // going.
            for (int i = 0; i < 40; i++)
            {
                // A fruit counts only while it is still a child of Dish and a pick at its screen
                // point returns that same fruit, so a fruit covered by another object waits until
                // it is uncovered.
                GameObject fruit = GameObject.FindGameObjectsWithTag("fruit")
                    .FirstOrDefault(f => f.transform.parent.name == "Dish" && Physics.Pick(Camera.main.WorldToScreenPoint(f.transform.position)) == f);
                // Ends when no fruit is left or none can be reached.
                if (fruit == null) break;
                Play("tap " + At(fruit.transform.position), "wait 0.5");
            }
        }

        [Fact]
        public void FruitAreSortedIntoTheJarAndJunkIntoTheBinUntilTheJarIsFull()
        {
            SortIntoTheJar();
            // A full jar takes the game to the stove scene.
            Assert.Equal("JamStove", Scene);
            List<string> lines = Since();
            Assert.Contains("[sound] hp-141", lines);
            Assert.Contains("[sound] hp-140", lines);
            // The Jam singleton is cleared once its scene has gone.
            Assert.True(global::Jam.Instance == null);
            GameObject jar = GameObject.FindWithTag("bank");
            // At least 25 fruit must end up as children of the object tagged bank.
            Assert.True(jar.GetComponentsInChildren<Transform>().Count(t => t.tag == "fruit") >= 25);
            Assert.DoesNotContain(lines, l => l.StartsWith("[exception]"));
            // The jars scene would take the jar away; this test stops before it.
            Object.Destroy(jar);
            // Object.Destroy takes effect at the end of the frame, so this short wait lets the jar
            // go before the test ends.
            Play("wait 0.1");
        }

        [Fact]
        public void BinTipsTheDishOnlyWhenNoFruitIsLeft()
        {
            Open("Jam");
            // The basket fills the dish, and the bin is tapped while fruit is still on it.
            Play("tap basket", "wait 4");
            Since();
            Play("tap ведро");
            // A bin tap with fruit on the dish plays hp-138, and the action stays DropFruit, so
            // the dish is not tipped.
            Assert.Contains("[sound] hp-138", Since());
            Assert.Equal(global::Jam.Actions.DropFruit, global::Jam.Action);
        }

        [Fact]
        public void JunkLeftOnTheDishIsHintedAndADishLeftCleanComesBack()
        {
            Open("Jam");
            Play("tap basket", "wait 4");
            // The rest of this test needs junk on the dish.
            Assert.NotEmpty(GameObject.FindGameObjectsWithTag("other"));
            Since();
            TakeTheFruit();
            // Taking every fruit while junk is still on the dish plays the hint hp-139.
            Assert.Contains("[sound] hp-139", Since());
            // With the junk destroyed, the dish is empty, and after 3 seconds the scene asks for
            // the basket again.
            foreach (GameObject junk in GameObject.FindGameObjectsWithTag("other")) Object.Destroy(junk);
            Play("wait 3");
            Assert.Equal(global::Jam.Actions.Basket, global::Jam.Action);
            Play("tap basket", "wait 4");
            // This time the junk goes before the fruit is taken, so no hint may play.
            foreach (GameObject junk in GameObject.FindGameObjectsWithTag("other")) Object.Destroy(junk);
            TakeTheFruit();
            Play("wait 3");
            Assert.DoesNotContain("[sound] hp-139", Since());
            Assert.Equal(global::Jam.Actions.Basket, global::Jam.Action);
            Play("tap basket", "wait 4");
            // The next basket has filled the clean dish with fruit again.
            Assert.True(global::Jam.Instance.DishFruit());
        }

        [Fact]
        public void CockroachRunsAboutUntilItIsTapped()
        {
            Open("Jam");
            GameObject bug = global::Jam.Instance.Tarakan;
            bug.SetActive(true);
            // Starting the move by hand plays hp-137 and sets a target in TarakanObj.pos.
            TarakanObj.TarakanMove();
            Play("wait 0.1");
            Assert.Contains("[sound] hp-137", Since());
            Vector3 target = TarakanObj.pos;
            Play("wait 8");
            // After 8 seconds the cockroach has picked a different target.
            Assert.NotEqual(target, TarakanObj.pos);
            Play("tap таракан");
            // A tap on таракан hides the bug.
            Assert.False(bug.activeSelf);
        }

        [Fact]
        public void StoveWashesBoilsAndStirsTheFruitIntoJam()
        {
            SortIntoTheJar();
            // Tapping Bank after the jar is full moves the fruit to the stove, which waits for the
            // valve.
            Play("wait 3", "tap Bank", "wait 6");
            Assert.Equal(global::JamStove.Actions.Valve, global::JamStove.Action);
            Assert.True(GameObject.FindGameObjectsWithTag("fruitDurshlag").Length >= 25);
            // Valve and дуршлаг1 taps with their waits replay the washing in the order the scene
            // accepts; the final move takes the fruit tagged fruitDurshlag to (-2.8, -0.5).
            Play("tap Valve", "wait 2", "tap дуршлаг1", "wait 0.5", "tap дуршлаг1", "wait 11", "tap Valve", "wait 2", "tap дуршлаг1", "wait 4",
                "move #fruitDurshlag -2.8 -0.5", "wait 4");
            Assert.Equal(global::JamStove.Actions.Sugar, global::JamStove.Action);
            // Each event step raises the named animation event on the named object; quotes keep a
            // name with a space as one argument. WaterBowlSize is raised in the first water round
            // only.
            Play("tap Sugar", "event \"ложка сахара\" SugarInBowl", "event \"ложка сахара\" SugarInBowl",
                "tap Jug", "event Jug WaterInJag", "tap Glass", "event Glass WaterBowlSize", "event Glass WaterInBowl",
                "tap Jug", "event Jug WaterInJag", "tap Glass", "event Glass WaterInBowl");
            Assert.Equal(global::JamStove.Actions.Fire, global::JamStove.Action);
            // Once all the sugar and water are in, the stove asks for fire and shows the Fire
            // object.
            Assert.True(Host.Find("Fire").activeSelf);
            // Dragging the bowl onto Spoon starts the stirring animation dragspoon.
            Play("tap bowl", "wait 2.5", "drag bowl Spoon 1");
            Assert.Contains("[anim] Spoon dragspoon", Since());
            // After 25 seconds of stirring the game has moved on to the jar-filling scene and
            // played Clock and hp-155.
            Play("wait 25");
            Assert.Equal("JamInBank", Scene);
            List<string> lines = Since();
            Assert.Contains("[sound] Clock", lines);
            Assert.Contains("[sound] hp-155", lines);
            Assert.DoesNotContain(lines, l => l.StartsWith("[exception]"));
        }

        [Fact]
        public void JarsAreFilledAndClosedThenTheJamIsEaten()
        {
            Open("JamInBank");
            Play("tap крышка");
            // The first lid tap leaves countUpBank at 0.
            Assert.Equal(0, global::JamInBank.Instance.countUpBank);
            // Jar names with spaces and brackets are quoted. Each jar is tapped twice, and then
            // the two spoon events fill it.
            foreach (string jar in new[] { "банка", "\"банка (1)\"", "\"банка (2)\"", "\"банка (3)\"" })
                Play("tap " + jar, "tap " + jar, "event ложка JamInBankSize", "event ложка JamInBankSizeEnd");
            // All four filled jars count as closed.
            Assert.Equal(4, global::JamInBank.Instance.countClosedBank);
            // Four lid taps and a 3-second wait lead to the Eating scene with the jam flag set.
            Play("tap крышка", "tap крышка", "tap крышка", "tap крышка", "wait 3");
            Assert.Equal("Eating", Scene);
            Assert.True(EatingController.jam);
            // The two peppa events run the eating animation to its end, after which the game
            // returns to main and the jam flag is cleared.
            Play("wait 3", "event peppa EatJam", "event peppa EndEat", "wait 3");
            Assert.Equal("main", Scene);
            Assert.False(EatingController.jam);
            List<string> lines = Since();
            Assert.Contains("[anim] peppa eatingJam", lines);
            Assert.Contains("[sound] eat_03", lines);
            // hp-163 has to be logged before the switch to main.
            Assert.True(lines.IndexOf("[sound] hp-163") < lines.IndexOf("[scene] main"));
        }
    }
}
