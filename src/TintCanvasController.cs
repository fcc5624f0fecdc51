/*
 * Covers the screen with an opaque tint that blocks input in Awake, then fades it out over 0.75 s
 * in Start.
 */
using UnityEngine;

public class TintCanvasController : MonoBehaviour
{

    private CanvasGroup _canvas;

    private const float _fadeDuration = 0.75f;

    void Awake()
    {
        _canvas = GetComponent<CanvasGroup>();
        _canvas.alpha = 1f;
        _canvas.interactable = true;
        _canvas.blocksRaycasts = true;

    }

    // Use this for initialization
    void Start()
    {
        StartCoroutine(CanvasFade.Fade(_canvas, 1f, 0f, _fadeDuration));
        // Input is released as soon as the fade starts, not when it ends, so clicks pass through
        // while the tint is still fading.
        _canvas.interactable = false;
        _canvas.blocksRaycasts = false;
    }
}
