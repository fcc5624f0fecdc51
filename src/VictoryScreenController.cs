/*
 * Fires the driver Animator's "play" trigger when LevelMenuController calls PlayAnimation after a
 * victory.
 */
using UnityEngine;
using UnityEngine.UI;

public class VictoryScreenController : MonoBehaviour {
    public Animator driverAnimator;

    public void PlayAnimation()
    {
        driverAnimator.SetTrigger("play");
    }
}
