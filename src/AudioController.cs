using System.Collections.Generic;
using OBTAVEL;
using UnityEngine;

/// <summary>
/// Plays the game's sounds by name when sounds are on. Voice lines (the current language's clips) play
/// as streams that may overlap and that ReleaseStreams stops, while the character talks; every other
/// clip is a one-shot effect.
/// </summary>
public static class AudioController
{
    private static List<AudioSource> streams = new List<AudioSource>();
    private static AudioSource effects;

    public static void PlaySound(string name)
    {
        if (!GameSettings.IsSoundsEnabled())
            return;

        AudioClip clip;
        if (LocalizationManager.TryGetSoundLang(name, out clip))
        {
            AudioSource stream = FreeStream();
            stream.clip = clip;
            stream.Play();
            // The character talks for as long as the voice line lasts.
            if (PepaAnimatorController.Instance)
                PepaAnimatorController.Instance.AnimatorPeppa(clip.length);
            return;
        }

        clip = LocalizationManager.GetSound(name);
        if (clip == null)
            return;
        if (!effects)
            effects = ServiceContainer.gameObject.AddComponent<AudioSource>();
        effects.PlayOneShot(clip);
    }

    public static void ReleaseStreams()
    {
        foreach (AudioSource stream in streams)
        {
            if (stream)
                stream.Stop();
        }
    }

    private static AudioSource FreeStream()
    {
        streams.RemoveAll(stream => !stream);
        foreach (AudioSource stream in streams)
        {
            if (!stream.isPlaying)
                return stream;
        }
        AudioSource added = ServiceContainer.gameObject.AddComponent<AudioSource>();
        streams.Add(added);
        return added;
    }
}
