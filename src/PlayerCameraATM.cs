using UnityEngine;

public class PlayerCameraATM : MonoBehaviour {

	public static float _distance;
	public static float _height;

	// Stays _distance behind the truck's heading and _height above it, looking at it.
	void LateUpdate ()
	{
		Transform target = GameObject.FindWithTag("Player").transform;
		float angle = target.eulerAngles.y * Mathf.Deg2Rad;
		transform.position = target.position + new Vector3(-Mathf.Sin(angle) * _distance, _height, -Mathf.Cos(angle) * _distance);
		transform.LookAt(target);
	}
}
