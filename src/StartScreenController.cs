using UnityEngine;

/// <summary>
/// Holds no behaviour; OnStartPressed does nothing.
/// </summary>
public class StartScreenController : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    public void OnStartPressed()
    {
       
    }
}
