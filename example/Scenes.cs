/*
 * Builds every scene in code and registers each builder with Engine under its scene name, so that
 * loading that name runs it. Make is the constructor under everything else: it names, tags, places
 * and parents an object, and Text and Clip wrap it. GamePlay first makes the objects its six
 * levels share: the dog, joystick, hint texts, panels, timer and main camera. It then builds each
 * level with its own criminal, message receiver and the pieces its kind needs, hands every
 * receiver the shared objects, and ends with the lion's UIHandler.
 */
using UnityEngine;
using UnityEngine.UI;
using SWS;

/// <summary>
/// The engine's part that scene files play in Unity: each scene's objects, built in code under the
/// names that the scripts load, with only the components and inspector values that the scripts
/// look up or use.
/// </summary>
public static class Scenes {

	public static void Register () {
		// Both loading scenes hold just a loader script on an object named Loader.
		Engine.AddScene ("StartLoading", () => Make ("Loader").AddComponent<MASHStartLoading> ());
		Engine.AddScene ("MASHInGameLoading", () => Make ("Loader").AddComponent<MASHInGameLoading> ());
		Engine.AddScene ("MainMenu", MainMenu);
		Engine.AddScene ("LevelSelection", LevelSelection);
		Engine.AddScene ("GamePlay", GamePlay);
		Engine.AddScene ("CameraInputDemo", CameraInputDemo);
	}

	/// <summary>
	/// Objects sit at height 0, with x and z placing them on the ground, so Make ("DogPosition",
	/// level, -8, -5) lands at (-8, 0, -5) under the level. With no parent the object stays at the
	/// scene's top.
	/// </summary>
	static GameObject Make (string name, GameObject parent = null, float x = 0, float z = 0, string tag = "Untagged") {
		GameObject o = new GameObject (name);
		o.tag = tag;
		o.transform.position = new Vector3 (x, 0, z);
		if (parent)
			o.transform.parent = parent.transform;
		return o;
	}

	static GameObject Text (string name, string text) {
		GameObject o = Make (name);
		o.AddComponent<Text> ().text = text;
		return o;
	}

	/// <summary>
	/// A clip carrying only its name, which Program's show prints for a playing source.
	/// </summary>
	static AudioClip Clip (string name) { return new AudioClip { name = name }; }

	static void MainMenu () {
		GameObject menu = Make ("MainMenu");
		menu.AddComponent<MainMenuButtons> ();
		menu.AddComponent<MainMenuBackHandler> ();
		// Turned to face the player, so that it swings to either side.
		Make ("Dog").AddComponent<DogRotation> ().transform.rotation = Quaternion.Euler (0, 180, 0);
	}

	/// <summary>
	/// The main camera also carries the SoundController, so each scene that calls this gets one
	/// camera tagged MainCamera with the button click set. GamePlay adds its other clips
	/// afterwards.
	/// </summary>
	static SoundController Sounds () {
		GameObject camera = Make ("MainCamera", tag: "MainCamera");
		camera.AddComponent<Camera> ();
		SoundController sounds = camera.AddComponent<SoundController> ();
		sounds.ButtonAudioClip = Clip ("Button");
		return sounds;
	}

	static void LevelSelection () {
		SelectionController selection = Make ("Selection").AddComponent<SelectionController> ();
		selection.gameObject.AddComponent<SelectionScreenBackHandler> ();
		selection.SoundMaster = Sounds ();
		selection.levelTxt = Make ("LevelPicture").AddComponent<Image> ();
		selection.lockimage = Make ("Lock");
		selection.LockDialog = Make ("LockDialog");
		selection.Loading = Make ("Loading");
		// Ten level entries, each with two children named by its index: Level3 holds Highlight3
		// and LockIcon3.
		selection.Levels = new GameObject[10];
		for (int i = 0; i < selection.Levels.Length; i++) {
			selection.Levels [i] = Make ("Level" + i);
			Make ("Highlight" + i, selection.Levels [i]);
			Make ("LockIcon" + i, selection.Levels [i]);
		}
	}

