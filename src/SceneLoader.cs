/*
 * Loads a scene by name through SceneManager; Reload loads the active scene again by its own name,
 * restarting it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
///     Loads a specific scene
/// </summary>
public class SceneLoader : MonoBehaviour
{
    public void Load(string sceneName)
    {
        SceneManager.LoadScene(sceneName);
    }

    public void Reload()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }
}
