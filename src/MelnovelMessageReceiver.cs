/*
 * Runs a scripted chase sequence for the object moved by splineMove. Start hides the bomb, remote,
 * help texts, cameras and UI. It also takes the joystick and dog camera away from the player.
 * initialAnim pauses the path and chains timed Invoke steps that plant the bomb, resume movement,
 * raise the speed and hand control back. DogAttacked starts the ending: the criminal stops and the
 * remote passes to the dog. After control returns, Update watches the sargent-to-dog distance to
 * trigger the blackout and the defuse scene. The steps coordinate through flags such as
 * isBombPlaced, isDogCatchCriminal and EndingScene.
 */
using UnityEngine;
using System.Collections;

public class MelnovelMessageReceiver : MonoBehaviour {

	/// <summary>
	/// Found on a child in Start; drives the CriminalActivity and DogCatchCriminal bools.
	/// </summary>
	private Animator animator;	
	public GameObject Bomb;
	public GameObject BombImage;
	public GameObject BombREMOTE;
	public GameObject BombREMOTEInDog;
	public GameObject BombREMOTEInSargent;
	public AnimationController AnimControllScript;
	/// <summary>
	/// Passed to splineMove.ChangeSpeed once CriminalGoingFast runs.
	/// </summary>
	public float CriminalSpeed;
	/// <summary>
	/// Copied into GameTimer.seconds in Start, so it replaces the Timer's own starting value.
	/// </summary>
	public float levelTime=120;
	/// <summary>
	/// Set by BombPlaced; once true, initialAnim does nothing, so the bomb sequence plays only
	/// once.
	/// </summary>
	public bool isBombPlaced;
	public bool isGoingFast;
	/// <summary>
	/// True only for the 2 seconds between CriminalGoingFast and StoryEnd.
	/// </summary>
	public bool gogogo;
	public bool EndingScene;
	public GameObject HelpText1;
	public GameObject HelpText2;
	public GameObject HelpText3;
	public GameObject gobackText;
	public GameObject DeactivationText;
	public GameObject FinishingCamera;
	public GameObject SargentFinishingCamera;
	public GameObject DiffuseButton;
	public GameObject Dog;
	public GameObject Sargent;
	/// <summary>
	/// Set by DiffuseButtonDisabling; Update measures the sargent-to-dog distance only while it is
	/// true.
	/// </summary>
	public bool isDogCatchCriminal;
	public GameObject JoyStickController;
	public GameObject GameUIController;
	/// <summary>
	/// Pose the dog is snapped to when the defuse scene opens.
	/// </summary>
	public Transform dogPosition;
	public GameObject BlackOut;
	public Timer GameTimer;
	public Light Bomblight;

	//trainDoor
	public GameObject trainLeftdoor;
	public GameObject trainrightdoor;
	//Sounds
	public SoundController SoundMaster;
	public GameObject trainInnerCamera;

	// Use this for initialization
	void Start () {
		if(trainInnerCamera)
			trainInnerCamera.SetActive (false);

		GameTimer.seconds=levelTime;
		// When no controller is assigned, the one on this object is taken and disabled until
		// BombPlaced enables it; an assigned controller is left as it is.
		if(AnimControllScript==null)
		{
			AnimControllScript=this.GetComponent<AnimationController>();
			AnimControllScript.enabled=false;
		}
		
		animator = GetComponentInChildren<Animator> ();
		if (BombImage)
		{
			BombImage.SetActive (false);
		}
		if (BombREMOTE)
		{
			BombREMOTE.SetActive (false);
		}
		if (Bomb)
		{
			Bomb.SetActive (false);
		}
		if(BlackOut)
		{
			BlackOut.SetActive (false);
		}
		if(BombREMOTEInDog)
		{
			BombREMOTEInDog.SetActive (false);
		}
		if(HelpText1)
		{
			HelpText1.SetActive (true);
		}
		if(HelpText2)
		{
			HelpText2.SetActive (false);
		}

		if(HelpText3)
		{
			HelpText3.SetActive (false);
		}

		if(DeactivationText)
		{
			DeactivationText.SetActive (false);
		}

		if(FinishingCamera)
		{
			FinishingCamera.SetActive (false);
		}
		if(gobackText)
		{
			gobackText.SetActive (false);
		}
		
		if(SargentFinishingCamera)
		{
			SargentFinishingCamera.SetActive (false);
		}

		if(DiffuseButton)
		{
			DiffuseButton.SetActive (false);
		}

		if(GameUIController)
		{
			GameUIController.SetActive (false);
		}
		// Overrides any assigned value with the SoundController on the object tagged MainCamera.
		SoundMaster=GameObject.FindGameObjectWithTag("MainCamera").GetComponent<SoundController>();
		// Disabling of the joystick and dog camera is deferred by 0.001 s instead of being done
		// here.
		Invoke ("initDefaultValues",0.001f);
	}

