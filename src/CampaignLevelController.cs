using System;
using System.Collections;
using Project.Core;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Runs a campaign level: counts the seconds down and the stops picked, clears the level back at the
/// terminal or fails it when time runs out, and saves the run.
/// </summary>
public class CampaignLevelController : MonoBehaviour
{
    public int secondsToCompleteLevel;
    public int stopsToCompleteLevel;

    private LevelMenuController _levelMenuController;
    private int _secondsLeft;
    private int _stopsPicked;

    // Use this for initialization
    void Start()
    {
        _levelMenuController = FindObjectOfType<LevelMenuController>();
    }

    public void StartLevel()
    {
        _secondsLeft = secondsToCompleteLevel;
        GameState.State = GameState.GameStateEnum.Live;
        StartCoroutine(CountDown());
    }

    public void OnStopPicked()
    {
        _stopsPicked++;
        _levelMenuController.UpdateStopsCompleted(_stopsPicked);
    }

    public void OnTerminalReached()
    {
        if (GameState.State == GameState.GameStateEnum.Live && _stopsPicked >= stopsToCompleteLevel)
        {
            EndLevel(true);
        }
    }

    IEnumerator CountDown()
    {
        while (GameState.State == GameState.GameStateEnum.Live)
        {
            yield return new WaitForSeconds(1f);

            // The run may have ended at the terminal during the wait.
            if (GameState.State != GameState.GameStateEnum.Live) yield break;

            _secondsLeft--;
            _levelMenuController.UpdateTimer(_secondsLeft);

            if (_secondsLeft <= 0) EndLevel(false);
        }
    }

    private void EndLevel(bool cleared)
    {
        GameState.State = GameState.GameStateEnum.Menu;

        CampaignLevelData savedData = CampaignManager.Instance.GetCurrentLevelProgress(GlobalVariables.CurrentLevelId);
        CampaignLevelData lastRun = new CampaignLevelData
        {
            LevelId = GlobalVariables.CurrentLevelId,
            LevelWorld = GlobalVariables.CurrentWorldNumber,
            LevelNumber = GlobalVariables.CurrentLevelNumber,
            Attempts = savedData.Attempts + 1,
            MaxStopsPicked = _stopsPicked,
            IsCleared = cleared
        };

        string sceneName = SceneManager.GetActiveScene().name;
        if (cleared)
        {
            lastRun.FirstClearedDate = DateTime.UtcNow;
            lastRun.BestClearingTimeInSeconds = secondsToCompleteLevel - _secondsLeft;
            EventManager.Instance.SendCampaignLevelClearedEvent(sceneName, lastRun, savedData);
        }
        else
        {
            EventManager.Instance.SendCampaignLevelFailedEvent(sceneName, lastRun, savedData);
        }

        CampaignManager.Instance.SaveProgress(lastRun);

        StartCoroutine(cleared ? _levelMenuController.ShowVictoryScreen() : _levelMenuController.ShowDefeatScreen());
    }
}
