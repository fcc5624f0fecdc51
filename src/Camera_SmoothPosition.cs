using UnityEngine;
using System.Collections;

public class Camera_SmoothPosition : MonoBehaviour {

	private Vector2 _startPostion;
	private Vector2 _targetPostion;
	private float _duration;
	private System.Action<bool> _callback;
	public Vector2 CameraOffset;

	public void GoToWorldPosition(Vector2 target, float duration, System.Action<bool> callback)
	{
		_duration = duration;
		_startPostion = this.transform.position;
		_targetPostion = target;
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
	        t += Time.deltaTime * (Time.timeScale/_duration);
	        // Vector2 ends set camera z to 0; SmoothStep clamps t, so overshoot lands exactly on
	        // target.
	        transform.position = Vector3.Lerp(_startPostion, _targetPostion - CameraOffset, Mathf.SmoothStep(0.0f, 1.0f, t));
		}

		if (_callback != null)
			_callback(true);
	}
}
