using UnityEngine;

/// <summary>
/// The dog's controller: the buttons switch walking and jumping and start its attack and eat
/// animations.
/// </summary>
public class ThirdPersonController : MonoBehaviour {

	public bool walking;
	public bool isJumping;

	public void DogAttackStart () {
		GetComponent<Animator> ().SetBool ("Attack", true);
	}

	public void LionEatStart () {
		GetComponent<Animator> ().SetBool ("Eat", true);
	}
}
