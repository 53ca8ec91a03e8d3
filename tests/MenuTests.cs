using System.Collections.Generic;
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
            for (int i = 0; i < 5; i++)
            {
                Host.Click("LangButton");
                flags.Add(menu.languages.sprite.name);
            }
            Assert.Equal(new[] { "english", "portugal", "espan", "franse", "russian", "english" }, flags);

            Host.Click("SoundButton");
            Assert.Equal("nosound", menu.sounds.sprite.name);
            Host.Click("SoundButton");
            Assert.Equal("onsound", menu.sounds.sprite.name);

            Since();
            Host.Click("InfoButton");
            Host.Click("InfoButton");
            Host.Click("SiteButton");
            Host.Click("ExitButton");
            List<string> lines = Since().FindAll(l => !l.StartsWith("[sound]") && !l.StartsWith("[device]"));
            Assert.Equal(new[] { "[anim] infomenu infomenu", "[anim] infomenu infonazad", "[app] OpenURL http://www.developer-site.example/", "[app] Quit",
                "[analytics] GA event CloseApplication / CloseApplication /  / 0", "[analytics] Unity CloseApplication {}" }, lines);

            Host.Click("PlayButton");
            Assert.Contains("[anim] play play", Since());
            Host.Wait(0.4f);
            Assert.False(SceneLoader.IsLoadingLevel());
            Host.Wait(2);
            Assert.Equal("main", Scene);
        }
    }
}
