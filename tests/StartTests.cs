/*
 * Checks the boot log kept by the shared GameFixture: the scene order at start, the start
 * analytics lines, the absence of errors, and tween setup logged before the first scene.
 */
using System.Linq;
using Xunit;

namespace Tests
{
    [Collection("game")]
    public class StartTests
    {
        readonly GameFixture game;
        public StartTests(GameFixture game) => this.game = game;

        [Fact]
        public void StartGoesThroughTheSplashToTheFirstScene()
        {
            string[] scenes = game.boot.Where(l => l.StartsWith("[scene] ")).ToArray();
            Assert.Equal(new[] { "[scene] InitScene", "[scene] OBTAVEL_Splash", "[scene] MainMenu" }, scenes);
            Assert.Contains("[analytics] GA event StartApplication / StartApplication /  / 0", game.boot);
            Assert.Contains("[analytics] Unity StartApplication {}", game.boot);
            Assert.DoesNotContain(game.boot, l => l.StartsWith("[exception]") || l.StartsWith("[error]"));
        }

        [Fact]
        public void DOTweenIsSetUpBeforeTheFirstScene()
        {
            int init = game.boot.IndexOf("[tween] DOTween initialized, safe mode True, log Verbose, time scale independent True");
            // IndexOf gives -1 for an absent line, so the lower bound 0 also fails a missing init
            // line.
            Assert.InRange(init, 0, game.boot.IndexOf("[scene] InitScene"));
            // The capacity line must come immediately after the init line.
            Assert.Equal(init + 1, game.boot.IndexOf("[tween] capacity 200 tweeners, 10 sequences"));
        }
    }
}