	static void GamePlay () {
		// Made first, so that its Start turns the other levels off before their scripts start.
		GameController game = Make ("GameController").AddComponent<GameController> ();
		SoundController sounds = Sounds ();
		sounds.BaooowAudioClip = Clip ("Baooow");
		sounds.TickAudioClip = Clip ("Tick");
		sounds.DetectedAudioClip = Clip ("Detected");
		sounds.ClearAudioClip = Clip ("Clear");
		Make ("DogEyeCamera", tag: "DogEyeCamera").AddComponent<Camera> ();

		GameObject dog = Make ("Dog", tag: "Player");
		ThirdPersonController player = dog.AddComponent<ThirdPersonController> ();
		// The follow camera drives the main camera, the same object that plays the sounds.
		dog.AddComponent<ThirdPersonCamera> ().cameraTransform = sounds.transform;
		dog.AddComponent<Animator> ();
		GameObject remoteInDog = Make ("RemoteInDog", dog), bagInDog = Make ("BagInDog", dog);

		GameObject joystick = Make ("Joystick");
		Make ("JoystickKnob", joystick).AddComponent<CNJoystick> ();
		GameObject buttons = Make ("GameButtons");
		// The three hints become HelpText1 to HelpText3, each with a TextController, and every
		// level's receiver gets the same three.
		string[] hints = { "Follow the criminal", "He is up to something", "Catch him!" };
		GameObject[] help = new GameObject[hints.Length];
		for (int i = 0; i < hints.Length; i++) {
			help [i] = Text ("HelpText" + (i + 1), hints [i]);
			help [i].AddComponent<TextController> ();
		}
		GameObject goBack = Text ("GoBackText", "Go back"), deactivation = Text ("DeactivationText", "Press the red button");
		GameObject blackOut = Make ("BlackOut"), defuse = Make ("DefuseButton");
		defuse.AddComponent<Image> ();
		defuse.AddComponent<Animator> ();
		GameObject bombImage = Make ("BombImage"), bagImage = Make ("BagImage");
		GameObject pause = Make ("PausePanel"), complete = Make ("CompletePanel");

		Timer timer = Make ("Timer").AddComponent<Timer> ();
		timer.TimerText = Text ("TimerText", "").GetComponent<Text> ();
		timer.TimeUpController = Make ("TimeUpPanel");
		Make ("BackHandler").AddComponent<GamePlaySceneBackHandler> ();

		game.PauseController = pause;
		game.GameCompleteController = complete;
		game.LevelArrtext = new[] { Text ("BombLevelText", "Stop the bomber on the train"),
			Text ("BagLevelText", "Catch the bag snatcher"), Text ("AlarmLevelText", "Catch the thief who set off the alarm") };
		// The three kinds of level in turn: bomb on the train, bag snatch, alarm.
		game.LevelArr = new GameObject[6];
		// The kind comes from i % 3. For i = 4 that gives 1, a bag level with a bezierMove and a
		// VincentMessageReceiver; for i = 5 it gives 2, an alarm level with a
		// Level1MessageReceiver.
		for (int i = 0; i < game.LevelArr.Length; i++) {
			GameObject level = game.LevelArr [i] = Make ("Level" + i);
			// Every level's criminal is named and tagged Criminal and starts at (0, 0, 10), its
			// first waypoint, so the name alone does not tell the levels apart.
			GameObject criminal = Make ("Criminal", level, 0, 10, "Criminal");
			criminal.AddComponent<Animator> ();
			criminal.AddComponent<NavMeshAgent> ();
			criminal.AddComponent<navMove> ();
			WaypointMove move = i % 3 == 1 ? criminal.AddComponent<bezierMove> () : criminal.AddComponent<splineMove> ();
			move.waypoints = new[] { new Vector3 (0, 0, 10), new Vector3 (0, 0, 60), new Vector3 (40, 0, 100) };
			move.speed = 2;
			move.onStart = true;
			ArrowHandler arrow = Make ("Arrow", level).AddComponent<ArrowHandler> ();

			// Held as dynamic because the three receiver classes are filled through the same
			// member names; a member that one class lacks throws only when its line runs.
			dynamic receiver = i % 3 == 0 ? criminal.AddComponent<MelnovelMessageReceiver> ()
				: i % 3 == 1 ? criminal.AddComponent<VincentMessageReceiver> () : (object)criminal.AddComponent<Level1MessageReceiver> ();
			receiver.CriminalSpeed = 6f;
			receiver.HelpText1 = help [0];
			receiver.HelpText2 = help [1];
			receiver.HelpText3 = help [2];
			receiver.gobackText = goBack;
			receiver.DeactivationText = deactivation;
			// Each level gets its own finishing and sergeant cameras, parented under it.
			receiver.FinishingCamera = Make ("FinishingCamera", level);
			receiver.SargentFinishingCamera = Make ("SergeantCamera", level);
			receiver.DiffuseButton = defuse;
			receiver.Dog = dog;
			receiver.JoyStickController = joystick;
			receiver.dogPosition = Make ("DogPosition", level, -8, -5).transform;
			receiver.BlackOut = blackOut;
			receiver.BombREMOTEInDog = remoteInDog;
			// Bag levels stop here. The girl stands at (8, 0, -5) with her own Animator and
			// StandingGirlController, the arrow points at her, and continue skips the sergeant and
			// the bomb and alarm parts.
			if (i % 3 == 1) {
				GameObject girl = Make ("Girl", level, 8, -5);
				girl.AddComponent<Animator> ();
				receiver.Girl = girl;
				receiver.SnatchingController = girl.AddComponent<StandingGirlController> ();
				receiver.Bag = Make ("Bag", level);
				receiver.GirlBag = Make ("GirlBag", girl);
				receiver.DogBag = bagInDog;
				receiver.BagImage = bagImage;
				receiver.GameUI = buttons;
				receiver.UIController = game;
				arrow.GirlTarget = girl.transform;
				continue;
			}
			// Bomb and alarm levels both get a sergeant at (-10, 0, -5), whom the arrow points at.
			receiver.Sargent = Make ("Sergeant", level, -10, -5);
			receiver.GameUIController = buttons;
			arrow.CopTarget = receiver.Sargent.transform;
			if (i % 3 == 0) {
				// Only bomb levels keep the criminal's Run animation on, and their train carries
				// two doors with Animations.
				criminal.AddComponent<AnimationController> ();
				receiver.Bomb = Make ("Bomb", level);
				receiver.BombImage = bombImage;
				receiver.BombREMOTE = Make ("Remote", level);
				receiver.GameTimer = timer;
				receiver.Bomblight = Make ("BombLight", level).AddComponent<Light> ();
				GameObject train = Make ("Train", level);
				receiver.trainLeftdoor = Make ("TrainLeftDoor", train);
				receiver.trainLeftdoor.AddComponent<Animation> ();
				receiver.trainrightdoor = Make ("TrainRightDoor", train);
				receiver.trainrightdoor.AddComponent<Animation> ();
				receiver.trainInnerCamera = Make ("TrainInnerCamera", level);
			} else {
				// Alarm levels get security lights with an Animator and the shared complete panel.
				GameObject lights = Make ("SecurityLights", level);
				lights.AddComponent<Animator> ();
				receiver.SecurityLights = lights;
				receiver.gameController = game;
				receiver.GameCompleteController = complete;
			}
		}

		// The lion's UI reuses the dog's controller, the main camera, and the pause and complete
		// panels that GameController holds too.
		UIHandler ui = Make ("UIHandler").AddComponent<UIHandler> ();
		ui.player = player;
		ui.lionController = Make ("Lion").AddComponent<LionController> ();
		ui.lionController.healthBar = Make ("HealthBar");
		ui.lionController.healthBar.AddComponent<Animator> ();
		ui.lionController.EatingBar = Make ("EatingBar");
		ui.mainCamera = sounds.GetComponent<Camera> ();
		ui.frontCamera = Make ("FrontCamera").AddComponent<Camera> ();
		ui.EatButton = Make ("EatButton");
		ui.ShiftButton = Make ("ShiftButton");
		ui.ButtonAudioClip = Clip ("Button");
		ui.lionDeathAudioClip = Clip ("LionDeath");
		ui.lionJumpAudioClip = Clip ("LionJump");
		ui.lionHitAudioClip = Clip ("LionHit");
		ui.lionAttackAudioClip = Clip ("LionAttack");
		ui.PausedController = pause;
		ui.GameoverController = Make ("GameOverPanel");
		ui.GamecompleteController = complete;
	}

	static void CameraInputDemo () {
		GameObject walker = Make ("Walker");
		walker.AddComponent<splineMove> ().waypoints = new[] { new Vector3 (0, 0, 0), new Vector3 (0, 0, 20), new Vector3 (20, 0, 20) };
		walker.AddComponent<CameraInputDemo> ();
	}
}
