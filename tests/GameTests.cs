using System;
using System.IO;
using System.Linq;
using SWS;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Plays the example's scenes through the engine stand-in with the same commands a player types,
/// and checks what the player would see.
/// </summary>
public class GameTests {

	/// <summary>
	/// Replaced on every Load, so a log assertion only sees output written since the last scene was
	/// loaded.
	/// </summary>
	static StringWriter log;

	/// <summary>
	/// The level and lock values go into GameConstants directly. The saved values are written to
	/// PlayerPrefs only when above zero, so passing zero leaves the key absent after DeleteAll. All
	/// of this is set before Engine.Load, so the scene sees it as soon as it loads.
	/// </summary>
	static void Load (string scene, int levelNo = 0, int lockFrom = 0, int savedLevel = 0, int savedLockFrom = 0) {
		Scenes.Register ();
		Console.SetOut (log = new StringWriter ());
		PlayerPrefs.DeleteAll ();
		if (savedLevel > 0)
			PlayerPrefs.SetInt ("LevelNum", savedLevel);
		if (savedLockFrom > 0)
			PlayerPrefs.SetInt ("LockFrom", savedLockFrom);
		// Pause, time-up and complete panels leave the scale at 0, and a 0 carried over from an
		// earlier test would freeze this one.
		Time.timeScale = 1;
		GameConstants.levelNo = levelNo;
		GameConstants.LockFrom = lockFrom;
		Engine.Load (scene);
		Engine.Frame ();
	}

	static void Do (params string[] commands) { foreach (string c in commands) Program.Do (c); }
	static GameObject G (string name) { return Program.Find (name); }
	/// <summary>
	/// Uses activeInHierarchy, so a child of an inactive parent counts as off even when its own
	/// flag is set.
	/// </summary>
	static bool On (string name) { return G (name).activeInHierarchy; }
	static float Heading (string name) { return G (name).transform.eulerAngles.y; }
	static string Picture () { return G ("LevelPicture").GetComponent<Image> ().sprite.name; }

	/// <summary>
	/// Gives the compass heading from one object to another, measured from +z toward +x and kept in
	/// 0 to 360 to match eulerAngles.y. For example, a difference of (-1, 0, 0) gives Atan2 of -90
	/// degrees, and (-90 + 360) % 360 = 270.
	/// </summary>
	static float HeadingTo (string from, string to) {
		Vector3 way = G (to).transform.position - G (from).transform.position;
		return (MathF.Atan2 (way.x, way.z) * Mathf.Rad2Deg + 360) % 360;
	}

	// The waypoint event, the chase until the player has control, then the attack beside the criminal.
	static void Catch (string eventObject) {
		Do ("wait 1", "send Criminal initialAnim " + eventObject, "wait 7");
		AttackBesideCriminal ("0.5");
	}

	static void AttackBesideCriminal (string thenWait) {
		Vector3 p = G ("Criminal").transform.position;
		// Places the dog one unit toward -z from the criminal at ground height. Invariant
		// formatting keeps a '.' decimal separator whatever the machine's culture, so the move
		// command parses the same everywhere.
		Do (FormattableString.Invariant ($"move Dog {p.x} 0 {p.z - 1}"), "send GameController AttackButtonClick", "wait " + thenWait);
	}

	[Fact]
	public void StartOpensMainMenuAndInGameLoadingGoesToTheNamedScene () {
		Load ("StartLoading");
		Assert.Equal ("MainMenu", Engine.SceneName);
		// In-game loading passes through MASHInGameLoading for exactly one frame before the named
		// scene appears.
		MASHApplication.LoadLevel ("LevelSelection");
		Engine.Frame ();
		Assert.Equal ("MASHInGameLoading", Engine.SceneName);
		Engine.Frame ();
		Assert.Equal ("LevelSelection", Engine.SceneName);
	}

