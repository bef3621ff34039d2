using UnityEngine;

/// <summary>
/// The girl whose bag is snatched: her Animator shows her upset until the bag comes back.
/// </summary>
public class StandingGirlController : MonoBehaviour {

	public void BagSnatched () {
		GetComponentInChildren<Animator> ().SetBool ("BagSnatched", true);
	}

	public void BagReturned () {
		GetComponentInChildren<Animator> ().SetBool ("BagSnatched", false);
	}
}
