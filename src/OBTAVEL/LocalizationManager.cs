/*
 * Holds the active localized text and two sound tables loaded from Unity Resources. The static
 * constructor fills the table of sounds that do not depend on language. Before the first scene
 * loads, InitLanguage reads the current language, loads its text and then loads that language's
 * sound folder. Text comes from a Resources TextAsset or, when the configured path starts with
 * "http", from a download queued through DownloadTextFile. Both routes end in
 * InitLanguageText(string, lang), which parses the text in the configured format and records
 * loaded_text_lang. If no text was loaded for a language other than English, both routes retry
 * with English.
 */
using System.Collections.Generic;
using UnityEngine;
using OBTAVEL.Localization;
using OBTAVEL.Scene;
using System.Collections;
using System.Xml.Serialization;
using System.IO;

namespace OBTAVEL
{
    public static class LocalizationManager
    {
        #region PATHS
        /// <summary>
        /// These are Resources prefixes. The language name and a slash are appended to the first
        /// one, for example "Sounds/MultiLanguage/English/".
        /// </summary>
        const string multilanguage_path = "Sounds/MultiLanguage/"; // useful path
        const string nonlanguage_path = "Sounds/NonLanguage/"; // useful path
        #endregion
        #region FIELDS
        /// <summary>
        /// Keys are clip names lowercased when loaded, and every lookup lowercases its name, so
        /// matching ignores case.
        /// </summary>
        static Dictionary<string, AudioClip> nonlanguage_sounds = new Dictionary<string, AudioClip>();

        /// <summary>
        /// Will be only one group of sounds simmulteneously. The group is chosen
        /// by settings or on awake if nothing is chopen in settings
        /// </summary>
        static Dictionary<string, AudioClip> language_sounds = new Dictionary<string, AudioClip>();

        /// <summary>
        /// What language is using right now
        /// </summary>
        public static Languages.Language loaded_text_lang;

        /// <summary>
        /// Only one localization text is using simmulteneously
        /// </summary>
        public static LocalizationText localization_text;
        #endregion

        #region INITIALIZERS
        /// <summary>
        /// Class constructor
        /// </summary>
        static LocalizationManager()
        {
            // The static constructor runs before any other static member is used, so this table is
            // filled before StaticAwake loads the language sounds.
            InitNonLanguage();
        }

        /// <summary>
        /// Using before first JS Awake init
        /// </summary>
        [RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.BeforeSceneLoad)]
        private static void StaticAwake()
        {
            InitLanguage();
        }

        public static void InitLanguage()
        {
            // Text and sounds are loaded for the same language. If InitLanguageText returns early
            // because the language is unavailable, the sounds are still loaded for that language.
            Languages.Language currentLanguage = Languages.GetLanguage();
            InitLanguageText(currentLanguage);
            InitLanguage(currentLanguage);
        }


        /// <summary>
        /// Loading multilanguaging sounds from a folder by a group name.
        /// </summary>
        /// <param name="required_lang">Languages.Language</param>
        public static void InitLanguage(Languages.Language required_lang)
        {
            // Clearing first drops the previous language's clips. A missing folder leaves the
            // table empty.
            language_sounds.Clear();

            string path = multilanguage_path + required_lang.ToString() + "/";
            Object[] audioClips = Resources.LoadAll(path);
            Log("Loading MultiLanguage from " + path);
            for (int i = 0; i < audioClips.Length; i++)
            {
                AudioClip audio_clip = audioClips[i] as AudioClip;
                // Assets that are not AudioClips are stored as null values. Two assets whose names
                // match after lowercasing, such as "Hit" and "hit", make Add throw
                // ArgumentException, and the loop stops partway.
                language_sounds.Add(audioClips[i].name.ToLower(), audio_clip);
            }
        }

        public static void InitNonLanguage()
        {
            nonlanguage_sounds.Clear();
            Object[] audioClips = Resources.LoadAll(nonlanguage_path);
            for (int i = 0; i < audioClips.Length; i++)
            {
                AudioClip audio_clip = audioClips[i] as AudioClip;
                nonlanguage_sounds.Add(audioClips[i].name.ToLower(), audio_clip);
            }
        }

