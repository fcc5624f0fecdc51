/*
 * Plays buttonClickSound through the shared SfxController singleton whenever OnClick is invoked,
 * so the click stays silent while the saved sfx setting is off.
 */
using Project.Core;
using UnityEngine;
using UnityEngine.UI;

public class ButtonSound : MonoBehaviour
{

    private SfxController _sfxSource;

    public AudioClip buttonClickSound;

    // Use this for initialization
    void Start()
    {
        _sfxSource = FindObjectOfType<SfxController>();
    }

    public void OnClick()
    {
        SfxController.Instance.PlayOnce(buttonClickSound);
    }
}
