using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Writes the app version into the label each frame.
/// </summary>
public class Version : MonoBehaviour {

    private Text _text;


	// Use this for initialization
	void Start () {
        _text = GetComponent<Text>();
	}
	
	// Update is called once per frame
	void Update () {
        _text.text = "Version: " + Application.version;

    }
}
