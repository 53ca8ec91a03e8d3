/*
 * Clicks through the main menu and checks each button by its sprite name, the animations and app
 * calls it logs, and the scene it leads to. The language button steps through a fixed ring of
 * languages and loads each language's voices. The sound button's setting carries into the recipe
 * scenes and their pause panel, and a finally block switches it back on.
 */
using System.Collections.Generic;
using System.Linq;
using OBTAVEL;
using Play;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    [Collection("game")]
    public class MenuTests : GameTest
    {
        [Fact]
        public void MenuButtonsDoWhatTheyShow()
        {
            SwitchTo(Scenes.MainMenu);
            gui menu = Host.Find("gui").GetComponent<gui>();
            List<string> flags = new List<string> { menu.languages.sprite.name };
            // Five clicks go round the five flags and back to English.
            for (int i = 0; i < 5; i++)
            {
                Host.Click("LangButton");
                flags.Add(menu.languages.sprite.name);
            }
            Assert.Equal(new[] { "english", "portugal", "espan", "franse", "russian", "english" }, flags);
            // The language is the third '/'-separated part of each "Loading MultiLanguage" line,
            // and the voices load in the same order as the flags.
            string[] voices = Since().Where(l => l.Contains("Loading MultiLanguage")).Select(l => l.Split('/')[2]).ToArray();
            Assert.Equal(new[] { "Portuguese", "Spanish", "French", "Russian", "English" }, voices);

            Host.Click("InfoButton");
            Host.Click("InfoButton");
            Host.Click("SiteButton");
            Host.Click("ExitButton");
            // Sound and vibration lines from the button presses are dropped, leaving only what
            // each button did.
            List<string> lines = Since().FindAll(l => !l.StartsWith("[sound]") && !l.StartsWith("[device]"));
            // Two info clicks open the panel and close it again. Site opens a page, and Exit quits
            // and sends the close event to both analytics services.
            Assert.Equal(new[] { "[anim] infomenu infomenu", "[anim] infomenu infonazad", "[app] OpenURL http://www.developer-site.example/", "[app] Quit",
                "[analytics] GA event CloseApplication / CloseApplication /  / 0", "[analytics] Unity CloseApplication {}" }, lines);

            Host.Click("PlayButton");
            Assert.Contains("[anim] play play", Since());
            Host.Wait(0.4f);
            // At 0.4 seconds the play animation is still running and no scene load has started.
            Assert.False(SceneLoader.IsLoadingLevel());
            Host.Wait(2);
            // By 2.4 seconds the game is in main.
            Assert.Equal("main", Scene);
        }

        [Fact]
        public void SoundButtonSwitchesTheGameSoundsAsThePausePanelShows()
        {
            SwitchTo(Scenes.MainMenu);
            Host.Click("SoundButton");
            try
            {
                Assert.Equal("nosound", Host.Find("gui").GetComponent<gui>().sounds.sprite.name);
                Since();
                // With sounds off, switching to a recipe scene logs no sound.
                Assert.DoesNotContain(SwitchTo(Scenes.level4), l => l.StartsWith("[sound]"));
                Host.Click("PauseButton");
                // The toggle shows the opposite of the setting, so it is on while sounds are off.
                Assert.True(Host.Find("Sounds").GetComponent<Toggle>().isOn);
                Host.Click("blocker");
                // The wait lets the panel finish closing before the switch.
                Host.Wait(0.5f);
                SwitchTo(Scenes.MainMenu);
                Assert.Equal("nosound", Host.Find("gui").GetComponent<gui>().sounds.sprite.name);
            }
            finally
            {
                // A second click turns sounds back on for the other tests.
                Host.Click("SoundButton");
            }
            Assert.True(GameSettings.IsSoundsEnabled());
            Assert.Equal("onsound", Host.Find("gui").GetComponent<gui>().sounds.sprite.name);
        }
    }
}