	[Fact]
	public void MainMenuButtonsReachTheAdHelperBackOnlyLogsAndTheDogSwings () {
		Load ("MainMenu");
		Do ("send MainMenu MoreAppsButtonClick", "send MainMenu RateUsButtonClick", "key Escape", "wait 0.1");
		Assert.Contains ("[ad] open more apps page", log.ToString ());
		Assert.Contains ("[ad] open rate us page", log.ToString ());
		Assert.Contains ("mainmenu Back", log.ToString ());
		Assert.Equal ("MainMenu", Engine.SceneName);
		// Samples the idle dog for 300 frames. Its heading ranges from about 60 to about 300, a
		// swing through 0 degrees. After the dog is set back to 0, three seconds later it has
		// turned to roughly 180.
		float[] headings = Enumerable.Range (0, 300).Select (i => { Engine.Frame (); return Heading ("Dog"); }).ToArray ();
		Assert.InRange (headings.Min (), 55, 65);
		Assert.InRange (headings.Max (), 295, 305);
		G ("Dog").transform.rotation = Quaternion.Euler (0, 0, 0);
		Do ("wait 3");
		Assert.InRange (Heading ("Dog"), 170, 190);
	}

	[Fact]
	public void SelectionOpensOnTheSavedLevelWithItsLocks () {
		Load ("LevelSelection");
		Assert.Equal ("Level0", Picture ());
		// Even with nothing saved, loading the selection writes LockFrom as 1, so only level 0 is
		// open.
		Assert.Equal (1, PlayerPrefs.GetInt ("LockFrom"));
		Assert.False (On ("LockIcon0"));
		Assert.True (On ("LockIcon1"));
		Assert.False (On ("Lock"));

		// Saved level 3 with LockFrom 5 opens on level 3 without the Lock overlay, because 3 is
		// below 5, while icon 5 stays locked.
		Load ("LevelSelection", savedLevel: 3, savedLockFrom: 5);
		Assert.Equal ("Level3", Picture ());
		Assert.Equal (3, GameConstants.levelNo);
		Assert.Equal (3, PlayerPrefs.GetInt ("LevelNum"));
		Assert.True (On ("Highlight3"));
		Assert.False (On ("Highlight0"));
		Assert.False (On ("Lock"));
		Assert.True (On ("LockIcon5"));
	}

	[Fact]
	public void LeftAndRightStopAtTheEndsAndALevelButtonSelects () {
		Load ("LevelSelection");
		Do ("send Selection LeftClick");
		Assert.Equal ("Level0", Picture ());
		// Twelve presses from level 0 stop at level 9, which is locked under the default LockFrom
		// of 1.
		for (int i = 0; i < 12; i++)
			Do ("send Selection RightClick");
		Assert.Equal ("Level9", Picture ());
		Assert.True (On ("Lock"));
		Do ("send Selection LevelBPressed 4");
		Assert.Equal ("Level4", Picture ());
		Assert.True (On ("Highlight4"));
		Assert.False (On ("Highlight0"));
		Assert.Equal (4, GameConstants.levelNo);
	}

	[Fact]
	public void PlayShowsTheLockDialogOrStartsTheLevelAndBackReturnsToTheMenu () {
		// With LockFrom 2, Play on level 2 only opens the dialog. Moving left to level 1 and
		// pressing Play shows Loading and, a moment later, GamePlay.
		Load ("LevelSelection", savedLockFrom: 2);
		Do ("send Selection LevelBPressed 2", "send Selection PlayClick", "wait 0.1");
		Assert.True (On ("LockDialog"));
		Assert.Equal ("LevelSelection", Engine.SceneName);
		Do ("send Selection OkUnlockDialog", "send Selection LeftClick", "send Selection PlayClick");
		Assert.False (On ("LockDialog"));
		Assert.True (On ("Loading"));
		Do ("wait 0.1");
		Assert.Equal ("GamePlay", Engine.SceneName);
		Assert.True (On ("Level1"));

		Load ("LevelSelection");
		Do ("send Selection BackClick", "wait 0.1");
		Assert.Equal ("MainMenu", Engine.SceneName);
		Load ("LevelSelection");
		Do ("key Escape");
		Assert.Equal ("MainMenu", Engine.SceneName);
	}

