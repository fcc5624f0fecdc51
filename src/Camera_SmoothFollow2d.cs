/*
 * Moves this object so the target sits at the main camera's viewport centre: StartFollowing jumps
 * there and stores the target, then FixedUpdate eases there each physics step.
 */
using UnityEngine;

public class Camera_SmoothFollow2d : MonoBehaviour {

	private Transform _target;
	public float dampTime = 0.15f;
	private Vector3 velocity = Vector3.zero;

	void FixedUpdate() 
	{
		if (_target)
		{
			Vector3 point = Camera.main.WorldToViewportPoint(_target.position);
			// World offset from the view centre, taken at the target's depth, to the target
			// itself.
			Vector3 delta = _target.position - Camera.main.ViewportToWorldPoint(new Vector3(0.5f, 0.5f, point.z));    
			Vector3 destination = transform.position + delta;
			transform.position = Vector3.SmoothDamp(transform.position, destination, ref velocity, dampTime);
		}
	}

	public void StartFollowing(Transform target)
	{
		Vector3 point = Camera.main.WorldToViewportPoint(target.position);
		Vector3 delta = target.position - Camera.main.ViewportToWorldPoint(new Vector3(0.5f, 0.5f, point.z));    
		Vector3 destination = transform.position + delta;
		transform.position = destination;

		_target = target;
	}
}
