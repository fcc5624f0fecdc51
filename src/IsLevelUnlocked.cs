using Project.Core;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Enables the level button only when unlocked, and marks the last played level with selectedImage.
/// </summary>
public class IsLevelUnlocked : MonoBehaviour {

    /// <summary>
    /// Set by CampaignViewportController right after instantiation, before Start runs.
    /// </summary>
    public int levelId;
    public Sprite selectedImage;

    private Button levelButton;

	// Use this for initialization
	void Start () {
        levelButton = GetComponent<Button>();

        // check if level is locked
        if (CampaignManager.Instance.IsLevelUnlocked(levelId))
        {
            levelButton.interactable = true;
        }
        else
        {
            levelButton.interactable = false;
        }

        // check if level is the current one played
        if (GlobalVariables.LastLevelIdPlayed == levelId)
        {
            GetComponentInChildren<Image>().sprite = selectedImage;
        }
    }
}