	[Theory]
	[InlineData (3, "BombLevelText")]
	[InlineData (4, "BagLevelText")]
	[InlineData (2, "AlarmLevelText")]
	public void GamePlayShowsOnlyTheChosenLevelAndBackGoesToSelection (int level, string text) {
		Load ("GamePlay", level);
		Do ("wait 0.2");
		// Exactly one of Level0 to Level5 is active, the one whose number was loaded.
		for (int i = 0; i < 6; i++)
			Assert.Equal (i == level, On ("Level" + i));
		foreach (string t in new[] { "BombLevelText", "BagLevelText", "AlarmLevelText" })
			Assert.Equal (t == text, On (t));
		Assert.False (On ("PausePanel") || On ("CompletePanel") || On ("TimeUpPanel") || On ("DogEyeCamera") || On ("Joystick"));
		Do ("key Escape");
		Assert.Equal ("LevelSelection", Engine.SceneName);
	}

	[Fact]
	public void InGameButtonsPauseResumeToggleTheCameraAndChangeScenes () {
		Load ("GamePlay", 4);
		Do ("send GameController PauseClick");
		Assert.True (On ("PausePanel"));
		Assert.Equal (0, Time.timeScale);
		Do ("send GameController ResumeClick");
		Assert.False (On ("PausePanel"));
		Assert.Equal (1, Time.timeScale);
		Do ("send GameController CameraClick");
		Assert.True (On ("DogEyeCamera"));
		Do ("send GameController CameraClick");
		Assert.False (On ("DogEyeCamera"));
		// Each Next adds one to the level, so two presses from level 4 reach 5, and Replay keeps
		// 5.
		Do ("send GameController NextClick", "wait 0.1", "send GameController NextClick", "wait 0.1");
		Assert.Equal (5, GameConstants.levelNo);
		Assert.True (On ("Level5"));
		Do ("send GameController ReplayClick", "wait 0.1");
		Assert.True (On ("Level5"));
		Do ("send GameController PauseClick", "send GameController HomeClick", "wait 0.1");
		Assert.Equal ("LevelSelection", Engine.SceneName);
		// Home from the paused state must also restore normal time, or the selection scene would
		// stay frozen.
		Assert.Equal (1, Time.timeScale);
	}

	[Fact]
	public void AttackCatchesTheCriminalOnlyWithinThreeUnits () {
		Load ("GamePlay", 0);
		// From the dog's starting spot, attacking sets its Attack bool but catches nothing. The
		// same attack after moving the dog to z 8.5 does catch.
		Do ("send GameController AttackButtonClick", "wait 0.5");
		Assert.True (G ("Dog").GetComponent<Animator> ().GetBool ("Attack"));
		Assert.False (G ("Criminal").GetComponent<Animator> ().GetBool ("DogCatchCriminal"));
		Do ("move Dog 0 0 8.5", "send GameController AttackButtonClick", "wait 0.5");
		Assert.True (G ("Criminal").GetComponent<Animator> ().GetBool ("DogCatchCriminal"));
		Assert.True (On ("FinishingCamera"));
	}

