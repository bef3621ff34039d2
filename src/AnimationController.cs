using UnityEngine;

/// <summary>
/// While enabled, keeps the criminal's run animation on.
/// </summary>
public class AnimationController : MonoBehaviour {

	void Update () {
		GetComponentInChildren<Animator> ().SetBool ("Run", true);
	}
}
