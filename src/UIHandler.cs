/*
 * Handles the on-screen buttons of a lion level. Each handler plays its sound and forwards
 * movement, jump, attack and eat commands to the ThirdPersonController, and the eat button drives
 * a timed eating bar that restores health on LionController. Start creates an AudioSource only for
 * each clip that is assigned, so a handler whose clip is unset has no source to play. End, pause
 * and menu handlers stop or restore play through Time.timeScale and load scenes by name.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIHandler : MonoBehaviour {

	public ThirdPersonController player;
	public LionController lionController;

	public bool EatButtonPressed;
	public GameObject EatButton, ShiftButton;
	Color ButtonColor;
	GameObject damage;

	public Camera mainCamera;
	public Camera frontCamera;

	AudioSource ButtonAudioSource;
	public AudioClip ButtonAudioClip;
	AudioSource lionDeathAudioSource;
	public AudioClip lionDeathAudioClip;
	AudioSource lionJumpAudioSource;
	public AudioClip lionJumpAudioClip;
	AudioSource lionHitAudioSource;
	public AudioClip lionHitAudioClip;
	AudioSource lionAttackAudioSource;
	public AudioClip lionAttackAudioClip;

	public GameObject PausedController;
	public GameObject GameoverController;
	public GameObject GamecompleteController;

	// Use this for initialization
	void Start () {
	
		if (ButtonAudioClip) {
			ButtonAudioSource = GameConstants.CreateAudioSource (ButtonAudioClip, gameObject);
		}
		if (lionDeathAudioClip) {
			lionDeathAudioSource = GameConstants.CreateAudioSource (lionDeathAudioClip, gameObject);
			lionDeathAudioSource.volume = 0.3f;
		}
		if (lionAttackAudioClip) {
			lionAttackAudioSource = GameConstants.CreateAudioSource (lionAttackAudioClip, gameObject);
		}
		if (lionJumpAudioClip) {
			lionJumpAudioSource = GameConstants.CreateAudioSource (lionJumpAudioClip, gameObject);
			lionJumpAudioSource.volume = 0.5f;
		}
		if (lionHitAudioClip) {
			lionHitAudioSource = GameConstants.CreateAudioSource (lionHitAudioClip, gameObject);
		}

		// The front camera starts hidden, and SwitchCamera flips it on and off from here.
		frontCamera.GetComponent<Camera> ().gameObject.SetActive (false);

	}

	public void DoDamage(){
		lionHitAudioSource.volume = 0.1f;
		lionHitAudioSource.Play ();
		lionController.healthBar.GetComponent<Animator>().SetBool ("Idle",false);
		lionController.healthBar.GetComponent<Animator>().SetBool ("HelthBarAlarm",true);
		// The health bar alarm runs for two seconds of scaled time, then returnAnimation puts the
		// animator back to Idle.
		Invoke ("returnAnimation",2f);
	}

	void returnAnimation(){
		lionController.healthBar.GetComponent<Animator>().SetBool ("Idle",true);
		lionController.healthBar.GetComponent<Animator>().SetBool ("HelthBarAlarm",false);
	}

	void Update () {
		// While eating, the bar's x scale is checked each frame. Once it passes 1, the fill is
		// stopped and health is restored once.
		if (EatButtonPressed) {
			if (lionController.EatingBar.transform.localScale.x <= 1) {
				Debug.Log ("Eating .....");
			} else {
				EatButtonPressed = false;
				CancelInvoke ("EatingBarFilling");
				Debug.Log ("Eating .....Done");
				// Example: health 90 becomes 110 and is capped to 100, while health above 100 gets
				// nothing.
				if (lionController.LionCurrentHealth <= 100) {
					lionController.LionCurrentHealth = lionController.LionCurrentHealth + 20;
					lionController.healthBar.GetComponent<Animator>().SetBool ("Idle",false);
					lionController.healthBar.GetComponent<Animator>().SetBool ("HelthBarAlarm",true);
					Invoke ("returnAnimation",2f);
					if (lionController.LionCurrentHealth > 100) {
						lionController.LionCurrentHealth = 100;
					}
				}
			}
		}
	}

	void EatingBarFilling () {
		// Adds 0.01 per tick. With the 0.02-second repeat set in EatButtonPress, a bar starting at
		// 0 passes 1 after about 100 ticks, roughly two seconds.
		lionController.EatingBar.transform.localScale = new Vector3 (lionController.EatingBar.transform.localScale.x + 0.01f, 1, 1);
	}

	public void EatButtonPress () {
		// A new eat is ignored while one is in progress. A fresh one resets the bar to 0 and
		// starts filling after 0.1 seconds.
		if (!EatButtonPressed) {
			EatButtonPressed = true;
			lionController.EatingBar.transform.localScale = new Vector3 (0, 1, 1);
			InvokeRepeating ("EatingBarFilling", 0.1f, 0.02f);
		}
	}

	public void EatButtonPressedUI (bool value) {
		// Releasing the button (false) stops the fill and leaves the bar at its current scale, so
		// Update no longer checks it. Setting true here does not start a fill by itself.
		EatButtonPressed = value;
		if (EatButtonPressed) {
			Debug.Log ("Button Pressing ..." + value);
		} else {
			Debug.Log ("Button Pressing ..." + value);
			CancelInvoke ("EatingBarFilling");
		}
	}

	public void ShiftButtonClick(){
		ButtonAudioSource.Play ();
		player.walking = !player.walking;
		Debug.Log ("Shift button ...");
	}

	public void JumpButtonClick(){
		player.isJumping = true;
		lionJumpAudioSource.Play ();
		Debug.Log ("Jump button ...");
	}

	public void AttackButtonClick(){
		lionAttackAudioSource.Play ();
		player.DogAttackStart ();
		Debug.Log ("Attack button ...");
	}

	public void EatButtonClick(){
		ButtonAudioSource.Play ();
		player.LionEatStart ();
		Debug.Log ("Eat button ...");
	}

	public void PauseButtonClick(){
		ButtonAudioSource.Play ();
		// Freezes time only; no pause panel is shown here, while ResumeButtonClick hides
		// PausedController.
		Time.timeScale = 0f;
	}
	public void Gamecomplete(){
		// The three-second delay uses scaled time, after which GamecompleteDone freezes the game.
		Invoke ("GamecompleteDone", 3f);
	}
	void GamecompleteDone(){
		Time.timeScale = 0f;
	}
	public void GameOver(){
		lionDeathAudioSource.Play ();
		// The death sound plays at once, and the fail ad and freeze follow two seconds later.
		Invoke ("GameOverDone", 2f);
		Debug.Log ("GameOverDone ...");
	}
	void GameOverDone(){
		AdInitializer.ShowGameFaillScreenAdd ();
		Time.timeScale = 0f;
	}

	public void HomeButtonClick(){
		ButtonAudioSource.Play ();
		// timeScale is reset before loading because it is global and would otherwise keep the next
		// scene frozen.
		Time.timeScale = 1f;
		Application.LoadLevel ("LevelSelection");
	}
	public void ResumeButtonClick(){
		ButtonAudioSource.Play ();
		Time.timeScale = 1f;
		PausedController.SetActive (false);
		Debug.Log ("ResumeButtonClick ...");
	}
	public void RetryButtonClick(){
		ButtonAudioSource.Play ();
		Time.timeScale = 1f;
		Application.LoadLevel ("GamePlay");
		Debug.Log ("RetryButtonClick ...");
	}
	public void NextButtonClick(){
		ButtonAudioSource.Play ();
		Time.timeScale = 1f;
		Application.LoadLevel ("LevelSelection");
		Debug.Log ("NextButtonClick ...");
	}
	public void SwitchCamera(){

		ButtonAudioSource.Play ();

		if (frontCamera.GetComponent<Camera> ().gameObject.activeSelf) {
			frontCamera.GetComponent<Camera> ().gameObject.SetActive (false);
		} else {
			frontCamera.GetComponent<Camera> ().gameObject.SetActive (true);
		}
	}
}
