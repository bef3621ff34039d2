/*
 * Runs a scripted sequence for a character moving along a path. Start hides most props and UI, and
 * an incoming initialAnim call then starts a chain of Invoke calls with fixed delays. That chain
 * plays an animation, swaps bag objects, speeds the character up and hands control of the dog to
 * the player. DogAttacked starts a second chain that shows a finishing camera, moves the bag to
 * the dog and, after nine seconds, arms the distance check in Update. That check ends the level
 * once, when the dog comes within 7 units of the girl.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic; // required for Lists

public class VincentMessageReceiver : MonoBehaviour {
	
	/// <summary>
	/// Taken from a child object in Start; the CriminalActivity and DogCatchCriminal bools set on
	/// it drive the animations.
	/// </summary>
	Animator animator;
	public GameObject Bag;
	public GameObject GirlBag;
	public GameObject DogBag;
	public GameObject BagImage;
	public GameObject BombREMOTE;
	public GameObject BombREMOTEInDog;

	public GameObject BombREMOTEInSargent;
 

	public bool isBombPlaced;
	public bool isGoingFast;
	public bool gogogo;
	public bool EndingScene;
	public bool isDogStop;

	public GameObject HelpText1;
	public GameObject HelpText2;
	public GameObject HelpText3;
	public GameObject gobackText;
	public GameObject DeactivationText;
	public GameObject FinishingCamera;
	public GameObject SargentFinishingCamera;
	public GameObject DiffuseButton;
	public GameObject Dog;
	public GameObject Girl;
	public bool isDogCatchCriminal;
	public GameObject JoyStickController; 
	public GameObject GameUI;
	public GameController UIController;

	public Transform dogPosition;
  
	public GameObject BlackOut;

	public StandingGirlController SnatchingController;

	public float CriminalSpeed;
	public float levelTime = 120f;

	void Start(){   
		// The dog's camera stays off until CriminalGoingFast turns it on, so the chase view only
		// starts once the character speeds up.
		Dog.GetComponent<ThirdPersonCamera>().enabled = false;

		animator = GetComponentInChildren<Animator>();
		DogBag.SetActive(false);
		if(BagImage)
			BagImage.SetActive(false);

		if(BombREMOTE)
			BombREMOTE.SetActive(false);
		if(Bag)
			Bag.SetActive(false);

		if(GirlBag)
			GirlBag.SetActive(true);

		if(BlackOut)
			BlackOut.SetActive(false);
         
		if(BombREMOTEInDog)
			BombREMOTEInDog.SetActive(false);

		if(HelpText1)
			HelpText1.SetActive(true);
		if(HelpText2)
			HelpText2.SetActive(false);
		if(HelpText3)
			HelpText3.SetActive(false);

		if(DeactivationText)
			DeactivationText.SetActive(false);

		if(FinishingCamera)
			FinishingCamera.SetActive(false);
		if(gobackText)
			gobackText.SetActive(false);

		if(SargentFinishingCamera)
			SargentFinishingCamera.SetActive(false);

		if(DiffuseButton)
			DiffuseButton.SetActive(false);

		if(GameUI)
			GameUI.SetActive(false);
		
		// JoyStickController has no null check, unlike the objects above, so it must be assigned.
		Invoke("initDefaultValues", 0.1f);
		
	}

	void JoystickControl(bool stop){
	}

	void initDefaultValues(){ 

		JoyStickAndTouchEnableDisable (false); 
	} 

	void JoyStickAndTouchEnableDisable(bool active){ 

		JoyStickController.SetActive(active);
	}
  
	void PrintText(string text){
		Debug.Log(text); 
	}
  
	void initialAnim(GameObject Obj){
		// isBombPlaced is only set two seconds later by BombPlaced, so a second call inside that
		// window schedules the chain again.
		if (!isBombPlaced){
			Debug.Log("Name ........................ "+Obj.name);
			animator.SetBool("CriminalActivity", true);
			SWS.bezierMove bezierScript = GetComponent<SWS.bezierMove>();
			bezierScript.Pause();

			HelpText2.SetActive(true);

			// Timeline from this call: BombPlaced at 2 s, Snatched at 3 s, CriminalActivityDone at
			// 5 s, CriminalGoingFast at 5.5 s, Alert at 6.6 s and StoryEnd at 7.5 s.
			Invoke("BombPlaced", 2.0f);
			Invoke("CriminalActivityDone", 5.0f);
		}else{
		}
	}

	void BombPlaced(){
        isBombPlaced = true;
		if(Bag)
			Bag.SetActive(true);    
		if(GirlBag)
			GirlBag.SetActive(false);
        
		Invoke("Snatched", 1f);
		if(BombREMOTE)
			BombREMOTE.SetActive(true);  

		if(BagImage)
			BagImage.SetActive(true);
	}

	void Snatched(){
		SnatchingController.BagSnatched ();
	}

	void CriminalActivityDone(){
		SWS.bezierMove bezierScript = GetComponent<SWS.bezierMove>();
		animator.SetBool("CriminalActivity", false); 
		bezierScript.Resume();
		isGoingFast = true;
		HelpText2.SetActive(true);
		Invoke("CriminalGoingFast", 0.5f);	
		Invoke("Alert", 1.6f);
	}

	void Alert(){
		HelpText3.SetActive(true);
	}

	void CriminalGoingFast(){
		SWS.bezierMove bezierScript = GetComponent<SWS.bezierMove>();
		// Path speed changes from its current value to CriminalSpeed, set in the Inspector.
		bezierScript.ChangeSpeed(CriminalSpeed);
		gogogo = true;
		isGoingFast = false; 

		Dog.GetComponent<ThirdPersonCamera>().enabled = true;
		JoyStickAndTouchEnableDisable (true);
		GameUI.SetActive(true);
		Invoke("StoryEnd", 2.0f);
	}




	void StoryEnd () {
		// gogogo is only true for the two seconds between CriminalGoingFast and this call.
		gogogo = false; 

	}

  /// <summary>
  /// Only the y Euler angle is replaced; x and z keep their current values.
  /// </summary>
  void RotateSprite (float newRot){
    Vector3 tempRot = this.transform.eulerAngles;
    tempRot.y = newRot;
    this.transform.eulerAngles = tempRot;
  }
  
  void OnCollisionEnter(Collision collision){
  }

	void GobackToSargentText(){

		gobackText.SetActive(true);

	}

  
	public void DogAttacked(){
        Invoke("DogAttackedDone", 0.3f);
	}

	void DogAttackedDone(){
		animator.SetBool("DogCatchCriminal", true);
		SWS.bezierMove bezierScript = GetComponent<SWS.bezierMove>();
		bezierScript.Pause();

		// Drops the character 1.8 units each time this runs.
		transform.position = new Vector3(transform.position.x , transform.position.y - 1.8f, transform.position.z);
        
        
		FinishingCamera.SetActive(true);
		JoyStickAndTouchEnableDisable(false);
        
		// Relative to this call: the bag moves to the dog at 2 s, gobackText shows at 7 s, and
		// control returns at 9 s, which also arms the check in Update.
		Invoke("DiffuseButtonDisabling", 9.0f);
		Invoke("GobackToGirlText", 7 );
		Invoke("RemoteCatchesDog", 2.0f);
	}

	void GobackToGirlText(){

		gobackText.SetActive(true);

	}

	void Update(){
      
		if(isDogCatchCriminal){
			var distance = Vector3.Distance(Girl.transform.position, Dog.transform.position); 
			Debug.Log("Distance is "+distance);
			// EndingScene flips to true here, so this block runs only once. For example, 6.5 units
			// triggers it, but exactly 7 does not.
			if (distance < 7 && !EndingScene && isDogCatchCriminal){ 
				EndingScene = !EndingScene;
				SnatchingController.BagReturned();
				BlackOut.SetActive(true);
				// ExchangeBags runs at 1 s while BlackOut is showing, and GameComplete follows at
				// 3 s.
				Invoke("ExchangeBags", 1f);
				Invoke("TaskComplete", 3f); 
				Debug.Log ("Dog is near ... "+distance);
			}

		}
	}

	void TaskComplete(){
		UIController.GameComplete();
	}

	void ExchangeBags(){
		GirlBag.SetActive(true);
		DogBag.SetActive(false);
		BagImage.SetActive(false); 

	}

	void HintAboutDeactivation(){
		DeactivationText.SetActive(true);
	}

	void DiffuseButtonDisabling(){
		JoyStickAndTouchEnableDisable(true);
		FinishingCamera.SetActive(false); 
		isDogCatchCriminal = true;
	}

	public void RemoteCatchesDog (){
        

		Bag.SetActive(false);
		DogBag.SetActive(true);


	}

    

	/// <summary>
	/// The target must be a GameObject, or the cast throws. Speed is set to 4 before heading to the
	/// target.
	/// </summary>
	IEnumerator SetDestination(Object target){
		NavMeshAgent agent = GetComponent<NavMeshAgent>();
		SWS.navMove myMove = GetComponent<SWS.navMove>();
		GameObject tar = (GameObject)target;
		myMove.Pause(false);
		myMove.ChangeSpeed(4f);

		agent.SetDestination(tar.transform.position);


		// The remaining distance is not usable while the path is still being computed, so the loop
		// waits a frame at a time.
		while(agent.pathPending){

			yield return null;}
		float remain = agent.remainingDistance;
		// Infinity means the distance is not known yet. The loop ends only when the path is
		// complete and within stopping distance.
		while(remain == Mathf.Infinity || (remain - agent.stoppingDistance > Mathf.Epsilon || agent.pathStatus != NavMeshPathStatus.PathComplete)  ) { 
			remain = agent.remainingDistance;

			yield return null;
            
		}

		// Lingers 4 seconds at the target, then continues at speed 1.5.
		yield return new WaitForSeconds (4.0f);
		myMove.ChangeSpeed (1.5f);
		myMove.Resume ();

	}

	/// <summary>
	/// Shows the target for 6 seconds and then hides it again.
	/// </summary>
	IEnumerator ActivateForTime(Object target){
		GameObject tar = (GameObject)target;
		tar.SetActive (true);
		yield return new WaitForSeconds (6f);
		tar.SetActive (false);

	}

}
