/*
 * Clicks each dish's page in the recipe book in main and checks which recipe scene is active after
 * two seconds; each InlineData pair maps a page name to its scene.
 */
using OBTAVEL;
using Play;
using Xunit;

namespace Tests
{
    [Collection("game")]
    public class BookTests : GameTest
    {
        [Theory]
        [InlineData("бисквит", "Biscuit")]
        [InlineData("варенье", "Jam")]
        [InlineData("еклеры", "Ekler")]
        [InlineData("блинчики", "level1")]
        [InlineData("кекс", "level2")]
        [InlineData("смузи", "IceCream")]
        [InlineData("торт", "level3")]
        [InlineData("яйцо", "level4")]
        public void EachDishPageOpensItsRecipe(string dish, string scene)
        {
            SwitchTo(Scenes.main);
            Host.Click("Page " + dish);
            Host.Wait(2);
            Assert.Equal(scene, Scene);
        }
    }
}
