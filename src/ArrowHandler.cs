/*
 * Points this object, each frame, at the object tagged Criminal, turning only about the vertical
 * axis. Once the level's receiver on that object reports the criminal caught, it points at a cop
 * or girl marker instead. Start caches whichever receivers the criminal carries, and Update reads
 * their isDogCatchCriminal flag.
 */
using UnityEngine;

public class ArrowHandler : MonoBehaviour {

	public Transform Target;
	MelnovelMessageReceiver MelnovelScriptHandler;
	VincentMessageReceiver VincentScriptHandler;
	Level1MessageReceiver Level1MessageHandler;

	public Transform CopTarget;
	public Transform GirlTarget;

	// Use this for initialization
	void Start () {
	
		// Needs an active object tagged Criminal in the scene when Start runs. The lookup is done
		// only here, not repeated later.
		Target = GameObject.FindGameObjectWithTag ("Criminal").transform;

		if (Target.GetComponent<Level1MessageReceiver> ()) {
			Level1MessageHandler = Target.GetComponent<Level1MessageReceiver> ();
		}
		if (Target.GetComponent<MelnovelMessageReceiver> ()) {
			MelnovelScriptHandler = Target.GetComponent<MelnovelMessageReceiver> ();
		}
		if (Target.GetComponent<VincentMessageReceiver> ()) {
			VincentScriptHandler = Target.GetComponent<VincentMessageReceiver> ();
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (Target != null) {
			
			if (MelnovelScriptHandler != null) {
				if (!MelnovelScriptHandler.isDogCatchCriminal) {
					Vector3 newTargetPos = Target.position;
					// The target's height is replaced with the arrow's own y, so LookAt yields a
					// pure yaw and the arrow never tilts up or down.
					transform.LookAt (new Vector3 (newTargetPos.x, transform.position.y, newTargetPos.z));
				} else {
					Vector3 copTarget = CopTarget.position;
					transform.LookAt (new Vector3 (copTarget.x, transform.position.y, copTarget.z));
				}
			}
	
			if (VincentScriptHandler != null) {
				if (!VincentScriptHandler.isDogCatchCriminal) {
					Vector3 newTargetPos = Target.position;
					transform.LookAt (new Vector3 (newTargetPos.x, transform.position.y, newTargetPos.z));
				} else {
					Vector3 girlTarget = GirlTarget.position;
					transform.LookAt (new Vector3 (girlTarget.x, transform.position.y, girlTarget.z));
				}
			}
			// When the criminal carries more than one receiver, each block calls LookAt in turn,
			// and this last one decides the final heading.
			if (Level1MessageHandler != null) {
				if (!Level1MessageHandler.isDogCatchCriminal) {
					Vector3 newTargetPos = Target.position;
					transform.LookAt (new Vector3 (newTargetPos.x, transform.position.y, newTargetPos.z));
				} else {
					Vector3 copTarget = CopTarget.position;
					transform.LookAt (new Vector3 (copTarget.x, transform.position.y, copTarget.z));
				}
			}
		}
	}
}
