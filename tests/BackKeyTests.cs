/*
 * Checks that Escape walks back one level at a time, from Jam to main to MainMenu, while Space
 * leaves the scene alone; each step waits for the load.
 */
using OBTAVEL;
using Play;
using UnityEngine;
using Xunit;

namespace Tests
{
    [Collection("game")]
    public class BackKeyTests : GameTest
    {
        [Fact]
        public void BackKeyLeavesARecipeForTheBookAndTheBookForTheMenu()
        {
            SwitchTo(Scenes.Jam);
            Host.Key(KeyCode.Space);
            Host.Wait(1);
            Assert.Equal("Jam", Scene);
            Host.Key(KeyCode.Escape);
            Host.Wait(2);
            Assert.Equal("main", Scene);
            Host.Key(KeyCode.Escape);
            Host.Wait(2);
            Assert.Equal("MainMenu", Scene);
        }
    }
}
