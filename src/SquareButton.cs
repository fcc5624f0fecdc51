/*
 * Moves a UI element 5 units down, or back to where it sat at Start, by easing its anchored
 * position toward the target.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SquareButton : MonoBehaviour {

    private RectTransform _rectTransform;
    private Vector2 _origPosition;

    // Use this for initialization
    void Start () {
        _rectTransform = GetComponent<RectTransform>();
        _origPosition = _rectTransform.anchoredPosition;
    }

    public void MoveDown()
    {
        StartCoroutine(Move(_origPosition + new Vector2(0, -5), 0.3f));
    }

    public void Reset()
    {
        StartCoroutine(Move(_origPosition, 0.5f));
    }

    IEnumerator Move(Vector2 target, float timeToReachTarget)
    {
        float step = 0;
        while (step < 1)
        {
            step += Time.deltaTime / timeToReachTarget;
            // Lerping from the current position with a growing step eases the motion out, and once
            // step reaches 1 Vector2.Lerp clamps and lands exactly on the target. At 0.3 s and 60
            // fps, step grows by about 0.056 each frame.
            _rectTransform.anchoredPosition = Vector2.Lerp(_rectTransform.anchoredPosition, target, step);
            yield return new WaitForEndOfFrame();
        }
    }
}
