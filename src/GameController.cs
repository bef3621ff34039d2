/*
 * Runs one gameplay level. Start shows the level object chosen by GameConstants.levelNo, finds the
 * dog, the criminal and the sound source by tag, and picks which level receiver on the criminal
 * drives the level. UI buttons call the public handlers, which play a click and forward attacks to
 * that receiver. BombDiffuse and GameComplete end the level, unlock the next one and freeze time.
 * Pause and end screens stop play with Time.timeScale 0, and every handler that leaves them sets
 * it back to 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameController : MonoBehaviour {

	public ThirdPersonController player;
	public GameObject Target;
	[HideInInspector]
	public GameObject Dog;

	VincentMessageReceiver VincentScriptHandler;
	MelnovelMessageReceiver MelnovelScriptHandler;
	Level1MessageReceiver Level1MessageHandler;

	public GameObject PauseController;
	GameObject EyeCamera;
	bool isSelectedCamera = false;

	public GameObject[] LevelArr;
	public GameObject[] LevelArrtext;


	public SoundController SoundMaster;

	public GameObject GameCompleteController;

	// Use this for initialization
	void Start () {

		AdInitializer.ShowGameCompleteScreenAdd ();

		InitLevels ();

		// FindGameObjectWithTag only finds active objects, so the eye camera is looked up before
		// it is hidden and is kept in EyeCamera for CameraClick to toggle.
		if (GameObject.FindGameObjectWithTag ("DogEyeCamera")) {
			EyeCamera = GameObject.FindGameObjectWithTag ("DogEyeCamera");
			EyeCamera.SetActive (false);
		}

		Dog = GameObject.FindGameObjectWithTag ("Player");
		player = Dog.GetComponent<ThirdPersonController>();
		Target = GameObject.FindGameObjectWithTag ("Criminal");
		if (GameObject.FindGameObjectWithTag ("MainCamera")) {
			SoundMaster = GameObject.FindGameObjectWithTag ("MainCamera").GetComponent<SoundController> ();
		}
		Debug.Log ("Criminal is = " + Target);
		// The receiver type on the criminal picks the level text: index 0 for Melnovel, 1 for
		// Vincent, 2 for Level1. LevelArrtext needs at least three entries.
		if (Target.GetComponent<VincentMessageReceiver> ()) {
			VincentScriptHandler = Target.GetComponent<VincentMessageReceiver> ();
			LevelArrtext [0].SetActive (false);
			LevelArrtext [1].SetActive (true);
			LevelArrtext [2].SetActive (false);
		}
		if (Target.GetComponent<Level1MessageReceiver> ()) {
			Level1MessageHandler = Target.GetComponent<Level1MessageReceiver> ();
			LevelArrtext [0].SetActive (false);
			LevelArrtext [1].SetActive (false);
			LevelArrtext [2].SetActive (true);

			Debug.Log ("level..........");
		}
		if (Target.GetComponent<MelnovelMessageReceiver> ()) {
			MelnovelScriptHandler = Target.GetComponent<MelnovelMessageReceiver> ();
			MelnovelScriptHandler.Bomblight.color = Color.red;
			LevelArrtext [0].SetActive (true);
			LevelArrtext [1].SetActive (false);
			LevelArrtext [2].SetActive (false);
		}

		GameCompleteController.SetActive (false);
		PauseController.SetActive (false);
	}

	void InitLevels () {
		// Exactly one entry stays active, the one at index levelNo. If levelNo is out of range,
		// all of them are hidden.
		for (int i=0; i<LevelArr.Length; i++) {
			if (i == GameConstants.levelNo) {
				LevelArr [i].SetActive (true);
			} else {
				LevelArr [i].SetActive (false);
			}
		}
	}

	public void BombDiffuse (GameObject BombObj) {

		SoundMaster.ButtonAudioSource.Play ();
		Debug.Log (BombObj.name);
		BombObj.GetComponent<Image> ().color = Color.black;
		BombObj.GetComponent<Animator> ().enabled = false;

		if (MelnovelScriptHandler != null) {
			MelnovelScriptHandler.BombImage.SetActive (false);
			MelnovelScriptHandler.Bomblight.color = Color.black;
		}

		// Invoke runs on scaled time, so the three-second wait before GameComplete stretches while
		// the game is paused.
		Invoke ("GameComplete",3f);
	}

	public void AttackButtonClick(){
		SoundMaster.ButtonAudioSource.Play ();
		Debug.Log ("Attack ........ ");
		player.DogAttackStart ();
		float distance = Vector3.Distance (Target.transform.position, Dog.transform.position);
		Debug.Log ("Distance is "+distance);
		// The attack animation plays on every click, but the criminal's receiver is told only when
		// the two objects are under 3 units apart.
		if (distance < 3f) {
			if (VincentScriptHandler != null) {
				VincentScriptHandler.DogAttacked ();
			}
			if (MelnovelScriptHandler != null) {
				MelnovelScriptHandler.DogAttacked ();
			}
			if (Level1MessageHandler != null) {
				Level1MessageHandler.DogAttacked ();
			}
		
		}
		Debug.Log ("Attack button ...");
	}

	void Update () {

	}

	public void GameComplete () {
		Debug.Log ("Task Completed ....");
		// Completing the last open level unlocks one more, capped at 7, and saves it to
		// PlayerPrefs so it lasts between sessions.
		if (GameConstants.levelNo + 1 == GameConstants.LockFrom) {
			GameConstants.LockFrom++;
		}
		if (GameConstants.LockFrom >= 7) {
			GameConstants.LockFrom = 7;
		}
		PlayerPrefs.SetInt("LockFrom",GameConstants.LockFrom);
		GameCompleteController.SetActive (true);
		// Time stays stopped until one of the button handlers below restores timeScale to 1.
		Time.timeScale = 0;
		AdInitializer.ShowGameCompleteScreenAdd ();
	}

	public void CameraClick () {
		SoundMaster.ButtonAudioSource.Play ();
		// The toggle starts false to match the eye camera being hidden in Start.
		isSelectedCamera = !isSelectedCamera;

		if (isSelectedCamera) {
			EyeCamera.SetActive (true);
		} else {
			EyeCamera.SetActive (false);
		}
	}

	public void PauseClick () {
		AdMediator.showInterstitial ();
		SoundMaster.ButtonAudioSource.Play ();
		PauseController.SetActive (true);
		Time.timeScale = 0;
	}

	public void ResumeClick () {
		SoundMaster.ButtonAudioSource.Play ();
		Time.timeScale = 1;
		PauseController.SetActive (false);
	}

	public void HomeClick () {
		SoundMaster.ButtonAudioSource.Play ();
		Time.timeScale = 1;
		Application.LoadLevel ("LevelSelection");
	}

	public void ReplayClick () {
		SoundMaster.ButtonAudioSource.Play ();
		Time.timeScale = 1;
		Application.LoadLevel ("GamePlay");
	}

	public void NextClick () {
		SoundMaster.ButtonAudioSource.Play ();
		Time.timeScale = 1;
		// levelNo stays at most 5, so Next on the last level reloads that same level.
		GameConstants.levelNo++;
		if (GameConstants.levelNo > 5) {
			GameConstants.levelNo = 5;
		}
		Application.LoadLevel ("GamePlay");
	}
}
