/*
 * Marks a point on the tutorial route. When a collider tagged Player enters this object's IsoTools
 * trigger, it starts the TutorialController step named by stepNumber. Step 1 is not handled here
 * because TutorialController starts it itself, and other unmatched numbers do nothing.
 */
using UnityEngine;
using IsoTools.Physics;
using Project.Core;

public class TutorialEventController : MonoBehaviour {

    public int stepNumber;

    private TutorialController _tutorialController;

    // Use this for initialization
    void Start () {
        _tutorialController = FindObjectOfType<TutorialController>();
    }

    void OnIsoTriggerEnter(IsoCollider iso_collider)
    {
        if(iso_collider.gameObject.tag == "Player")
        {
            TriggerEvent();
        }
    }

    private void TriggerEvent()
    {
        switch (stepNumber)
        {
            case 2:
                // The outer step coroutine runs on this component, so disabling this object ends
                // it, while fades already started on TutorialController carry on.
                StartCoroutine(_tutorialController.Step2());
                break;
            case 3:
                StartCoroutine(_tutorialController.Step3());
                break;
            case 4:
                StartCoroutine(_tutorialController.Step4());
                break;
            case 5:
                StartCoroutine(_tutorialController.Step5());
                break;
            case 6:
                StartCoroutine(_tutorialController.Step6());
                break;
            case 7:
                StartCoroutine(_tutorialController.Step7());
                break;
        }
    }
}
