using UnityEngine;

public class DogRotation : MonoBehaviour {

	public float rotSpeed = 60f;
	
	// Update is called once per frame
	void Update () {

		// rotation.y is a quaternion component, not an angle in degrees.
		if( transform.rotation.y < 0.5 ){
			rotSpeed = - rotSpeed;
		}
		transform.Rotate(0,rotSpeed * Time.deltaTime,0);

	}
}
