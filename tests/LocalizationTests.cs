/*
 * Checks how the game picks its language and how LocalizationManager, Languages and LanguageAudio
 * look up text and clips in the host's resources. Several tests change process-wide state: the
 * device language, OBTAVELSettings.settings, and the manager's loaded text and language. Each puts
 * that state back in a finally block, so the next test in the shared collection again sees English
 * text read as JSON. Unknown keys read as "####", and a language whose text file can't be found
 * keeps the text that is already loaded.
 */
using OBTAVEL;
using OBTAVEL.Localization;
using Play;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    [Collection("game")]
    public class LocalizationTests : GameTest
    {
        [Fact]
        public void LanguageFollowsTheDeviceWithEnglishForTheRest()
        {
            try
            {
                Application.systemLanguage = SystemLanguage.Russian;
                // Russian has its own entry.
                Assert.Equal(Languages.Language.Russian, Languages.GetLanguage());
                Application.systemLanguage = SystemLanguage.German;
                // German has no entry of its own and falls back to English.
                Assert.Equal(Languages.Language.English, Languages.GetLanguage());
            }
            finally
            {
                // Restored to English, which the other tests expect.
                Application.systemLanguage = SystemLanguage.English;
            }
            // Obsolete is a member of the enum, but it is not offered as a language.
            Assert.False(Languages.IsAvailable(Languages.Language.Obsolete));
        }

        [Fact]
        public void TextReadAtStartIsShownByKey()
        {
            // English text was loaded at start.
            Assert.Equal(Languages.Language.English, LocalizationManager.loaded_text_lang);
            SwitchTo(Scenes.MainMenu);
            // The menu label reads its text by key from the loaded English file.
            Assert.Equal("Play", Host.Find("PlayLabel").GetComponent<Text>().text);
            Assert.Equal("####", LocalizationManager.GetString("no_such_key"));

            // A language without its own text keeps the text already loaded.
            LocalizationManager.InitLanguageText(Languages.Language.Russian);
            Assert.Equal(Languages.Language.English, LocalizationManager.loaded_text_lang);
            // The missing file is only logged; nothing is thrown.
            Assert.Contains("[log] LocalizationManager: Text file for Russian not found !", Since());

            // With the loaded language set to Obsolete, even an existing key reads as "####", so a
            // lookup depends on the language tag as well as on the loaded text.
            LocalizationManager.loaded_text_lang = Languages.Language.Obsolete;
            try { Assert.Equal("####", LocalizationManager.GetString("play_btn")); }
            finally { LocalizationManager.loaded_text_lang = Languages.Language.English; }
        }

        [Fact]
        public void XmlTextIsReadToo()
        {
            // Kept so the English text can be put back afterwards.
            LocalizationText english = LocalizationManager.localization_text;
            OBTAVELSettings.settings.locale_text_format = TextFormat.xml;
            try
            {
                // This overload takes the text itself rather than a file, and it is parsed by
                // locale_text_format, here xml.
                LocalizationManager.InitLanguageText("<LocalizationText><data><LocalTextData><key>play_btn</key><text>Играть</text></LocalTextData></data></LocalizationText>",
                    Languages.Language.Russian);
                // Loading the text also sets the loaded language.
                Assert.Equal(Languages.Language.Russian, LocalizationManager.loaded_text_lang);
                Assert.Equal("Играть", LocalizationManager.GetString("play_btn"));
            }
            finally
            {
                OBTAVELSettings.settings.locale_text_format = TextFormat.json;
                LocalizationManager.localization_text = english;
                LocalizationManager.loaded_text_lang = Languages.Language.English;
            }
        }

        [Fact]
        public void TableTextIsOneFileWithAColumnPerLanguage()
        {
            LocalizationText english = LocalizationManager.localization_text;
            string path = OBTAVELSettings.settings.locale_text_path;
            // The table is written under Resources so that the extension-free path
            // "Localization/table" finds it.
            string file = System.IO.Path.Combine(System.AppContext.BaseDirectory, "Resources", "Localization", "table.csv");
            // The header row names one column per language, and the Russian column supplies the
            // value for play_btn.
            System.IO.File.WriteAllText(file, "Keys,English,Russian\nplay_btn,Play,Играть\n");
            // With the format set to Obsolete, the manager reads locale_text_path as this CSV
            // table.
            OBTAVELSettings.settings.locale_text_format = TextFormat.Obsolete;
            OBTAVELSettings.settings.locale_text_path = "Localization/table";
            try
            {
                LocalizationManager.InitLanguageText(Languages.Language.Russian);
                Assert.Equal(Languages.Language.Russian, LocalizationManager.loaded_text_lang);
                Assert.Equal("Играть", LocalizationManager.GetString("play_btn"));
            }
            finally
            {
                // The file is deleted so it does not remain in Resources for later runs.
                System.IO.File.Delete(file);
                OBTAVELSettings.settings.locale_text_format = TextFormat.json;
                OBTAVELSettings.settings.locale_text_path = path;
                LocalizationManager.localization_text = english;
                LocalizationManager.loaded_text_lang = Languages.Language.English;
            }
        }

        [Fact]
        public void ClipsAreFoundIgnoringCaseInTheLanguageThenInTheSharedSet()
        {
            // Matching ignores case, and the clip keeps its lower-case name.
            Assert.Equal("hp-4", LanguageAudio.GetSoundByName("HP-4", true).name);
            Assert.Equal("tap", LanguageAudio.GetSoundByName("TAP", false).name);
            Assert.Equal("stove", LanguageAudio.GetSoundByName("stove").name);
            // hp-5 is 0.25 seconds long, compared to three decimal places.
            Assert.Equal(0.25f, LanguageAudio.GetSoundByName("hp-5").length, 3);
            Assert.Null(LocalizationManager.GetSound("no-such-clip"));
            // A missing clip returns null and logs an error.
            Assert.Contains("[error] LocalizationManager: Sound [no-such-clip] not found!", Since());

            LocalizationManager.InitLanguage(Languages.Language.Russian);
            // Loading Russian logs a "Loading MultiLanguage" line whose path contains /Russian/,
            // and English is loaded back whatever the outcome.
            try { Assert.Contains("/Russian/", Since().Find(l => l.Contains("Loading MultiLanguage"))); }
            finally { LocalizationManager.InitLanguage(Languages.Language.English); }
            Assert.True(LocalizationManager.TryGetSoundLang("hp-163", out AudioClip clip) && clip.name == "hp-163");
        }
    }
}
