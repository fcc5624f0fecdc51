/*
 * Turns the bus right on pointer-down through the HudController on a parent, so the turn fires on
 * press rather than on release.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class TurnRightButton : MonoBehaviour, IPointerDownHandler
{

    private HudController _hudController;

    // Use this for initialization
    void Start()
    {
        _hudController = GetComponentInParent<HudController>();
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        _hudController.OnTurnRight();
    }
}
