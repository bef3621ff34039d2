using UnityEngine;
using SWS;

public class CameraInputDemo : MonoBehaviour
{
    #region Fields & Properties

    // scripts
    private splineMove myMove;
    //strings
    public string infoText = "Welcome to this customized input example";
    #endregion

    #region Implementation
    void Start()
    {
        myMove = this.gameObject.GetComponent<splineMove>();
        // move splineMove to initial position
        myMove.StartMove();
        myMove.Pause();
    }

    
	void Update ()
	{
	    // check if splineMove is paused , resume if up key is pressed
	    if (myMove.tween != null &&
	        myMove.tween.isPaused &&
            Input.GetKeyDown(KeyCode.UpArrow))
	    {
	        myMove.Resume();
	    }
	}
    ////////////////////////////////////////////////////////////
    // simple gui
    // 
    void OnGUI()
    {
        // The info box shows only while paused or before the tween exists.
        if (myMove.tween != null && !myMove.tween.isPaused)
            return;

        
        
        GUI.Box(new Rect(Screen.width - 150, Screen.height / 2, 150, 100), string.Empty);
        Rect myRect = new Rect(Screen.width - 130, Screen.height / 2 + 10, 110, 90);
        GUI.Label(myRect, infoText);
    }
    
    // change the info text
    public void ShowInformation(string text)
    {
        infoText = text;
    }
    #endregion
}