	[Fact]
	public void BombLevelPlaysFromThePlantToTheDefuse () {
		// Level 0 is finished with LockFrom already at 7 and leaves it at 7. In the next two
		// tests, finishing levels 1 and 2 raises it to 3 and 4.
		Load ("GamePlay", 0, lockFrom: 7);
		Do ("wait 1", "send Criminal initialAnim Train", "wait 2.1");
		Assert.True (On ("Bomb") && On ("Remote") && On ("BombImage"));
		Assert.True (G ("MainCamera").GetComponent<SoundController> ().TickAudioSource.isPlaying);
		Assert.False (On ("Joystick"));
		Do ("wait 4");
		Assert.True (On ("Joystick") && On ("GameButtons") && On ("HelpText3"));
		Assert.True (G ("Criminal").GetComponent<Animator> ().GetBool ("Run"));
		AttackBesideCriminal ("2.4");
		// Compared to three decimal places.
		Assert.Equal (-1.8f, G ("Criminal").transform.position.y, 3);
		Assert.True (On ("RemoteInDog"));
		Assert.False (On ("Remote"));
		Do ("wait 7");
		Assert.True (On ("GoBackText"));
		Assert.False (On ("FinishingCamera"));
		Do ("move Dog -9 0 -5", "wait 0.1");
		Assert.True (On ("BlackOut"));
		Do ("wait 2");
		Assert.True (On ("DefuseButton") && On ("SergeantCamera"));
		Assert.False (On ("RemoteInDog") || On ("Joystick"));
		// Exact string check: the dog has been placed at x -8 after the blackout.
		Assert.Equal ("(-8.00, 0.00, -5.00)", G ("Dog").transform.position.ToString ());
		// The defuse message carries the name of the button that was pressed.
		Do ("wait 2", "send GameController BombDiffuse DefuseButton", "wait 2.9");
		Assert.True (On ("DeactivationText"));
		Assert.Equal (Color.black.ToString (), G ("BombLight").GetComponent<Light> ().color.ToString ());
		Assert.False (On ("BombImage") || On ("CompletePanel"));
		// The complete panel appears only after a further 0.2 seconds, and then time is frozen.
		Do ("wait 0.2");
		Assert.True (On ("CompletePanel"));
		Assert.Equal (0, Time.timeScale);
		Assert.Equal (7, PlayerPrefs.GetInt ("LockFrom"));
	}

	[Fact]
	public void BagLevelPlaysFromTheSnatchToTheBagsExchanged () {
		Load ("GamePlay", 1, lockFrom: 2);
		Do ("wait 1", "send Criminal initialAnim Girl", "wait 3.1");
		Assert.True (On ("Bag"));
		Assert.False (On ("GirlBag"));
		Assert.True (G ("Girl").GetComponent<Animator> ().GetBool ("BagSnatched"));
		Do ("wait 2.5");
		Assert.True (On ("Joystick") && G ("Dog").GetComponent<ThirdPersonCamera> ().enabled);
		AttackBesideCriminal ("2.4");
		Assert.True (On ("BagInDog"));
		Assert.False (On ("Bag"));
		Do ("wait 7", "move Dog 7 0 -5", "wait 0.1");
		Assert.True (On ("BlackOut"));
		Assert.False (G ("Girl").GetComponent<Animator> ().GetBool ("BagSnatched"));
		Do ("wait 1");
		Assert.True (On ("GirlBag"));
		Assert.False (On ("BagInDog") || On ("BagImage") || On ("CompletePanel"));
		Do ("wait 2");
		Assert.True (On ("CompletePanel"));
		// Reads the saved file itself, so the new LockFrom has been written out and not just held
		// in memory.
		Assert.Contains ("LockFrom=3", File.ReadAllText (PlayerPrefs.path));
		Do ("send GameController HomeClick", "wait 0.1");
		Assert.False (On ("LockIcon2"));
		Assert.True (On ("LockIcon3"));
	}

	[Fact]
	public void AlarmLevelPlaysFromTheAlarmToTheCompletePanel () {
		Load ("GamePlay", 2, lockFrom: 3);
		Do ("wait 1", "send Criminal initialAnim SecurityLights");
		AudioSource alarm = G ("MainCamera").GetComponent<SoundController> ().DetectedAudioSource;
		Assert.True (alarm.isPlaying && alarm.loop);
		Assert.True (G ("SecurityLights").GetComponent<Animator> ().GetBool ("isSomethingWrong"));
		Assert.True (G ("Criminal").GetComponent<Animator> ().GetBool ("CriminalActivity"));
		Do ("wait 4.1");
		Assert.True (On ("Joystick") && On ("HelpText3"));
		AttackBesideCriminal ("0.5");
		Assert.True (On ("FinishingCamera"));
		Do ("wait 7");
		Assert.False (On ("FinishingCamera"));
		Assert.False (alarm.isPlaying);
		Assert.False (G ("SecurityLights").GetComponent<Animator> ().GetBool ("isSomethingWrong"));
		Assert.False (On ("CompletePanel"));
		Do ("wait 1");
		Assert.True (On ("CompletePanel"));
		Assert.Equal (0, Time.timeScale);
		Assert.Equal (4, PlayerPrefs.GetInt ("LockFrom"));
	}

