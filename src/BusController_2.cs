using System.Collections.Generic;
using IsoTools.Physics;
using Project.Constants;
using Project.Core;
using UnityEngine;

/// <summary>
/// The player's bus: drives forward while the run is live, turns a quarter on input, and reports
/// each stop it picks and its return to the terminal.
/// </summary>
public class BusController_2 : MonoBehaviour
{
    /// <summary>
    /// Heading the bus starts with; each turn rotates it by 90 degrees.
    /// </summary>
    public Vector2 direction = new Vector2(0, 1);

    private CampaignLevelController _levelController;
    private List<GameObject> _stopsPicked = new List<GameObject>();

    // Use this for initialization
    void Start()
    {
        _levelController = FindObjectOfType<CampaignLevelController>();
        Camera.main.GetComponent<Camera_SmoothFollow2d>().StartFollowing(transform);
    }

    void FixedUpdate()
    {
        if (GameState.State == GameState.GameStateEnum.Live)
        {
            transform.position += (Vector3)(direction * (BusConstants.speed * Time.deltaTime));
        }
    }

    public void TurnLeft()
    {
        direction = new Vector2(-direction.y, direction.x);
    }

    public void TurnRight()
    {
        direction = new Vector2(direction.y, -direction.x);
    }

    void OnIsoTriggerEnter(IsoCollider iso_collider)
    {
        if (iso_collider.gameObject.tag == "Stop" && !_stopsPicked.Contains(iso_collider.gameObject))
        {
            _stopsPicked.Add(iso_collider.gameObject);
            _levelController.OnStopPicked();
        }
        else if (iso_collider.gameObject.tag == "Terminal")
        {
            _levelController.OnTerminalReached();
        }
    }
}
