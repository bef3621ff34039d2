using UnityEngine;

public class MASHInGameLoading : MonoBehaviour {

	// Use this for initialization
	void Start () {
        // Reads the name left by MASHApplication.LoadLevel.
        Application.LoadLevel(PlayerPrefs.GetString("MASHSceneToLoadName"));
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
