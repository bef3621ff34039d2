using UnityEngine;

public class TextController : MonoBehaviour
{

	// Use this for initialization
	void Start () {
	
	}
	
	/// <summary>
	/// Hides this text when called by name, e.g. from an animation event.
	/// </summary>
	void EndText()
	{
		this.gameObject.SetActive (false);
	}

	// Update is called once per frame
	void Update () {
	
	}
}
