/*
 * Mirrors the saved music and sfx switches into two toggles when the screen starts. Each toggle
 * change is passed to the matching audio singleton, which saves the new value.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingsController : MonoBehaviour {

    public Toggle musicToggle;
    public Toggle sfxToggle;

    public void Awake()
    {

    }

    // Use this for initialization
    void Start () {
        // A missing key reads as 0, so a toggle shows off until the audio controller's Awake has
        // seeded that key to 1.
        if(PlayerPrefs.GetInt("music") == 0)
        {
            musicToggle.isOn = false;
        } else
        {
            musicToggle.isOn = true;
        }

        if (PlayerPrefs.GetInt("sfx") == 0)
        {
            sfxToggle.isOn = false;
        }
        else
        {
            sfxToggle.isOn = true;
        }
    }
	
    public void OnMusicToggle()
    {
        if (musicToggle.isOn)
        {
            MusicController.Instance.Enable();
        }
        else
        {
            MusicController.Instance.Disable();
        }
    }

    public void OnSfxToggle()
    {
        if (sfxToggle.isOn)
        {
            SfxController.Instance.Enable();
        }
        else
        {
            SfxController.Instance.Disable();
        }
    }
}