        public static void InitLanguageText(Languages.Language lang)
        {
            // Asking again for the language already loaded does nothing, so no reload or download
            // is repeated.
            if (loaded_text_lang == lang)
            {
                return;
            }

            // An unavailable language leaves the current text and loaded_text_lang unchanged.
            if (Languages.IsAvailable(lang) == false)
            {
                return;
            }

            string path = OBTAVELSettings.settings.locale_text_path;
            // For JSON and XML the path names one file per language, for example the base path
            // plus "French". For the Obsolete (CSV) format the path names a single file whose
            // columns hold every language.
            if (OBTAVELSettings.settings.locale_text_format != TextFormat.Obsolete) path += lang.ToString();

            // A URL path is downloaded. The extension is appended only for JSON and XML, so a CSV
            // URL is used exactly as configured.
            if (path.StartsWith("http"))
            {
                switch (OBTAVELSettings.settings.locale_text_format)
                {
                    case TextFormat.json:
                        path += ".json";
                        break;
                    case TextFormat.xml:
                        path += ".xml";
                        break;
                }
                // The download runs asynchronously, so the text is not loaded yet when this method
                // returns.
                new DownloadTextFile(path, lang).PreloadOnScene(Scenes.None);
            }
            else
            {

                // Resources paths carry no file extension, so none is appended on this route.
                var asset = Resources.Load<TextAsset>(path);
                if (asset)
                {
                    InitLanguageText(asset.text, lang);
                }
                // This runs when nothing has been loaded yet, meaning the asset was missing or the
                // CSV had no column for the language. The lang check stops the English retry from
                // calling itself again.
                if (loaded_text_lang == Languages.Language.Obsolete && lang != Languages.Language.English)
                {
                    InitLanguageText(Languages.Language.English);
                }
                else if (!asset)
                {
                    // The "not found" message is logged only when no English retry took place.
                    Log("Text file for " + lang.ToString() + " not found !");
                }
            }
        }

        public static void InitLanguageText(string localeAsset, Languages.Language lang)
        {
            // The parser is chosen by the format in the settings, not by the content of the
            // string.
            switch (OBTAVELSettings.settings.locale_text_format)
            {
                case TextFormat.json:
                    localization_text = JsonUtility.FromJson<LocalizationText>(localeAsset);
                    loaded_text_lang = lang;
                    break;

                case TextFormat.xml:
                    XmlSerializer serializer = new XmlSerializer(typeof(LocalizationText));
                    using (StringReader reader = new StringReader(localeAsset))
                    {
                        localization_text = serializer.Deserialize(reader) as LocalizationText;
                        loaded_text_lang = lang;
                    }
                    break;

                case TextFormat.Obsolete:
                    // Each CSV row becomes a dictionary keyed by its header. The "Keys" column
                    // holds the lookup key and the column named after the language holds the text.
                    List<Dictionary<string, object>> data = CSVReader.Read(localeAsset);
                    string lang_string = lang.ToString();
                    LocalTextData[] textDatas = new LocalTextData[data.Count];
                    // Only the first row is checked for the language column, so an empty row list
                    // throws here. When the column is missing, the text and loaded_text_lang stay
                    // as they were.
                    if (data[0].ContainsKey(lang_string))
                    {
                        for (int i = 0; i < data.Count; i++)
                        {
                            textDatas[i] = new LocalTextData
                            {
                                key = data[i]["Keys"].ToString().Trim(),
                                text = data[i][lang_string].ToString().Trim()
                            };
                        }
                        loaded_text_lang = lang;
                        localization_text = new LocalizationText { data = textDatas };
                    }
                    break;
            }
        }
        #endregion
        public static string GetString(string key)
        {
            // Obsolete marks that no text is loaded yet. In that case an error is logged and
            // "####" is returned instead of reading localization_text.
            if (loaded_text_lang == Languages.Language.Obsolete)
            {
                LogError("Impossible to get a string [" + key + "]. LocalizationText is empty now!");
                return "####";
            }

            return localization_text[key];
        }