	[Theory]
	[InlineData (0, "Train", "Sergeant", 9)]
	[InlineData (1, "Girl", "Girl", 9)]
	[InlineData (2, "SecurityLights", "Sergeant", 7)]
	public void ArrowFacesTheCriminalThenWhereTheCaseGoesHome (int level, string eventObject, string home, float controlBack) {
		Load ("GamePlay", level);
		Do ("wait 0.1");
		// xUnit's precision argument rounds both headings to one decimal place before comparing
		// them.
		Assert.Equal (HeadingTo ("Arrow", "Criminal"), Heading ("Arrow"), 1);
		Catch (eventObject);
		// Extra wait per case until the player has control again: 9 seconds for the train and the
		// girl, 7 for the security lights.
		Do ("wait " + controlBack);
		Assert.Equal (HeadingTo ("Arrow", home), Heading ("Arrow"), 1);
	}

	[Fact]
	public void TimerCountsDownFromTheLevelsTimeAndStopsTheGameOnceAtZero () {
		Load ("GamePlay", 0);
		Do ("wait 0.5");
		// Half a second into level 0 the timer shows 01:59, and AddBonusTime 30 moves it to 02:29.
		Assert.Equal ("01:59", G ("TimerText").GetComponent<Text> ().text);
		Do ("send Timer AddBonusTime 30", "wait 0.1");
		Assert.Equal ("02:29", G ("TimerText").GetComponent<Text> ().text);

		Load ("GamePlay", 1);
		// Level 1 is not yet over at 59.5 seconds and is over by 61.5. The fail ad is logged on
		// exactly one line, so the end triggers only once.
		Do ("wait 59.5");
		Assert.False (On ("TimeUpPanel"));
		Do ("wait 2");
		Assert.True (On ("TimeUpPanel"));
		Assert.Equal (0, Time.timeScale);
		Assert.Single (log.ToString ().Split ('\n'), l => l.Contains ("[ad] game fail screen ad"));
	}

	[Fact]
	public void UIHandlerEatsTakesDamageEndsTheGameAndLoadsTheGamesScenes () {
		Load ("GamePlay", 1);
		Assert.False (On ("FrontCamera"));
		LionController lion = G ("Lion").GetComponent<LionController> ();
		Animator health = G ("HealthBar").GetComponent<Animator> ();
		// Starting from 70, one full eat gives 90 and the next gives 100.
		lion.LionCurrentHealth = 70;
		// Letting go of the button stops the fill, and the next press fills at the same speed.
		Do ("send UIHandler EatButtonPress", "wait 0.5", "send UIHandler EatButtonPressedUI false", "wait 1");
		Assert.InRange (G ("EatingBar").transform.localScale.x, 0.1f, 0.3f);
		Do ("send UIHandler EatButtonPress", "wait 1");
		Assert.InRange (G ("EatingBar").transform.localScale.x, 0.3f, 0.6f);
		Do ("wait 1.3");
		Assert.Equal (90, lion.LionCurrentHealth);
		Do ("send UIHandler EatButtonPress", "wait 2.3");
		Assert.Equal (100, lion.LionCurrentHealth);
		// DoDamage raises the health bar alarm, and after about two seconds the bar is back to
		// Idle with the alarm off.
		Do ("wait 2", "send UIHandler DoDamage");
		Assert.True (health.GetBool ("HelthBarAlarm"));
		Do ("wait 2.1");
		Assert.True (health.GetBool ("Idle") && !health.GetBool ("HelthBarAlarm"));
		Do ("send UIHandler SwitchCamera");
		Assert.True (On ("FrontCamera"));
		// Game over and complete freeze time after their delays; retry and next load their scenes.
		foreach (var (end, delay, button, scene) in new[] { ("GameOver", "1.9", "RetryButtonClick", "GamePlay"),
			("Gamecomplete", "2.9", "NextButtonClick", "LevelSelection") }) {
			// Time still runs at the listed delay and is frozen 0.2 seconds later. That is between
			// 1.9 and 2.1 seconds for game over, and between 2.9 and 3.1 for complete.
			Do ("send UIHandler " + end, "wait " + delay);
			Assert.Equal (1, Time.timeScale);
			Do ("wait 0.2");
			Assert.Equal (0, Time.timeScale);
			Do ("send UIHandler " + button, "wait 0.1");
			Assert.Equal (scene, Engine.SceneName);
		}
		Load ("GamePlay", 1);
		Do ("send UIHandler HomeButtonClick", "wait 0.1");
		Assert.Equal ("LevelSelection", Engine.SceneName);
	}

