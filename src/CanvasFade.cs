/*
 * Coroutine that fades a CanvasGroup's alpha linearly between two values over a duration, stepping
 * at each end of frame and then snapping to the end value; callers start it with StartCoroutine
 * and can yield on it.
 */
using System.Collections;
using UnityEngine;

/// <summary>
///     Class that handles canvas fading
/// </summary>
public class CanvasFade : Singleton<CanvasFade>
{
    public static IEnumerator Fade(CanvasGroup canvas, float startAlpha, float endAlpha, float duration)
    {
        var startTime = Time.time;
        var endTime = Time.time + duration;
        var elapsedTime = 0f;

        canvas.alpha = startAlpha;

        while (Time.time <= endTime)
        {
            elapsedTime = Time.time - startTime;

            // Equals |end-start|*elapsed/duration, so fading 0 to 1 over 0.3 s gives 0.5 at 0.15
            // s; on the first frame elapsed is 0, duration/0 is infinity and the step is 0.
            var percentage = Mathf.Abs(endAlpha - startAlpha)/(duration/elapsedTime);

            if (startAlpha > endAlpha)
            {
                canvas.alpha = startAlpha - percentage;
            }
            else
            {
                canvas.alpha = startAlpha + percentage;
            }

            yield return new WaitForEndOfFrame();
        }
        canvas.alpha = endAlpha;
    }
}
