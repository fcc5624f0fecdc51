/*
 * Holds the in-level HUD labels and relays turn input to the player's bus. Start seeds the timer
 * and stops-needed labels from the scene's CampaignLevelController. Later values arrive through
 * the public methods, which LevelMenuController and the turn buttons call.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class HudController : MonoBehaviour {

    public Text timerText;
    public Text stopsNeededText;
    public Text stopsCompletedText;

    private BusController_2 _player;
    private CampaignLevelController _levelController;

    // timer color effects
    private Animator _timerAnimator;

    // Use this for initialization
    void Start () {
        _player = GameObject.FindGameObjectWithTag("Player").GetComponent<BusController_2>();
        _levelController = FindObjectOfType<CampaignLevelController>();

        _timerAnimator = timerText.GetComponentInParent<Animator>();

        timerText.text = _levelController.secondsToCompleteLevel.ToString();
        stopsNeededText.text = _levelController.stopsToCompleteLevel.ToString();
    }
	
	// Update is called once per frame
	void Update () {
		
	}

    public void OnTurnLeft()
    {
        _player.TurnLeft();
    }

    public void OnTurnRight()
    {
        _player.TurnRight();
    }

    public void UpdateTimerText(float time)
    {
        // Flash is only ever set true here and never cleared, so the timer keeps flashing once
        // time reaches five or less.
        if(time <= 5)
        {
            _timerAnimator.SetBool("Flash", true);
        }
        timerText.text = time.ToString();
    }

    public void UpdateStopsCompletedText(int stopsCompleted)
    {
        stopsCompletedText.text = stopsCompleted.ToString();
    }

    public void IncrementCompletedStops()
    {
        // The count lives only in the label text, so an empty or non-numeric label makes
        // Convert.ToInt16 throw.
        int currentStopsCompleted = Convert.ToInt16(stopsCompletedText.text);
        stopsCompletedText.text = Convert.ToString(currentStopsCompleted + 1);
    }
}