	void initDefaultValues()
	{
		JoyStickAndTouchEnableDisable (false);
	}
	/// <summary>
	/// Sets IsCurrentlyTweaking on the CNJoystick of the controller's first child.
	/// </summary>
	void JoystickControl(bool stop)
	{
		JoyStickController.transform.GetChild (0).GetComponent<CNJoystick> ().IsCurrentlyTweaking = stop;

	}

	/// <summary>
	/// Switches the joystick object and the dog's ThirdPersonCamera together, so input and camera
	/// follow are on or off as a pair.
	/// </summary>
	void JoyStickAndTouchEnableDisable(bool active)
	{
		JoyStickController.SetActive (active);
		Dog.GetComponent<ThirdPersonCamera> ().enabled = active;

	}

	void TrainInnerCameraFunction()
	{
		if (trainInnerCamera) {
			trainInnerCamera.SetActive (true);
		}
	}
	/// <summary>
	/// The int speed is handed to splineMove.ChangeSpeed.
	/// </summary>
	void SetSpeed(int speed)
	{
		SWS.splineMove move=GetComponent<SWS.splineMove>();
		move.ChangeSpeed(speed);
	}
    
    /// <summary>
    /// Plays the left and right door clips through each door's legacy animation component.
    /// </summary>
    void Waitforgate(GameObject Obj)
    {
		trainLeftdoor.animation.Play ("TrainDoorLeftAnim");
		trainrightdoor.animation.Play ("TrainDoorRightAnim");
    }
	/// <summary>
	/// Both the delays below count from this call, so the bomb appears at 2 s, the inner camera
	/// hides at 3 s and the criminal moves on at 4 s.
	/// </summary>
	void initialAnim(GameObject Obj)
	{
		if(isBombPlaced==false)
		{
			Debug.Log("Name "+Obj.name);	
			animator.SetBool("CriminalActivity",true);
			SWS.splineMove move=GetComponent<SWS.splineMove>();
			move.Pause();
			HelpText2.SetActive (true);

			Invoke ("BombPlaced",2f);
			Invoke ("MidFunction",3f);
			Invoke ("CriminalActivityDone",4f);
			
		}
		else
		{
			
		}
	}

	/// <summary>
	/// Hides the camera that TrainInnerCameraFunction shows.
	/// </summary>
	void MidFunction()
	{
			if (trainInnerCamera) {
					trainInnerCamera.SetActive (false);
			}
	}
	/// <summary>
	/// Starts the tick sound and enables AnimControllScript before the bomb, remote and bomb image
	/// appear.
	/// </summary>
	void BombPlaced()
	{
		SoundMaster.TickAudioSource.Play ();
		AnimControllScript.enabled=true;
		isBombPlaced=true;

        if (Bomb)
        {
            Bomb.SetActive(true);
        }
        if (BombREMOTE)
        {
            BombREMOTE.SetActive(true);
        }
        if (BombImage)
        {
            BombImage.SetActive(true);
        }

	}

	/// <summary>
	/// Resumes the path at its current speed. Alert fires at 1.5 s and the speed-up at 2 s, which
	/// is 5.5 s and 6 s after initialAnim.
	/// </summary>
	void CriminalActivityDone()
	{
		SWS.splineMove move=GetComponent<SWS.splineMove>();
		animator.SetBool("CriminalActivity",false);
		move.Resume();
		isGoingFast=true;

		HelpText2.SetActive (true);

		Invoke ("CriminalGoingFast",2f);
		Invoke ("Alert",1.5f);
		
	}

	void Alert()
	{
		SoundMaster.BaooowAudioSource.Play ();
		HelpText3.SetActive (true);
	}
	
	/// <summary>
	/// Speeds the criminal up, then gives the player the joystick, the dog camera and the game UI.
	/// </summary>
	void CriminalGoingFast()
    {
        SWS.splineMove move = GetComponent<SWS.splineMove>();
        move.ChangeSpeed(CriminalSpeed);
        gogogo=true;

        // gogogo stays true until StoryEnd, 2 s later.
        isGoingFast = false;
        JoyStickAndTouchEnableDisable(true);

        GameUIController.SetActive(true);
        Invoke("StoryEnd", 2f);
    }

    void StoryEnd()
    {
        gogogo = false;
    }

    /// <summary>
    /// Changes only the Y Euler angle and keeps X and Z.
    /// </summary>
    void RotateSprite(float newRot)
    {
        Vector3 FinalRotation = transform.eulerAngles;
        FinalRotation.y = newRot;
        transform.eulerAngles = FinalRotation;
    }

    void OnCollisionEnter(Collision collision)
    {

    }


    void GobackToSargentText()
    {
        gobackText.SetActive(true);
    }

