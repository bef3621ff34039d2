/*
 * Drives this level's scripted chase on the object that carries it. The object follows an SWS
 * spline, and timed Invoke calls chain each stage into the next. initialAnim pauses the spline and
 * raises the alarm; CriminalActivityDone and CriminalGoingFast then resume it at CriminalSpeed and
 * hand control to the player through the joystick, the game UI and the dog's camera. DogAttacked
 * starts the capture chain, which ends with isDogCatchCriminal set, and from then on Update
 * watches the Sargent–Dog distance to start the defusal scene once. GameCompleted saves unlock
 * progress and freezes the game behind the complete screen.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Level1MessageReceiver : MonoBehaviour
{
    /// <summary>
    /// Found in this object's children and driven through its CriminalActivity and DogCatchCriminal
    /// parameters.
    /// </summary>
    Animator animator;
    /// <summary>
    /// Taken from SecurityLights' children, so SecurityLights must be assigned before Start;
    /// isSomethingWrong toggles the alarm lights.
    /// </summary>
    Animator lightAnimator;
  
    public GameObject Bomb;
    public GameObject BombImage;
    public GameObject BombREMOTE;
    public GameObject BombREMOTEInDog;
    public GameObject BombREMOTEInSargent;

    public float CriminalSpeed;

    /// <summary>
    /// Checked by initialAnim; it becomes true only when BombPlaced runs, 2 seconds after
    /// initialAnim starts the sequence.
    /// </summary>
    public bool isBombPlaced;
    public bool isGoingFast;
    public bool gogogo;
    /// <summary>
    /// One-shot latch so that Update starts the defusal scene a single time.
    /// </summary>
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
    /// Set by DiffuseButtonDisabling; until then Update skips the distance check.
    /// </summary>
    public bool isDogCatchCriminal;

    public GameObject JoyStickController;
    public GameObject GameUIController;
    public Transform dogPosition;

    public GameObject BlackOut;

    public Light Bomblight;
    public GameObject SecurityLights;

    public GameObject GameCompleteController;
    public GameController gameController;

    public float levelTime = 120;

    /// <summary>
    /// Each optional object is hidden only if assigned, and HelpText1 is the only one shown;
    /// GameCompleteController, SecurityLights and Dog are used without null checks, so they must be
    /// assigned.
    /// </summary>
    void Start()
    {
        GameCompleteController.SetActive(false);
        animator = GetComponentInChildren<Animator>();
        lightAnimator = SecurityLights.GetComponentInChildren<Animator>();
        Dog.GetComponent<ThirdPersonCamera>().enabled = false;

        if (BombImage)
        {
            BombImage.SetActive(false);
        }

        if (BombREMOTE)
        {
            BombREMOTE.SetActive(false);
        }

        if (Bomb)
        {
            Bomb.SetActive(false);
        }

        if (BlackOut)
        {
            BlackOut.SetActive(false);
        }

        if (BombREMOTEInDog)
        {
            BombREMOTEInDog.SetActive(false);
        }

        
            if (HelpText1)
            {
                HelpText1.SetActive(true);
            }

            if (HelpText2)
            {
                HelpText2.SetActive(false);
            }

            if (HelpText3)
            {
                HelpText3.SetActive(false);
            }

            if (DeactivationText)
            {
                DeactivationText.SetActive(false);
            }

            if (FinishingCamera)
            {
                FinishingCamera.SetActive(false);
            }

            if (gobackText)
            {
                gobackText.SetActive(false);
                
            }

            if (SargentFinishingCamera)
            {
                SargentFinishingCamera.SetActive(false);
            }

            if (DiffuseButton)
            {
                DiffuseButton.SetActive(false);
            }

            if (GameUIController)
            {
                GameUIController.SetActive(false);
            }

        // The joystick is switched off through a delayed Invoke, so this happens after Start
        // returns rather than inside it.
        Invoke("initDefaultValues", .001f);
    }
    void initDefaultValues(){
        JoyStickAndTouchEnableDisable(false);
    }

    private void JoystickControl(bool stop) { }

    private void JoyStickAndTouchEnableDisable(bool active)
    {
        JoyStickController.SetActive(active);
    }

    void PrintText(string text)
    {
        Debug.Log(text);
    }

    /// <summary>
    /// For a call at t=0, BombPlaced and CriminalActivityDone run at 2 s, Alert at 3.2 s,
    /// CriminalGoingFast at 4 s, StoryEnd at 6 s and DisableAlert at 10 s.
    /// </summary>
    void initialAnim(GameObject Obj)
    {
        if (!isBombPlaced)
        {
            Debug.Log("Name " + Obj.name);
            gameController.SoundMaster.DetectedAudioSource.Play();
            gameController.SoundMaster.DetectedAudioSource.loop = true;
            Invoke("DisableAlert", 10);
            animator.SetBool("CriminalActivity", true);
            lightAnimator.SetBool("isSomethingWrong", true);
          
            SWS.splineMove move = GetComponent<SWS.splineMove>();
            move.Pause();

            HelpText2.SetActive(true);

            Invoke("BombPlaced", 2f);
            Invoke("CriminalActivityDone", 2f);
        }
    }

    void DisableAlert()
    {
        lightAnimator.SetBool("isSomethingWrong", false);

        gameController.SoundMaster.DetectedAudioSource.Stop();
    }

    void BombPlaced()
    {
        isBombPlaced = true;
    }

    /// <summary>
    /// Resumes the spline paused in initialAnim; isGoingFast covers the 2-second gap before
    /// CriminalGoingFast raises the speed.
    /// </summary>
    void CriminalActivityDone()
    {
        SWS.splineMove move = GetComponent<SWS.splineMove>();
        animator.SetBool("CriminalActivity", false);
        move.Resume();
        isGoingFast = true;

        HelpText2.SetActive(true);

        Invoke("CriminalGoingFast", 2f);
        Invoke("Alert", 1.2f);
    }


    void Alert()
    {
        HelpText3.SetActive(true);
    }

    /// <summary>
    /// From here the player has control, and gogogo stays true for the 2 seconds until StoryEnd.
    /// </summary>
    void CriminalGoingFast()
    {
        SWS.splineMove move = GetComponent<SWS.splineMove>();
        move.ChangeSpeed(CriminalSpeed);
        gogogo = true;
        isGoingFast = false;

        JoyStickAndTouchEnableDisable(true);

        GameUIController.SetActive(true);

        Dog.GetComponent<ThirdPersonCamera>().enabled = true;

        Invoke("StoryEnd", 2f);
    }

    void StoryEnd()
    {
        gogogo = false;

    }

    /// <summary>
    /// Only the yaw is replaced, so with angles (10, 0, 5), RotateSprite(90) gives (10, 90, 5).
    /// </summary>
    void RotateSprite(float newRot)
    {
        Vector3 rotation = transform.eulerAngles;
        rotation.y = newRot;
        transform.eulerAngles = rotation;
    }

    void OnCollisionEnter(Collision collision)
    {
    }

    void GobackToSargentText()
    {
        gobackText.SetActive(true);
    }

    /// <summary>
    /// For a call at t=0, DogAttackedDone runs at 0.3 s, DiffuseButtonDisabling at 7.3 s and
    /// GameCompleted at 8.3 s.
    /// </summary>
    public void DogAttacked()
    {
        Invoke("DogAttackedDone", .3f);
    }

    void DogAttackedDone()
    {
        animator.SetBool("DogCatchCriminal", true);
        SWS.splineMove move = GetComponent<SWS.splineMove>();
        move.Pause();

        // Lowers this object 1.8 units in place, so a y of 2.0 becomes 0.2.
        transform.position = new Vector3(transform.position.x, transform.position.y - 1.8f, transform.position.z);
        FinishingCamera.SetActive(true);
        JoyStickAndTouchEnableDisable(false);

        Invoke("DiffuseButtonDisabling", 7f);
    }

    void Update()
    {
        if (isDogCatchCriminal)
        {
            float distance = Vector3.Distance(Sargent.transform.position, Dog.transform.position);
            Debug.Log("Distance is " + distance);

            // EndingScene stops this branch from firing again on later frames while the two stay
            // within 10 units.
            if (distance < 10f && !EndingScene && isDogCatchCriminal)
            {
                // The condition requires EndingScene to be false, so this flip always sets it to
                // true.
                EndingScene = !EndingScene;

                WaittoPressRedButton();
                Debug.Log("Dog is near ... " + distance);
            }
        }


    }

    void WaittoPressRedButton()
    {
        // The blackout stays up for 2 seconds before WaittoPressRedButtonActive switches cameras
        // and moves the dog.
        BlackOut.SetActive(true);
        Invoke("WaittoPressRedButtonActive", 2);
    }

    void WaittoPressRedButtonActive()
    {
        SargentFinishingCamera.SetActive(true);
        Dog.transform.position = dogPosition.position;
        Dog.transform.rotation = dogPosition.rotation;
        BombREMOTEInDog.SetActive(false);

        DiffuseButton.SetActive(true);
        JoyStickAndTouchEnableDisable(false);
        GameUIController.SetActive(false);
        Invoke("HintAboutDeactivation", 2f);
    }

    void HintAboutDeactivation()
    {
        DeactivationText.SetActive(true);
    }


    /// <summary>
    /// Returns input to the player and arms the distance check in Update; GameCompleted follows 1
    /// second later.
    /// </summary>
    void DiffuseButtonDisabling()
    {
        JoyStickAndTouchEnableDisable(true);
        FinishingCamera.SetActive(false);
        isDogCatchCriminal = true;
        Invoke("GameCompleted", 1f);
    }

    public void GameCompleted()
    {
        Debug.Log("Task Completed ....");
        // Completing the last open level advances the unlock index, capped at 7, so 6 becomes 7.
        if (GameConstants.levelNo + 1 == GameConstants.LockFrom)
        {
            GameConstants.LockFrom += 1;
        }

        if (GameConstants.LockFrom >= 7)
        {
            GameConstants.LockFrom = 7;
        }

        PlayerPrefs.SetInt("LockFrom", GameConstants.LockFrom);
        GameCompleteController.SetActive(true);
        // A zero timeScale also stalls pending Invoke calls and WaitForSeconds waits, because both
        // run on scaled time.
        Time.timeScale = 0;

        AdInitializer.ShowGameCompleteScreenAdd();
    }

   public void RemoteCatchesDog()
    {
        BombREMOTE.SetActive(false);
        BombREMOTEInDog.SetActive(true);
    }

    /// <summary>
    /// target must be a GameObject, otherwise the cast throws InvalidCastException.
    /// </summary>
    IEnumerator SetDestination(UnityEngine.Object target)
    {
        NavMeshAgent agent = GetComponent<NavMeshAgent>();
        SWS.navMove myMove = GetComponent<SWS.navMove>();

        GameObject tar = (GameObject)target;

        myMove.Pause(false);
        myMove.ChangeSpeed(4.0f);

        agent.SetDestination(tar.transform.position);

        // Paths are computed asynchronously, so remainingDistance is read only after pathPending
        // clears.
        while (agent.pathPending)
            yield return null;

        float remain = agent.remainingDistance;

        // Waits until the distance is known (not infinity), within stoppingDistance, and the path
        // is complete; with a stoppingDistance of 0.5, a remaining 0.7 keeps waiting and 0.5 ends
        // the wait.
        while (remain == float.PositiveInfinity || remain - agent.stoppingDistance > float.Epsilon || agent.pathStatus != NavMeshPathStatus.PathComplete)
        {
            remain = agent.remainingDistance;
            yield return null;
        }

        // The agent holds at the destination for 4 seconds before the route resumes.
        yield return new WaitForSeconds(4f);

        //Resets back to normal speed of dog
         myMove.ChangeSpeed(1.5f);
         myMove.Resume();
    }

    /// <summary>
    /// Shows target for 6 seconds of scaled time and then hides it; the same GameObject cast rule
    /// applies.
    /// </summary>
    IEnumerator ActivateForTime(UnityEngine.Object target)
    {
        GameObject tar = (GameObject)target;
        tar.SetActive(true);

        yield return new WaitForSeconds(6);
        tar.SetActive(false);
    }
}
