/*
 * Switches a level's screens between the start, HUD, victory, defeat and no-tickets canvases, and
 * sequences the sound around them. Each transition is a coroutine that fades one CanvasGroup out
 * and turns off its input, then fades the next one in and turns its input on, so input follows the
 * visible screen. StartGame charges one ticket unless a TutorialController is in the scene, and it
 * starts the level only after the HUD is shown.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelMenuController : MonoBehaviour {

    public CanvasGroup StartCanvas;
    public CanvasGroup HudCanvas;
    public CanvasGroup VictoryCanvas;
    public CanvasGroup DefeatCanvas;
    public CanvasGroup NoTicketsCanvas;

    public AudioClip victorySound;
    public AudioClip defeatSound;

    private VictoryScreenController _victoryScreenController;
    private DefeatScreenController _defeatScreenController;
    private HudController _hudController;
    private CampaignLevelController _levelController;
    private TutorialController _tutorialController;

    private SfxController _sfxController;
    private MusicController _musicController;

	// Use this for initialization
	void Start () {
        // ResetCanvases uses only the inspector-assigned canvases, so it can run before the
        // lookups below. It does not touch NoTicketsCanvas.
        ResetCanvases();
        _victoryScreenController = VictoryCanvas.GetComponent<VictoryScreenController>();
        _defeatScreenController = DefeatCanvas.GetComponent<DefeatScreenController>();
        _hudController = HudCanvas.GetComponent<HudController>();
        _levelController = FindObjectOfType<CampaignLevelController>();
        _tutorialController = FindObjectOfType<TutorialController>();

        _sfxController = FindObjectOfType<SfxController>();
        _musicController = FindObjectOfType<MusicController>();
    }
	
	// Update is called once per frame
	void Update () {
		
	}

    public IEnumerator ShowNotEnoughTicketsPopup()
    {
        yield return StartCoroutine(CanvasFade.Fade(NoTicketsCanvas, 0f, 1f, 0.3f));
        EnableCanvas(NoTicketsCanvas);
    }

    public IEnumerator StartGame()
    {
        // The music fade-in is started without waiting, so it runs alongside the canvas fades
        // below.
        StartCoroutine(_musicController.IncreaseVolume());

        // don't consume a ticket when in a tutorial
        if (EnergyManager.Instance.EnergyData.Amount <= 0 && !EnergyManager.Instance.EnergyData.IsInfinite)
        {
            // With no tickets and no infinite energy, the player is sent to the shop scene instead
            // and nothing is charged.
            SceneManager.LoadScene("05 - Shop");
        }
        else
        {
            if (_tutorialController == null)
            {
                EnergyManager.Instance.Consume(1);
            }

            float fadeDuration = .6f;

            yield return StartCoroutine(CanvasFade.Fade(StartCanvas, 1f, 0f, fadeDuration));
            DisableCanvas(StartCanvas);

            yield return StartCoroutine(CanvasFade.Fade(HudCanvas, 0f, 1f, fadeDuration));
            EnableCanvas(HudCanvas);

            // This is reached only after both fades finish, about 1.2 seconds after StartGame
            // began.
            _levelController.StartLevel();
        }
    }

    public IEnumerator ShowDefeatScreen()
    {
        float fadeDuration = .6f;

        yield return StartCoroutine(CanvasFade.Fade(HudCanvas, 1f, 0f, fadeDuration));
        DisableCanvas(HudCanvas);

        _sfxController.PlayOnce(defeatSound);
        // These are started but not awaited, so the effects fade and the music drop run while the
        // defeat canvas fades in.
        StartCoroutine(_sfxController.FadeOut(2.7f));
        StartCoroutine(_musicController.LowerVolume());

        yield return StartCoroutine(CanvasFade.Fade(DefeatCanvas, 0f, 1f, fadeDuration));
        EnableCanvas(DefeatCanvas);
    }

    public IEnumerator ShowVictoryScreen()
    {       
        float fadeDuration = .6f;

        yield return StartCoroutine(CanvasFade.Fade(HudCanvas, 1f, 0f, fadeDuration));
        DisableCanvas(HudCanvas);

        _sfxController.PlayOnce(victorySound);
        StartCoroutine(_musicController.LowerVolume());

        yield return StartCoroutine(CanvasFade.Fade(VictoryCanvas, 0f, 1f, fadeDuration));
        EnableCanvas(VictoryCanvas);
        // The driver animation is triggered only after the victory canvas is fully faded in and
        // takes input.
        _victoryScreenController.PlayAnimation();
    }

    public void UpdateTimer(float timeLeft)
    {
        _hudController.UpdateTimerText(timeLeft);
    }

    public void UpdateStopsCompleted(int stopsCompleted)
    {
        _hudController.UpdateStopsCompletedText(stopsCompleted);
    }

    private void ResetCanvases()
    {
        EnableCanvas(StartCanvas);
        DisableCanvas(HudCanvas);
        DisableCanvas(VictoryCanvas);
        DisableCanvas(DefeatCanvas);
    }

    /// <summary>
    /// Only input is toggled here and alpha is left to CanvasFade, so every transition above fades
    /// first and switches input once that fade is done.
    /// </summary>
    private void DisableCanvas(CanvasGroup canvas)
    {
        canvas.interactable = false;
        canvas.blocksRaycasts = false;
    }

    private void EnableCanvas(CanvasGroup canvas)
    {
        canvas.interactable = true;
        canvas.blocksRaycasts = true;
    }
}
