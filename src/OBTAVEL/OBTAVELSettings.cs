using System;
using OBTAVEL.Localization;
using UnityEngine;

namespace OBTAVEL
{
    /// <summary>
    /// Project-wide settings, read once from Resources/OBTAVELSettings on first use, which may be
    /// before the first scene loads.
    /// </summary>
    [Serializable]
    public class OBTAVELSettings
    {
        public bool async_load;
        public Scenes[] splash_scenes;
        public Scenes first_scene;
        public Scenes push_scene;
        public float splash_duration;
        public float transition_duration;
        public SceneLoader.TransitionMethod transition_method;
        public bool analytics_manager_debug;
        public TextFormat locale_text_format;
        /// <summary> Resources path or "http" URL prefix; the language name is appended. </summary>
        public string locale_text_path;

        private static OBTAVELSettings loaded;

        public static OBTAVELSettings settings
        {
            get
            {
                if (loaded == null)
                    loaded = JsonUtility.FromJson<OBTAVELSettings>(Resources.Load<TextAsset>("OBTAVELSettings").text);
                return loaded;
            }
        }
    }
}
