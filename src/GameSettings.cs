/*
 * Keeps three on/off switches in PlayerPrefs, each under its own key. The getters read their key
 * with a default of 1, so a switch that was never set reads as on.
 */
using UnityEngine;

/// <summary> The player's switches for sounds, music and vibration, kept on the device. All start on. </summary>
public static class GameSettings
{
    private const string MusicKey = "music_enabled";
    private const string SoundsKey = "sounds_enabled";
    private const string VibroKey = "vibro_enabled";

    public static bool IsMusicEnabled()
    {
        return PlayerPrefs.GetInt(MusicKey, 1) == 1;
    }

    public static bool IsSoundsEnabled()
    {
        return PlayerPrefs.GetInt(SoundsKey, 1) == 1;
    }

    public static bool IsVibroEnabled()
    {
        return PlayerPrefs.GetInt(VibroKey, 1) == 1;
    }

    public static void EnableMusic(bool enable)
    {
        Set(MusicKey, enable);
    }

    public static void EnableSounds(bool enable)
    {
        Set(SoundsKey, enable);
    }

    public static void EnableVibro(bool enable)
    {
        Set(VibroKey, enable);
    }

    private static void Set(string key, bool enable)
    {
        PlayerPrefs.SetInt(key, enable ? 1 : 0);
        // Saving at once writes the switch to disk straight away. The getters test for exactly 1,
        // so any other stored value reads as off.
        PlayerPrefs.Save();
    }
}
