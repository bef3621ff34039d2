// Stand-in for the outside on-screen joystick package: only the flag the game sets.
using UnityEngine;

public class CNJoystick : MonoBehaviour {
	public bool IsCurrentlyTweaking;
}
