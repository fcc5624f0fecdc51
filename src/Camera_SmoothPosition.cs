using UnityEngine;
using System.Collections;

public class Camera_SmoothPosition : MonoBehaviour {

	private Vector2 _startPosition;
	private Vector2 _targetPosition;
	private float _duration;
	private System.Action<bool> _callback;
	public Vector2 CameraOffset;

	public void GoToWorldPosition(Vector2 target, float duration, System.Action<bool> callback)
	{
		_duration = duration;
		_startPosition = this.transform.position;
		_targetPosition = target;
		_callback = callback;
		StartCoroutine(Transition());
	}

	IEnumerator Transition()
	{
		var t = 0.0f;

		while (t < 1.0f) 
		{
	        yield return 0;
	        // Duration 2 at timeScale 1 takes about 2 seconds.
	        t += Time.deltaTime / _duration;
	        // Only x and y move, the camera keeps its z; SmoothStep clamps t, so overshoot lands
	        // exactly on target.
	        transform.position = Vector3.Lerp(_startPosition, _targetPosition - CameraOffset, Mathf.SmoothStep(0.0f, 1.0f, t)) + new Vector3(0, 0, transform.position.z);
		}

		if (_callback != null)
			_callback(true);
	}
}