	[Fact]
	public void CameraInputDemoWaitsForUpWithItsInfoBox () {
		Load ("CameraInputDemo");
		Do ("wait 1");
		Assert.Equal (0, G ("Walker").transform.position.z);
		// GUI.DrawnBy lists what the walker drew in GUI calls. The welcome box is shown while the
		// walker stands still and is gone once it moves.
		Assert.Contains ("label Welcome to this customized input example", GUI.DrawnBy (G ("Walker")));
		Do ("key UpArrow", "wait 1");
		Assert.True (G ("Walker").transform.position.z > 4);
		Assert.Empty (GUI.DrawnBy (G ("Walker")));
		// The text after the method name is passed as the message's argument, so the info box
		// shows it.
		Do ("send Walker ShowInformation Going up", "send Walker Pause", "wait 0.1");
		Assert.Contains ("label Going up", GUI.DrawnBy (G ("Walker")));
	}

	[Fact]
	public void WaypointMessagesDoWhatTheySay () {
		Load ("GamePlay", 0);
		// SetDestination takes an object name, and 3.5 seconds later the criminal is within 0.1 of
		// it at speed 4. Four seconds on, its speed has dropped to 1.5.
		Do ("wait 1", "send Criminal initialAnim Train", "send Criminal SetDestination Arrow", "wait 3.5");
		NavMeshAgent agent = G ("Criminal").GetComponent<NavMeshAgent> ();
		Assert.True (Vector3.Distance (G ("Criminal").transform.position, G ("Arrow").transform.position) < 0.1f);
		Assert.Equal (4, agent.speed);
		Do ("wait 4");
		Assert.Equal (1.5f, agent.speed);
		Assert.False (G ("Criminal").GetComponent<navMove> ().isPaused);

		// ActivateForTime keeps the bomb on at 5.9 seconds and turns it off by 6.1.
		Do ("send Criminal ActivateForTime Bomb", "wait 5.9");
		Assert.True (On ("Bomb"));
		Do ("wait 0.2");
		Assert.False (On ("Bomb"));
		// Each message is checked against its one effect: heading 90, spline speed 3, both train
		// door animations, the inner camera on and the help text hidden.
		Do ("send Criminal RotateSprite 90", "send Criminal SetSpeed 3", "send Criminal Waitforgate Train",
			"send Criminal TrainInnerCameraFunction", "send HelpText1 EndText");
		Assert.Equal (90, Heading ("Criminal"), 1);
		Assert.Equal (3, G ("Criminal").GetComponent<splineMove> ().speed);
		Assert.Equal ("TrainDoorLeftAnim", G ("TrainLeftDoor").animation.playing);
		Assert.Equal ("TrainDoorRightAnim", G ("TrainRightDoor").animation.playing);
		Assert.True (On ("TrainInnerCamera"));
		Assert.False (On ("HelpText1"));
	}
}
