/*
 * Static helpers that play clips on a given AudioSource, plus coroutines that ramp its volume by a
 * per-frame step scaled with Time.deltaTime, so each ramp takes about its fade time at any frame
 * rate.
 */
using System.Collections;
using UnityEngine;

/// <summary>
///     Handles audio transition and playback
/// </summary>
public static class SoundController
{
    public static void PlaySingle(AudioSource audioSource, AudioClip clip)
    {
        audioSource.clip = clip;
        audioSource.Play();
    }

    public static void RandomizeSfx(AudioSource audioSource, params AudioClip[] clips)
    {
        // The integer overload of Random.Range excludes the maximum, so any clip can be picked and
        // no index past the end.
        var randomIndex = Random.Range(0, clips.Length);

        audioSource.clip = clips[randomIndex];
        audioSource.Play();
    }

    public static IEnumerator FadeOut(AudioSource audioSource, float FadeTime)
    {
        var startVolume = audioSource.volume;

        while (audioSource.volume > 0)
        {
            // The step is startVolume/FadeTime per second, so 0.8 over 2 s drops 0.4 each second;
            // afterwards the source stops and gets its old volume back for the next play.
            audioSource.volume -= startVolume*Time.deltaTime/FadeTime;

            yield return null;
        }

        audioSource.Stop();
        audioSource.volume = startVolume;
    }

    public static IEnumerator FadeIn(AudioSource audioSource, float FadeTime)
    {
        var startVolume = 1.0f;
        
        audioSource.volume = 0;
        audioSource.Play();

        while (audioSource.volume < 1.0f)
        {
            audioSource.volume += startVolume*Time.deltaTime/FadeTime;
            
            yield return null;
        }
        audioSource.volume = 1.0f;
    }

    public static IEnumerator FadeOutVolume(AudioSource audioSource, float fadeTime, float endVolume)
    {
        var startVolume = audioSource.volume;

        while (audioSource.volume > endVolume)
        {
            audioSource.volume -= startVolume*Time.deltaTime/fadeTime;

            yield return null;
        }
    }

    public static IEnumerator FadeInVolume(AudioSource audioSource, float fadeTime, float endVolume)
    {
        var startVolume = audioSource.volume;

        while (audioSource.volume < endVolume)
        {
            // The step scales with the gap to endVolume, so 0.2 to 0.8 over 2 s rises 0.3 each
            // second.
            audioSource.volume += (endVolume - startVolume)*Time.deltaTime/fadeTime;

            yield return null;
        }
    }
}
