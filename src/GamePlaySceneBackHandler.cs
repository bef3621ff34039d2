using UnityEngine;

public class GamePlaySceneBackHandler : MonoBehaviour {

	public string SelectionSceneName = "LevelSelection";

	// Use this for initialization
	void Start () {
		AdInitializer.HideBannerView ();
	}
	
	// Update is called once per frame
	void Update () {

		// On Android, the Back key reports as Escape.
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			Debug.Log ("GamePlay Back");
			// LoadLevel finishes the switch at the end of the frame, so the ad call below it still
			// runs.
			Application.LoadLevel(SelectionSceneName);
			AdInitializer.ShowRandomIntertetial ();
			Debug.Log ("GamePlay Back 2");
		}
	}
}
