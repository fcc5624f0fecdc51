/*
 * Runs a scripted driving tutorial by pausing time, showing a driver speech panel and opening one
 * input per step. Start marks the game as a cutscene and runs Step1, and TutorialEventController
 * triggers along the route start Step2 to Step7. Each of those later steps sets its text, enables
 * one button, shows a panel (which stops time once it is shown) and hides it again. The button
 * handlers set Time.timeScale back to 1, and the turn buttons also turn the bus.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Project.Core;

public class TutorialController : MonoBehaviour {

    public CanvasGroup LeftDriver;
    public CanvasGroup RightDriver;

    public GameObject StagesPicked;

    public Button LeftButton;
    public Button RightButton;
    public Button TapToContinueButton;

    private const string step1Str = "Aw King! First day on the job?" +
                                     "\nLet's make sure you can drive, shall we?";

    private const string step2Str = "A left turn is coming up." +
                                    "\nPress on the left side of the screen to turn left.";

    private const string step3Str = "Right turn coming up next." +
                                    "\nPress on the right side of the screen to turn right.";

    private const string step4Str = "Run through the stages to pick up passengers." +
                                    "\nFit as much people as possible." +
                                    "\nTry to not leave anyone behind.";

    private const string step5Str = "Hurry up! Its getting late." +
                                    "\nPress on the right side of the screen to turn right.";

    private const string step6Str = "Last turn and we're done! You are getting the hang of it now.";

    private const string step7Str = "Make sure to visit enough stages before returning to the terminal!";

    /// <summary>
    /// Steps 1, 2 and 6 write the right panel's label, and steps 3, 4, 5 and 7 write the left one.
    /// </summary>
    private Text _leftText;
    private Text _rightText;

    private Image _leftButtonImage;
    private Image _rightButtonImage;
    private Image _tapToContinueImage;
    /// <summary>
    /// This is the tutorial object's own Image, and Step7 disables it at the end so it no longer
    /// catches input.
    /// </summary>
    private Image _canvasRayblockImage;

    private BusController_2 _player;
    
    public void OnLeftButtonClicked()
    {
        // This undoes the pause that ShowCanvas sets once its panel is fully shown.
        Time.timeScale = 1;
        _player.TurnLeft();
    }

    public void OnRightButtonClicked()
    {
        Time.timeScale = 1;
        _player.TurnRight();
    }

    public void OnContinueClicked()
    {
        Time.timeScale = 1;
    }

    // Use this for initialization
    void Start()
    {
        _leftText = LeftDriver.GetComponentInChildren<Text>();
        _rightText = RightDriver.GetComponentInChildren<Text>();

        _player = GameObject.FindGameObjectWithTag("Player").GetComponent<BusController_2>();

        // The images are cached before Step1 starts because DisableAllButtons uses all three of
        // them.
        _leftButtonImage = LeftButton.GetComponent<Image>();
        _rightButtonImage = RightButton.GetComponent<Image>();
        _tapToContinueImage = TapToContinueButton.GetComponent<Image>();
        _canvasRayblockImage = GetComponent<Image>();

        // Cutscene is not Live, so StartGameCounter's countdown still ticks during the tutorial.
        GameState.State = GameState.GameStateEnum.Cutscene;
        StartCoroutine(Step1());
    }

    // step1 Let's start
    public IEnumerator Step1()
    {
        DisableAllButtons();
        // Time stops right away here, and the continue handler sets it back to 1.
        Time.timeScale = 0;

        _rightText.text = step1Str;

        // enable the tap to continue button
        _tapToContinueImage.raycastTarget = true;
        TapToContinueButton.interactable = true;
        
        // Unlike the later steps, Step1 shows no panel first. HideCanvas switches off every
        // button, including the continue button just enabled, once its fade ends.
        yield return StartCoroutine(HideCanvas(RightDriver));
    }

    // step2 left turn
    public IEnumerator Step2()
    {
        // give text
        _rightText.text = step2Str;

        // enable the left button
        _leftButtonImage.raycastTarget = true;
        LeftButton.interactable = true;

        // Showing pauses time at its end, and the hide that follows switches the buttons off after
        // its own fade.
        yield return StartCoroutine(ShowCanvas(RightDriver));
        yield return StartCoroutine(HideCanvas(RightDriver));
    }

    // step3 right turn
    public IEnumerator Step3()
    {
        // give text
        _leftText.text = step3Str;

        // enable the right button
        _rightButtonImage.raycastTarget = true;
        RightButton.interactable = true;

        yield return StartCoroutine(ShowCanvas(LeftDriver));
        yield return StartCoroutine(HideCanvas(LeftDriver));
    }

    // step 4 pick up stop
    public IEnumerator Step4()
    {
        // give text
        _leftText.text = step4Str;

        // enable continue button
        _tapToContinueImage.raycastTarget = true;
        TapToContinueButton.interactable = true;

        yield return StartCoroutine(ShowCanvas(LeftDriver));
        yield return StartCoroutine(HideCanvas(LeftDriver));
    }

    // step 5 right turn
    public IEnumerator Step5()
    {
        // give text
        _leftText.text = step5Str;

        // enable the right button
        _rightButtonImage.raycastTarget = true;
        RightButton.interactable = true;

        yield return StartCoroutine(ShowCanvas(LeftDriver));
        yield return StartCoroutine(HideCanvas(LeftDriver));
    }

    // step 6 left turn
    public IEnumerator Step6()
    {
        // give text
        _rightText.text = step6Str;

        // enable the left button
        _leftButtonImage.raycastTarget = true;
        LeftButton.interactable = true;

        yield return StartCoroutine(ShowCanvas(RightDriver));
        yield return StartCoroutine(HideCanvas(RightDriver));
    }

    // step 7 spot finish
    public IEnumerator Step7()
    {
        // give text
        _leftText.text = step7Str;

        // enable continue button
        _tapToContinueImage.raycastTarget = true;
        TapToContinueButton.interactable = true;

        

        yield return StartCoroutine(ShowCanvas(LeftDriver));
        yield return StartCoroutine(HideCanvas(LeftDriver));

        // disable all buttons
        DisableAllButtons();
        _canvasRayblockImage.enabled = false;
    }

    private IEnumerator HideCanvas(CanvasGroup canvas)
    {
        // Input is cut before fading, so the fading panel takes no clicks.
        canvas.interactable = false;
        canvas.blocksRaycasts = false;

        float fadeDuration = 0.01f;

        yield return StartCoroutine(CanvasFade.Fade(canvas, 1f, 0f, fadeDuration));
        // Every step's button is switched off here, so each one stays usable only until this fade
        // completes.
        DisableAllButtons();
    }

    private IEnumerator ShowCanvas(CanvasGroup canvas)
    {
        canvas.interactable = true;
        canvas.blocksRaycasts = true;

        float fadeDuration = 0.01f;

        yield return StartCoroutine(CanvasFade.Fade(canvas, 0f, 1f, fadeDuration));

        // Time is paused only after the panel is fully shown, and a button handler is what sets it
        // back to 1.
        Time.timeScale = 0;
    }

    // disable all buttons
    private void DisableAllButtons()
    {
        // Both Button.interactable and Image.raycastTarget are cleared, so a disabled button
        // neither reacts nor blocks presses meant for what lies behind it.
        RightButton.interactable = false;
        _rightButtonImage.raycastTarget = false;

        LeftButton.interactable = false;
        _leftButtonImage.raycastTarget = false;

        TapToContinueButton.interactable = false;
        _tapToContinueImage.raycastTarget = false;
    }
}
