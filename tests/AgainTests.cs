/*
 * Runs the biscuit and jam flows twice in a row on the shared game, so any static state left by
 * the first pass must not break the second.
 */
using Xunit;

namespace Tests
{
    [Collection("game")]
    public class AgainTests : GameTest
    {
        [Fact]
        public void BiscuitAndJamCanBeMadeTwiceInOneRun()
        {
            for (int round = 0; round < 2; round++)
            {
                new BiscuitTests().BowlTakesEachIngredientInTurnThenGoesToTheOven();
                new JamTests().StoveWashesBoilsAndStirsTheFruitIntoJam();
            }
        }
    }
}
