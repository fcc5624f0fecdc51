using UnityEngine;

/// <summary>
///     Generic singleton class
/// </summary>
/// <typeparam name="T">Type of the class</typeparam>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    protected static T instance;

    // Instance required for the singleton
    public static T Instance
    {
        get
        {
            // If the instance is null, try to find it and set the instance
            if (instance == null)
            {
                // Found lazily and cached. Unity's null check also treats a destroyed instance as
                // null, so a new search runs. Stays null, with an error logged, when absent.
                instance = FindObjectOfType(typeof(T)) as T;

                // If we couldn't find the instance, show an error
                if (instance == null)
                {
                    Debug.LogError("An instance of " + typeof(T) + " is needed in the scene, but there is none.");
                }
            }
            return instance;
        }
    }
}
