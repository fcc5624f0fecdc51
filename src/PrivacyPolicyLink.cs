/*
 * Opens the fixed privacy policy address through Application.OpenURL when OpenPrivacyLink is
 * called.
 */
using UnityEngine;

public class PrivacyPolicyLink : MonoBehaviour {

    public void OpenPrivacyLink()
    {
        Application.OpenURL("https://app-privacy.example/privacy.html");
    }
}
