using UnityEngine;
using Project.Core;
using UnityEngine.UI;

/// <summary>
/// Shows a warning image when 10 or fewer tickets remain, checked only once at start.
/// </summary>
public class TicketsRunningLow : MonoBehaviour
{
    private Image _image;

    // Use this for initialization
    void Start()
    {
        _image = GetComponent<Image>();
        _image.enabled = false;

        // Infinite tickets are not considered here.
        if(EnergyManager.Instance.EnergyData.Amount <= 10)
        {
            _image.enabled = true;
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
