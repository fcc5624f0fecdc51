using UnityEngine;

/// <summary>
/// Holds no behaviour; LevelMenuController only fetches it from the defeat canvas.
/// </summary>
public class DefeatScreenController : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
