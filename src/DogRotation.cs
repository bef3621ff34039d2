using UnityEngine;

public class DogRotation : MonoBehaviour {

	public float rotSpeed = 60f;
	
	// Update is called once per frame
	void Update () {

		// Turns back at 60 and 300 degrees, only while heading out of that range, so the dog
		// sweeps between them from any start.
		float angle = transform.eulerAngles.y;
		if( (angle < 60 && rotSpeed < 0) || (angle > 300 && rotSpeed > 0) ){
			rotSpeed = - rotSpeed;
		}
		transform.Rotate(0,rotSpeed * Time.deltaTime,0);

	}
}
