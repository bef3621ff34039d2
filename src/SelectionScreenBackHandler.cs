using UnityEngine;

public class SelectionScreenBackHandler : MonoBehaviour {

    public string MainMenuSceneName = "MainMenu";

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Debug.Log("selectionscene Back1 ");
            Application.LoadLevel(MainMenuSceneName);
            // The ad is requested after the main menu load is started.
            AdInitializer.ShowRandomIntertetial();
            Debug.Log("selectionscene Back 2");
        }

    }

}
