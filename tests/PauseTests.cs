/*
 * Checks the pause panel: it stops game time and audio, reports the canvas lock through
 * CanvasBlocker, and the blocker undoes all of that. Leaving a paused scene with the back key must
 * not carry the pause into the next recipe. The Pause object persists across scene switches, and
 * its MainPause button is shown only in recipe scenes. Global changes made here, such as the lock
 * listener and the DOTween default, are undone in finally blocks.
 */
using System.Collections.Generic;
using OBTAVEL;
using Play;
using UnityEngine;
using Xunit;

namespace Tests
{
    [Collection("game")]
    public class PauseTests : GameTest
    {
        [Fact]
        public void PausePanelStopsTimeAndSoundUntilTheBlockerIsClicked()
        {
            Open("Biscuit");
            List<bool> locks = new List<bool>();
            // Records each lock state in the order CanvasBlocker reports it.
            CanvasBlocker.Callback locked = l => locks.Add(l);
            CanvasBlocker.OnCanvasLocked += locked;
            // The panel's own tween runs while time is stopped, whatever the tweens' default.
            DG.Tweening.DOTween.defaultTimeScaleIndependent = false;
            try
            {
                Host.Click("PauseButton");
                Host.Wait(0.5f);
                // After 0.5 seconds time is stopped, audio is paused, and the panel has reached
                // scale 2.
                Assert.Equal(0, Time.timeScale);
                Assert.True(AudioListener.pause);
                Assert.Equal(2, Host.Find("pannel").transform.localScale.x, 3);
                Host.Click("blocker");
                Host.Wait(0.5f);
            }
            finally
            {
                CanvasBlocker.OnCanvasLocked -= locked;
                DG.Tweening.DOTween.defaultTimeScaleIndependent = true;
            }
            Assert.Equal(1, Time.timeScale);
            Assert.False(AudioListener.pause);
            Assert.False(Host.Find("pannel").activeSelf);
            // Exactly one lock followed by one unlock.
            Assert.Equal(new[] { true, false }, locks);
        }

        [Fact]
        public void BackKeyWhilePausedLeavesTheNextRecipeRunning()
        {
            SwitchTo(Scenes.Jam);
            Host.Click("PauseButton");
            Host.Wait(0.5f);
            // The back key while paused returns the game to main.
            Host.Key(KeyCode.Escape);
            Host.Wait(2);
            Assert.Equal("main", Scene);
            SwitchTo(Scenes.level4);
            // The next recipe runs at normal speed with audio, so the pause was undone on the way
            // out.
            Assert.Equal(1, Time.timeScale);
            Assert.False(AudioListener.pause);
        }

        [Fact]
        public void PauseButtonStaysAcrossScenesAndShowsOnlyInRecipes()
        {
            GameObject pause = Host.Find("Pause");
            SwitchTo(Scenes.main);
            // The in-scene pause button is hidden in main.
            Assert.False(Host.Find("MainPause").activeSelf);
            SwitchTo(Scenes.Jam);
            Assert.True(Host.Find("MainPause").activeSelf);
            // The Pause object found before the switches is the same instance afterwards.
            Assert.Same(pause, Host.Find("Pause"));
        }
    }
}
