using UnityEngine;

public class MASHStartLoading : MonoBehaviour {

    public string SceneToLoad = "MainMenu";
	// Use this for initialization
	void Start () {
        // Opens the first scene right away, MainMenu by default.
        Application.LoadLevel(SceneToLoad);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
