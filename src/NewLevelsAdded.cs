/*
 * Shows this Image as a badge when world 1 holds more levels than the count stored in PlayerPrefs,
 * then stores the new count. For example, a stored 0 with 20 levels shows the badge and saves 20,
 * and the badge stays hidden until the count exceeds 20.
 */
using UnityEngine;
using Project.Core;
using UnityEngine.UI;

public class NewLevelsAdded : MonoBehaviour
{
    private Image _image;

    private const int _worldNumber = 1;

    // Use this for initialization
    private void Awake()
    {
        if(!PlayerPrefs.HasKey("totalNumberOfLevelsInGameSinceLastRelease")) {
            PlayerPrefs.SetInt("totalNumberOfLevelsInGameSinceLastRelease", 0);
            PlayerPrefs.Save();
        }
    }

    void Start()
    {
        _image = GetComponent<Image>();
        _image.enabled = false;

        int levelsInWorld = CampaignManager.Instance.GetLevelsInWorld(_worldNumber).Count;
        int storedLevels = PlayerPrefs.GetInt("totalNumberOfLevelsInGameSinceLastRelease");

        if(storedLevels < levelsInWorld)
        {
            _image.enabled = true;
            PlayerPrefs.SetInt("totalNumberOfLevelsInGameSinceLastRelease", levelsInWorld);
        }
    }
}
