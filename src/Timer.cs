/*
 * Counts seconds down each frame and shows them in TimerText as minutes and seconds. At zero it
 * freezes time, shows TimeUpController and requests the game-over ad.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class Timer : MonoBehaviour {

	public Text TimerText;
	public float seconds = 60;
	public GameObject TimeUpController;

	// Use this for initialization
	void Start()
	{
		TimeUpController.SetActive (false);
	}
	// Update is called once per frame
	void Update () {

		
		if(seconds>0)		//count down
		{
            seconds -= Time.deltaTime;
            // For example, 75.4 seconds becomes a span of 1 minute 15 seconds and shows "01:15".
            TimeSpan span = TimeSpan.FromSeconds(seconds);
            string timeString = String.Format("{0:D2}:{1:D2}", span.Minutes, span.Seconds);
            TimerText.text = timeString;
        }
		
		else if (!TimeUpController.activeSelf)
		{
            Time.timeScale = 0;
            TimeUpController.SetActive(true);
            AdInitializer.ShowGameFaillScreenAdd();     //showing game over advertisement
        }
	}

	/// <summary>
	/// Adds to the remaining seconds; after time-up has fired it does not restart the countdown
	/// display by itself.
	/// </summary>
	public void AddBonusTime(float bonusTime)
	{
		seconds+=bonusTime;
	}
}
