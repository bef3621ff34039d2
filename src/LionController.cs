/*
 * Holds the lion's health, starting at 100, and its two bars.
 */
using UnityEngine;

public class LionController : MonoBehaviour {

	public GameObject healthBar;
	public GameObject EatingBar;
	public int LionCurrentHealth = 100;
}
