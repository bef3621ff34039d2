using UnityEngine;

/// <summary>
/// While enabled, keeps the camera behind and above the dog, looking at it.
/// </summary>
public class ThirdPersonCamera : MonoBehaviour {

	public Transform cameraTransform;
	public float distance = 7f;
	public float height = 3f;

	void Update () {
		cameraTransform.position = transform.position - transform.forward * distance + Vector3.up * height;
		cameraTransform.LookAt (transform.position);
	}
}
