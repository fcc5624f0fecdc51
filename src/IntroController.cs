/*
 * Makes the tap-to-start button clickable once EnableButton is invoked.
 */
using UnityEngine;
using UnityEngine.UI;

public class IntroController : MonoBehaviour {

    public Button TapToStartButton;

    public void EnableButton()
    {
        TapToStartButton.interactable = true;
    }
}
