using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays the sound effects: one-shots on free AudioSources of this object, and loops that stay on
/// their own source while their owner keeps asking for them.
/// </summary>
public class SoriJojulja : Singleton<SoriJojulja>
{
    readonly List<AudioSource> effectSources = new List<AudioSource>();
    readonly List<AudioSource> loopSources = new List<AudioSource>();
    readonly HashSet<AudioSource> askedLoops = new HashSet<AudioSource>();

    /// <summary>
    /// A pitch of 0 or less keeps the normal pitch.
    /// </summary>
    public void PlayEffect(SoriHyogwa effect, float volume, float pitch = -1)
    {
        if (effect == null || effect.clip == null)
            return;
        AudioSource source = null;
        foreach (AudioSource s in effectSources)
        {
            if (!s.isPlaying)
            {
                source = s;
                break;
            }
        }
        if (source == null)
        {
            source = gameObject.AddComponent<AudioSource>();
            effectSources.Add(source);
        }
        source.clip = effect.clip;
        source.loop = false;
        source.volume = volume;
        source.pitch = pitch > 0 ? pitch : 1f;
        source.Play();
    }

    /// <summary>
    /// Keeps the loop of the handle playing at this volume and pitch, starting it on a new source
    /// when the handle has none or another clip, and again after StopAllEffects.
    /// </summary>
    public SoriJeryo PlayLoop(SoriHyogwa effect, SoriJeryo handle, float volume, float pitch)
    {
        AudioClip clip = effect != null ? effect.clip : null;
        if (handle == null || handle.Source == null || handle.Source.clip != clip)
        {
            handle = new SoriJeryo();
            handle.Source = gameObject.AddComponent<AudioSource>();
            handle.Source.clip = clip;
            handle.Source.loop = true;
            loopSources.Add(handle.Source);
        }
        askedLoops.Add(handle.Source);
        handle.Source.volume = volume;
        handle.Source.pitch = pitch;
        if (!handle.Source.isPlaying)
            handle.Source.Play();
        return handle;
    }

    /// <summary>
    /// A loop that its owner did not ask for this frame stops.
    /// </summary>
    void LateUpdate()
    {
        foreach (AudioSource s in loopSources)
            if (!askedLoops.Contains(s))
                s.Stop();
        askedLoops.Clear();
    }

    public void StopAllEffects()
    {
        foreach (AudioSource s in effectSources)
            s.Stop();
        foreach (AudioSource s in loopSources)
            s.Stop();
    }
}
