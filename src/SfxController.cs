/*
 * Owns the sound-effect AudioSource and its saved switch under the "sfx" PlayerPrefs key, in the
 * same shape as MusicController. Other scripts play clips through PlayOnce. Enable and Disable
 * update both the key and the mute flag, and the fade coroutines wrap SoundController helpers on
 * the same source.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Project.Core;

public class SfxController : Singleton<SfxController>
{
    private AudioSource _audioSource;

    void Awake()
    {
        if (!PlayerPrefs.HasKey("sfx"))
        {
            PlayerPrefs.SetInt("sfx", 1);
            PlayerPrefs.Save();
        }
    }

    // Use this for initialization
    void Start()
    {
        _audioSource = GetComponent<AudioSource>();
        _audioSource.volume = 0.5f;

        if (PlayerPrefs.GetInt("sfx") == 0)
        {
            _audioSource.mute = true;
        }
        else
        {
            _audioSource.mute = false;
        }
    }

    public void Enable()
    {
        PlayerPrefs.SetInt("sfx", 1);
        _audioSource.mute = false;
        // This resets the volume to 0.5, the value Start sets, in case a fade changed it.
        _audioSource.volume = 0.5f;
        PlayerPrefs.Save();
    }

    public void Disable()
    {
        PlayerPrefs.SetInt("sfx", 0);
        _audioSource.mute = true;
        PlayerPrefs.Save();    
    }

    public void PlayOnce(AudioClip sfxClip)
    {
        // This checks the saved key rather than the mute flag, so clips are skipped whenever
        // effects are switched off.
        if (PlayerPrefs.GetInt("sfx") == 0)
        {
            return;
        }

        // PlayOneShot lets clips overlap on the single source instead of replacing one another.
        _audioSource.PlayOneShot(sfxClip);
    }

    public IEnumerator LowerVolume()
    {
        yield return StartCoroutine(SoundController.FadeOutVolume(_audioSource, 1.5f, .3f));
    }

    public IEnumerator IncreaseVolume()
    {
        yield return StartCoroutine(SoundController.FadeInVolume(_audioSource, 1.5f, 0.8f));
    }

    public IEnumerator FadeOut(float time)
    {
        yield return StartCoroutine(SoundController.FadeOut(_audioSource, time));
    }

    public IEnumerator FadeIn(float time)
    {
        yield return StartCoroutine(SoundController.FadeIn(_audioSource, time));
    }
}