        /// <summary>
        /// Getting a sound from our sound group or a global sound
        /// </summary>
        public static AudioClip GetSound(string name)
        {
            name = name.ToLower();
            AudioClip result;

            // A language-specific clip takes priority over a non-language clip with the same name.
            if (language_sounds.TryGetValue(name, out result))
            {
                return result;
            }
            if (nonlanguage_sounds.TryGetValue(name, out result))
            {
                return result;
            }
            LogError("Sound [" + name + "] not found!");
            return null;
        }

        public static bool TryGetSoundLang(string name, out AudioClip result)
        {
            name = name.ToLower();
            return language_sounds.TryGetValue(name, out result);
        }

        public static bool TryGetSoundNonLang(string name, out AudioClip result)
        {
            name = name.ToLower();
            return nonlanguage_sounds.TryGetValue(name, out result);
        }

        /// <summary>
        /// Builds a Resources path from its parts. For example, name "click", multilanguage false
        /// and folder "UI" give "Sounds/NonLanguage/UI/click". The dictionary key is the name
        /// unchanged, so GetSound's lowercased lookup finds it only if the name is already
        /// lowercase.
        /// </summary>
        [System.Obsolete("Not recommended for use.")]
        public static void LoadSoundByName(string name, bool multilanguage, string folder, string path = "Sounds/")
        {
            if (multilanguage)
            {
                path += "MultiLanguage/" + Languages.GetLanguage().ToString() + "/";
                if (string.IsNullOrEmpty(folder) == false)
                {
                    path += folder + "/";
                }
                path += name;
                AudioClip audioClip = Resources.Load<AudioClip>(path);
                try
                {
                    // A clip that was not found is still added as null. A duplicate key is caught
                    // and logged, and the existing clip is kept.
                    language_sounds.Add(name, audioClip);
                }
                catch (System.ArgumentException e)
                {
                    LogError("Can't add sound [" + name + "]\n" + e);
                }
            }
            else
            {
                path += "NonLanguage/";
                if (string.IsNullOrEmpty(folder) == false)
                {
                    path += folder + "/";
                }
                path += name;
                AudioClip audioClip = Resources.Load<AudioClip>(path);
                try
                {
                    nonlanguage_sounds.Add(name, audioClip);
                }
                catch (System.ArgumentException e)
                {
                    LogError("Can't add sound [" + name + "]\n" + e);
                }
            }
        }

        /// <summary>
        /// Download .json/.xml files and set the language
        /// </summary>
        private class DownloadTextFile : LoadableObject
        {
            /// <summary>
            /// The text is installed for this language once the download completes.
            /// </summary>
            Languages.Language target_lang;

            /// <summary>
            /// The path becomes the base identifier, and GetInstruction downloads from it.
            /// </summary>
            public DownloadTextFile(string path, Languages.Language target_lang) : base(path)
            {
                this.target_lang = target_lang;
            }

            protected override IEnumerator GetInstruction()
            {
                using (WWW downloader = new WWW(identifier))
                {
                    // The coroutine is suspended until the request finishes.
                    yield return downloader;
                    // A download error or an empty body skips parsing, leaving loaded_text_lang
                    // unchanged for the fallback check below.
                    if (string.IsNullOrEmpty(downloader.error))
                    {
                        string content = downloader.text;
                        if (string.IsNullOrEmpty(content) == false)
                        {
                            LocalizationManager.InitLanguageText(content, target_lang);
                        }
                    }
                    
                    // This is the same English fallback as the local route. If the English
                    // download also fails, it is not retried.
                    if (loaded_text_lang == Languages.Language.Obsolete && target_lang != Languages.Language.English)
                    {
                        LocalizationManager.InitLanguageText(Languages.Language.English);
                    }
                }
            }

            public void PreloadOnScene(Scenes scene)
            {
                if (IsActiveScene(scene))
                {
                    SceneLoader.AddLoadable(this); // if loading scene now add JS to it's loading
                }
                else
                {
                    LoadAsync().SetNecessaryAll(); // set loading with necessary importance
                }
            }
        }

        #region DEBUG
        public static void Log(string message)
        {
            // The prefix marks every message from this class in the Unity console.
            Debug.Log("LocalizationManager: " + message);
        }

        public static void LogError(string message)
        {
            Debug.LogError("LocalizationManager: " + message);
        }
        #endregion
    }

}
