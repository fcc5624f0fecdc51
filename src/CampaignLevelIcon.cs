using UnityEngine;

/// <summary>
/// A level button's level; OnSelect records it as the level to play.
/// </summary>
public class CampaignLevelIcon : MonoBehaviour
{
    /// <summary>
    /// Set by CampaignViewportController right after instantiation, before Start runs.
    /// </summary>
    public int LevelId;
    public int WorldNumber;
    public int LevelNumber;

    public void OnSelect()
    {
        GlobalVariables.CurrentLevelId = LevelId;
        GlobalVariables.CurrentWorldNumber = WorldNumber;
        GlobalVariables.CurrentLevelNumber = LevelNumber;
        GlobalVariables.LastLevelIdPlayed = LevelId;
    }
}
