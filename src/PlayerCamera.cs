using UnityEngine;

public class PlayerCamera : MonoBehaviour {

	public static float _distance;
	public static float _height;
	private float angle;

	void Start ()
	{
		angle = transform.eulerAngles.y * Mathf.Deg2Rad;
	}

	// Keeps the direction it started with, _distance back and _height above the truck.
	void LateUpdate ()
	{
		Transform target = GameObject.FindWithTag("Player").transform;
		transform.position = target.position + new Vector3(-Mathf.Sin(angle) * _distance, _height, -Mathf.Cos(angle) * _distance);
		transform.LookAt(target);
	}
}
