/*
 * Runs the pre-level countdown. With tickets available it counts 3, 2, 1, GO and then starts
 * LevelMenuController.StartGame; with no tickets it shows the no-tickets popup instead.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Project.Core;

public class StartGameCounter : MonoBehaviour {

    private Text _counterText;

    private int _secondsLeft;

    private LevelMenuController _levelMenuController;

    // Use this for initialization
    void Start () {
        _levelMenuController = FindObjectOfType<LevelMenuController>();

        _counterText = GetComponentInChildren<Text>();    

        // try starting the game
        // IMPORTANT: start game logic has also been moved to the LevelMenuController
        if(EnergyManager.Instance.EnergyData.Amount <= 0 && !EnergyManager.Instance.EnergyData.IsInfinite)
        {
            StartCoroutine(_levelMenuController.ShowNotEnoughTicketsPopup());
        }
        else
        {
            _secondsLeft = 3;
            _counterText.text = _secondsLeft.ToString();
            StartCoroutine(StartCountdown());
        }
    }

    IEnumerator StartCountdown()
    {
        while (_secondsLeft > -1)
        {
            yield return new WaitForSeconds(0.5f);

            // The count ticks only while the game is not Live, so a Live state pauses the count
            // without ending the loop.
            if (GameState.State != GameState.GameStateEnum.Live)
            {
                _secondsLeft--;
                _counterText.text = _secondsLeft.ToString();

                // Trace: 3 shows at the start, then 2 and 1, GO at 1.5 s, and at 2.0 s the text
                // clears and the loop ends.
                if(_secondsLeft == 0)
                {
                    _counterText.text = "GO";
                    StartCoroutine(_levelMenuController.StartGame());
                }

                if (_secondsLeft == -1) _counterText.text = string.Empty;
            }
        }
    }
}
