/*
 * Eases the main camera's orthographic size from its current value to the Start-time size plus an
 * offset over a duration, in a coroutine started by ChangeZoom.
 */
using UnityEngine;
using System.Collections;

public class Camera_SmoothZoom : MonoBehaviour {

	private float _startZoom;
	private float _targetZoom;
	private float _duration;

	private float _originalZoom;

	void Start()
	{
		_originalZoom = Camera.main.orthographicSize;
		Debug.Log("Original size: " + Camera.main.orthographicSize);
	}

	public void ChangeZoom(float zoomOffset, float duration)
	{
		_duration = duration;
		_startZoom = Camera.main.orthographicSize;
		// The offset is relative to the Start-time size, so repeated calls don't add up.
		_targetZoom = _originalZoom + zoomOffset;
		StartCoroutine(Transition());
	}

	IEnumerator Transition()
	{
		var t = 0.0f;

		while (t < 1.0f) 
		{
	        yield return 0;
	        t += Time.deltaTime / _duration;
	        Camera.main.orthographicSize = Mathf.Lerp(_startZoom, _targetZoom, Mathf.SmoothStep(0.0f, 1.0f, t));
		}
	}
}
