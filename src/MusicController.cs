/*
 * Owns the background music AudioSource and its saved on/off switch under the "music" PlayerPrefs
 * key. Awake seeds the key to 1 on a first run, and Start applies the saved value as mute. Enable
 * and Disable update both the key and the source, and LevelMenuController runs the volume
 * coroutines around play.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class MusicController : Singleton<MusicController>
{
    private AudioSource _audioSource;

    void Awake()
    {
        if (!PlayerPrefs.HasKey("music"))
        {
            PlayerPrefs.SetInt("music", 1);
            PlayerPrefs.Save();
        }
    }

    // Use this for initialization
    void Start()
    {
        _audioSource = GetComponent<AudioSource>();
        _audioSource.volume = 0.6f;

        if(PlayerPrefs.GetInt("music") == 0)
        {
            _audioSource.mute = true;
        } else
        {
            _audioSource.mute = false;
        }
    }

    public void Enable()
    {
        PlayerPrefs.SetInt("music", 1);
        _audioSource.mute = false;
        // This restores 0.6, the volume Start sets, because a LowerVolume fade may have left the
        // source quieter.
        _audioSource.volume = 0.6f;
        PlayerPrefs.Save();
    }

    public void Disable()
    {
        PlayerPrefs.SetInt("music", 0);
        _audioSource.mute = true;
        PlayerPrefs.Save();
    }

    public IEnumerator LowerVolume()
    {
        yield return SoundController.FadeOutVolume(_audioSource, 1.5f, 0.1f);
    }

    public IEnumerator IncreaseVolume()
    {
        yield return SoundController.FadeInVolume(_audioSource, 1.5f, .6f);
    }
}
