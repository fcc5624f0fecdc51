using Project.Core;
using UnityEngine;

/// <summary>
/// On the first scene: opens the game by setting the player id, loading the tickets and the campaign
/// progress, and reporting the launch.
/// </summary>
public class GameLauncher : MonoBehaviour
{
    void Awake()
    {
        GlobalVariables.PlayerId = SystemInfo.deviceUniqueIdentifier;

        EnergyManager.Instance.Load();
        EnergyManager.Instance.RewardAccumulatedEnergy();
        CampaignManager.Instance.LoadProgress();

        EventManager.Instance.SendGameLaunchedEvent();
    }
}
