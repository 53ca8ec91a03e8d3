using System;
using UnityEngine;

namespace OBTAVEL.Localization
{
    public static class Languages
    {
        /// <summary>
        /// The names are the folders of the voice clips and the suffixes of the text files. Obsolete
        /// (the default) stands for "nothing loaded".
        /// </summary>
        public enum Language
        {
            Obsolete,
            English,
            Russian,
            Spanish,
            French,
            Portuguese
        }

        /// <summary> The device's language when the game ships it, else English. </summary>
        public static Language GetLanguage()
        {
            Language lang;
            if (Enum.TryParse(Application.systemLanguage.ToString(), out lang) && IsAvailable(lang))
                return lang;
            return Language.English;
        }

        public static bool IsAvailable(Language lang)
        {
            return lang != Language.Obsolete;
        }
    }
}
