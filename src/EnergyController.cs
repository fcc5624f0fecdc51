using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the ticket count every frame, or an infinity sign when tickets are unlimited.
/// </summary>
public class EnergyController : MonoBehaviour
{
    private Text _text;

    // Use this for initialization
    void Start()
    {
        _text = GetComponentInChildren<Text>();
    }

    // Update is called once per frame
    void Update()
    {
        // Null until Start has run or when no child Text exists.
        if(_text != null)
        {
            _text.text = EnergyManager.Instance.EnergyData.Amount.ToString();

            // set infinity symbol if its infinite lives
            if (EnergyManager.Instance.EnergyData.IsInfinite)
            {
                _text.text = "∞";
            }
        }
    }
}
