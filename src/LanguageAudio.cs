using OBTAVEL;
using UnityEngine;

/// <summary> Finds a clip by name, ignoring case. </summary>
public static class LanguageAudio
{
    /// <summary>
    /// Looks in the current language's voice clips when multilanguage, else in the shared clips;
    /// a name missing there is looked up in both.
    /// </summary>
    public static AudioClip GetSoundByName(string name, bool multilanguage = true)
    {
        AudioClip clip;
        bool found = multilanguage ? LocalizationManager.TryGetSoundLang(name, out clip) : LocalizationManager.TryGetSoundNonLang(name, out clip);
        return found ? clip : LocalizationManager.GetSound(name);
    }
}
