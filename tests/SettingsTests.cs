/*
 * Checks the sound and vibration settings as the pause panel shows them. Each toggle shows the
 * opposite of its setting, the setting is saved to the PlayerPrefs file, and turning it off
 * silences both sounds and button feedback. A finally block turns both settings back on for the
 * other tests. The audio test shows how many clips play at once and that ReleaseStreams stops them
 * all.
 */
using System.Collections.Generic;
using System.IO;
using OBTAVEL;
using Play;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    [Collection("game")]
    public class SettingsTests : GameTest
    {
        [Fact]
        public void TogglesKeepTheInverseOfTheSettingWhichSurvivesARestart()
        {
            Open("Jam");
            Host.Click("PauseButton");
            // The music toggle is not shown in this panel.
            Assert.False(Host.Find("Music").activeSelf);
            // Sounds are on, so the toggle shows off.
            Assert.False(Host.Find("Sounds").GetComponent<Toggle>().isOn);
            try
            {
                Host.Click("Sounds");
                Host.Click("Vibro");
                Host.Click("blocker");
                Host.Wait(0.5f);
                Assert.False(GameSettings.IsSoundsEnabled());
                Assert.False(GameSettings.IsVibroEnabled());
                // The setting is written to the PlayerPrefs file as sounds_enabled 0.
                Assert.Contains("\"sounds_enabled\":0", File.ReadAllText(PlayerPrefs.path));
                Since();
                AudioController.PlaySound("hp-4");
                Host.Click("PauseButton");
                // With sounds and vibration off, neither a direct PlaySound nor the button click
                // logs anything.
                Assert.Empty(Since());
                Assert.True(Host.Find("Sounds").GetComponent<Toggle>().isOn);
            }
            finally
            {
                // Turns both settings back on and closes the panel, whether or not the checks
                // passed.
                GameSettings.EnableSounds(true);
                GameSettings.EnableVibro(true);
                Host.Click("blocker");
                Host.Wait(0.5f);
            }
            Since();
            Host.Click("PauseButton");
            List<string> clicked = Since();
            Assert.Contains("[sound] Button - Click", clicked);
            // With the settings back on, the button click logs its sound and a vibration again.
            Assert.Contains("[device] Vibrate", clicked);
            Host.Click("blocker");
            Host.Wait(0.5f);
            Assert.Equal(1, Time.timeScale);
        }

        [Fact]
        public void VoicesOverlapAndReleaseStreamsStopsThem()
        {
            AudioController.PlaySound("hp-4");
            AudioController.PlaySound("hp-5");
            AudioController.PlaySound("tap");
            AudioSource[] sources = ServiceContainer.gameObject.GetComponents<AudioSource>();
            // Three clips are started, and two sources on the container are playing.
            Assert.Equal(2, System.Array.FindAll(sources, s => s.isPlaying).Length);
            AudioController.ReleaseStreams();
            // ReleaseStreams stops every one of those sources.
            Assert.DoesNotContain(sources, s => s.isPlaying);
        }
    }
}