    /// <summary>
    /// The actual catch runs 0.3 s later in DogAttackedDone.
    /// </summary>
    public void DogAttacked()
    {
        Invoke("DogAttackedDone", 0.3f);
    }
    void DogAttackedDone()
    {
        animator.SetBool("DogCatchCriminal", true);

        SWS.splineMove move = GetComponent<SWS.splineMove>();
        move.Pause();

        // Drops the criminal 1.8 units lower in Y.
        transform.position = new Vector3(transform.position.x, transform.position.y - 1.8f, transform.position.z);

        FinishingCamera.SetActive(true);
        JoyStickAndTouchEnableDisable(false);
        // These run in time order, not listed order: RemoteCatchesDog at 2 s, GobackToSargentText
        // at 7 s, DiffuseButtonDisabling at 9 s.
        Invoke("DiffuseButtonDisabling", 9);
        Invoke("GobackToSargentText", 7);
        Invoke("RemoteCatchesDog", 2);

    }

    void Update()
    {
        if (isDogCatchCriminal == true)
        {
            float distance = Vector3.Distance(Sargent.transform.position, Dog.transform.position);
            Debug.Log("Distance is " + distance);

            // Flipping EndingScene to true makes the trigger fire once. For example, a distance of
            // 9.5 starts the ending, and later frames below 10 skip it.
            if (distance < 10.0f && EndingScene == false && isDogCatchCriminal == true)
            {
                EndingScene = !EndingScene;
                WaittoPressRedButton();
                Debug.Log("Dog is near ... " + distance);
            }
        }
    }

    /// <summary>
    /// Shows the blackout; 2 s later WaittoPressRedButtonActive sets up the defuse scene.
    /// </summary>
    void WaittoPressRedButton()
    {

        BlackOut.SetActive(true);
        Invoke("WaittoPressRedButtonActive", 2f);

    }

    /// <summary>
    /// Snaps the dog to dogPosition, hides the remote it carried and shows the defuse button. Input
    /// stays off while the tick sound loops.
    /// </summary>
    void WaittoPressRedButtonActive()
    {
        SargentFinishingCamera.SetActive(true);
        Dog.transform.position = dogPosition.position;
        Dog.transform.rotation = dogPosition.rotation;
        BombREMOTEInDog.SetActive(false);

        DiffuseButton.SetActive(true);

        JoyStickAndTouchEnableDisable(false);
        GameUIController.SetActive(false);

        SoundMaster.TickAudioSource.loop = true;
        SoundMaster.TickAudioSource.Play();
        Invoke("HintAboutDeactivation", 2f);

    }

    void HintAboutDeactivation()
    {
        DeactivationText.SetActive(true);
    }


    /// <summary>
    /// Returns control after the finishing camera closes and sets isDogCatchCriminal, so Update
    /// starts checking the distance.
    /// </summary>
    void DiffuseButtonDisabling()
    {
        JoyStickAndTouchEnableDisable(true);

        FinishingCamera.SetActive(false);
        isDogCatchCriminal = true;
    }

    /// <summary>
    /// Moves the remote from the criminal to the dog by swapping which object is visible.
    /// </summary>
    public void RemoteCatchesDog()
    {
        BombREMOTE.SetActive(false);
        BombREMOTEInDog.SetActive(true);

    }

    /// <summary>
    /// Coroutine that unpauses navMove at speed 4 and sends the NavMeshAgent to the target. It
    /// waits until arrival, holds for 4 s, then resumes at speed 1.5.
    /// </summary>
    IEnumerator SetDestination(Object target)
    {
        NavMeshAgent agent = GetComponent<NavMeshAgent>();
        SWS.navMove myMove = GetComponent<SWS.navMove>();
        GameObject tar = target as GameObject;
        myMove.Pause(false);
        myMove.ChangeSpeed(4f);
        agent.SetDestination(tar.transform.position);
        // The path is not ready while pathPending is true, so remainingDistance is read only after
        // this.
        while (agent.pathPending)
            yield return null;

        float remain = agent.remainingDistance;

        // Keeps waiting while the distance is unknown (Infinity), still above stoppingDistance, or
        // the path is not complete.
        while (remain == Mathf.Infinity || (remain - agent.stoppingDistance > float.Epsilon ||
                                            agent.pathStatus != NavMeshPathStatus.PathComplete))
        {
            remain = agent.remainingDistance;
            yield return null;
        }

        yield return new WaitForSeconds(4f);
        myMove.ChangeSpeed(1.5f);
        myMove.Resume();
    }

    /// <summary>
    /// Coroutine that shows the target for 6 seconds, then hides it.
    /// </summary>
    IEnumerator ActivateForTime(Object target)
    {
        GameObject tar = target as GameObject;
        tar.SetActive(true);
        yield return new WaitForSeconds(6);
        tar.SetActive(false);
    }
}
