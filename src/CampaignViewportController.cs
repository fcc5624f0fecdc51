using System;
using System.Collections.Generic;
using UnityEngine;
using Project.Core;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Builds one button per level of world lvlWorldNumber under this transform, then scrolls the
/// parent ScrollRect to the last played level.
/// </summary>
public class CampaignViewportController : MonoBehaviour {

    public int lvlWorldNumber;
    public GameObject lvlButtonPrefab;

    private ScrollRect _scrollRect;

    // Use this for initialization
    void Start () {
        _scrollRect = this.GetComponentInParent<ScrollRect>();

        // Must run before CenterCamera, which reads GlobalVariables.LastLevelIdPlayed and would
        // otherwise see 0 on a first launch.
        SetLastLevelPlayed();
        CreateButtons();
        CenterCamera();
    }
	
	// Update is called once per frame
	void Update () {
		
	}

    // create buttons based on the campaign setting and world number
    private void CreateButtons()
    {
        // Scene names are expected to end in "-<number>"; the text after the last '-' becomes the
        // level number.
        List<string> levelsInWorld = CampaignManager.Instance.GetLevelsInWorld(lvlWorldNumber);

        for(int i = 0; i < levelsInWorld.Count; i++)
        {
            // Example: "World 1 - 07" gives Substring "07", so level 7; a name without a digit
            // suffix throws here.
            int lvlNumber = Convert.ToInt16(levelsInWorld[i].Substring(levelsInWorld[i].LastIndexOf('-') + 1).Trim());

            SetButtonSettings(lvlNumber, levelsInWorld[i]);
        }
    }

    // initialize the settings of the button
    private void SetButtonSettings(int lvlNumber, string sceneName)
    {
        // Renames the shared prefab asset itself before cloning, so each instance inherits the
        // "lvl W - N" name.
        lvlButtonPrefab.name = "lvl " + lvlWorldNumber.ToString() + " - " + lvlNumber.ToString();

        // instantiate the prefab on the current gameobject
        GameObject levelButton = Instantiate(lvlButtonPrefab, new Vector3(0, 0, 0),
                                                              Quaternion.identity,
                                                              gameObject.transform);

        // adjust the positioning of the button
        RectTransform rectTransform = levelButton.GetComponent<RectTransform>();
        float width = rectTransform.rect.width;
        float height = rectTransform.rect.height;

        // set location on screen
        float xPos = width / 2 * lvlNumber + 10 * lvlNumber + 100;
        float yPos = 0;
        // move button 
        if(lvlNumber % 2 == 0) yPos -= height/2 + 10;
        rectTransform.anchoredPosition = new Vector2(xPos, yPos);

        // show level number on the button
        string lvlString = lvlNumber.ToString();
        // Pads single digits so level 7 shows "07".
        if (lvlNumber < 10) lvlString = "0" + lvlString;
        levelButton.GetComponentInChildren<Text>().text = lvlString;

        // change button image according to level status
        levelButton.GetComponent<IsLevelUnlocked>().levelId = CampaignManager.GetLevelId(lvlWorldNumber, lvlNumber);
        CampaignLevelIcon campaignLevelIcon = levelButton.GetComponent<CampaignLevelIcon>();
        campaignLevelIcon.LevelId = CampaignManager.GetLevelId(lvlWorldNumber, lvlNumber);
        campaignLevelIcon.WorldNumber = lvlWorldNumber;
        campaignLevelIcon.LevelNumber = lvlNumber;

        // configure the buttons
        Button button = levelButton.GetComponent<Button>();
        SceneLoader sceneLoader = levelButton.GetComponent<SceneLoader>();
        // The lambda captures this call's sceneName, so each button loads its own scene.
        button.onClick.AddListener(() => sceneLoader.Load(sceneName));
        button.onClick.AddListener(campaignLevelIcon.OnSelect);            
    }

    // scrolls the view so that the last played level button is in sight
    private void CenterCamera()
    {
        int lastPlayedLvl = CampaignManager.GetLevelNumber(lvlWorldNumber, GlobalVariables.LastLevelIdPlayed);

        // Forces layout so the content size is current before the normalized position is set.
        Canvas.ForceUpdateCanvases();

        CampaignLevelIcon[] campaignLevelIcons = _scrollRect.GetComponentsInChildren<CampaignLevelIcon>();
        // Levels spread evenly over the scroll range, the first at 0 and the last at 1; with 10
        // icons, level 5 scrolls to 4/9. Clamp keeps values from foreign-world ids inside 0..1.
        _scrollRect.horizontalNormalizedPosition = Mathf.Clamp01((1f / Mathf.Max(1, campaignLevelIcons.Length - 1)) * (lastPlayedLvl - 1));
    }

    // if no level has been played yet, set the first level as the last one played
    // this is used to center in on the first level
    private void SetLastLevelPlayed()
    {
        // A session value wins; otherwise the saved value is used, and with neither, 1001 is taken
        // as the first level.
        if (GlobalVariables.LastLevelIdPlayed == 0 && CampaignManager.Instance.CampaignData.LastLevelPlayed == 0)
        {
            GlobalVariables.LastLevelIdPlayed = 1001;
        }
        else if (GlobalVariables.LastLevelIdPlayed == 0 && CampaignManager.Instance.CampaignData.LastLevelPlayed != 0)
        {
            GlobalVariables.LastLevelIdPlayed = CampaignManager.Instance.CampaignData.LastLevelPlayed;
        }
    }
}
