/*
 * Checks two animated characters: Peppa talks only while a voice plays and sounds are on, and the
 * main menu's Target moves 12 units along z and back.
 */
using OBTAVEL;
using Play;
using UnityEngine;
using Xunit;

namespace Tests
{
    [Collection("game")]
    public class CharacterTests : GameTest
    {
        [Fact]
        public void PeppaTalksWhileAVoicePlaysWhenSoundsAreOn()
        {
            Open("Jam");
            Play("wait 8");
            Since();
            AudioController.PlaySound("hp-4");
            Play("wait 0.5");
            // Trigger lines are filtered out so that only state changes count: idle_talk while
            // hp-4 plays, then idle.
            Assert.Equal(new[] { "[anim] peppa idle_talk", "[anim] peppa idle" }, Since().FindAll(l => l.StartsWith("[anim] peppa") && !l.Contains("trigger")));
            // The sound setting carries into later tests, so the finally turns it back on.
            GameSettings.EnableSounds(false);
            try
            {
                PepaAnimatorController.Instance.AnimatorPeppa(1);
                Play("wait 0.5");
                Assert.DoesNotContain("[anim] peppa idle_talk", Since());
            }
            finally
            {
                GameSettings.EnableSounds(true);
            }
        }

        [Fact]
        public void DemoTargetShuttlesBackAndForth()
        {
            SwitchTo(Scenes.MainMenu);
            Transform target = Host.Find("Target").transform;
            float start = target.position.z;
            Play("wait 4");
            // Precision 0 rounds to whole units: the target is +12 along z after 4 s and back at
            // the start 3.6 s later.
            Assert.Equal(start + 12, target.position.z, 0);
            Play("wait 3.6");
            Assert.Equal(start, target.position.z, 0);
        }
    }
}
