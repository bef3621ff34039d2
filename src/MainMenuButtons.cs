using UnityEngine;

public class MainMenuButtons : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	public void  MoreAppsButtonClick()
	{
		// Both buttons hand off to the ad helper.
		AdInitializer.MoreAppsButtonPress();		//more apps button handling
	}

	public void RateUsButtonClick()
	{
		AdInitializer.RateUsButtonPress();
	}
	// Update is called once per frame
	void Update () {
	
	}
}
