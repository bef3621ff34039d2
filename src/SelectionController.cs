/*
 * Level select screen. Start reads the saved level and the unlock boundary LockFrom from
 * PlayerPrefs into GameConstants. It marks every level entry at or above LockFrom as locked. Arrow
 * buttons and level buttons change selectedLevel, and ManageLevels then updates the preview sprite
 * and lock image and saves the choice. PlayClick loads GamePlay only when the lock image is
 * hidden; otherwise it opens LockDialog.
 */
using UnityEngine;
using UnityEngine.UI;

public class SelectionController : MonoBehaviour {

    public Image levelTxt;
    
    /// <summary>
    /// Index of the chosen level; the arrow buttons keep it within 0 to 9.
    /// </summary>
    int selectedLevel;

    public GameObject lockimage;
    public GameObject[] Levels;
    public GameObject LockDialog;

    /// <summary>
    /// Private and never assigned, so it stays false and LevelBPressed always clears the other
    /// highlights.
    /// </summary>
    bool isSelectedHoverChange;

    public GameObject Loading;

    public SoundController SoundMaster;


    void Start()
    {
        AdInitializer.HideBannerView();  //Ads disable

        GameConstants.levelNo = PlayerPrefs.GetInt("LevelNum");
        selectedLevel = GameConstants.levelNo;

        // GetInt returns 0 for a missing key, so on the first run LockFrom becomes 1 and only
        // level 0 is open.
        if (PlayerPrefs.GetInt("LockFrom") == 0)
        {
            PlayerPrefs.SetInt("LockFrom", 1);
        }

        
        GameConstants.LockFrom = PlayerPrefs.GetInt("LockFrom");

        if (LockDialog)
            LockDialog.SetActive(false);

        // Runs after LockFrom is loaded, because both it and ManageLevels compare against
        // GameConstants.LockFrom.
        LockedLevels();

        Loading.SetActive(false);
        ManageLevels();
    }

    void Update()
    {

    }

    public void UpdateLevelImage(int num)
    {
        SoundMaster.ButtonAudioSource.Play();
        selectedLevel = num;
        ManageLevels();
    }

    public void LeftClick()
    {
        selectedLevel--;
        if (selectedLevel < 0)
        {
            selectedLevel = 0;
        }

        ManageLevels();
    }

    /// <summary>
    /// The upper bound is fixed at 9, whatever the length of Levels.
    /// </summary>
    public void RightClick()
    {
        selectedLevel++;
        if (selectedLevel > 9)
        {
            selectedLevel = 9;
        }
        ManageLevels();
    }

    /// <summary>
    /// Loads the preview from Resources by index; level 3 loads "Ui/Levels/Level3". The selection
    /// is then written to GameConstants and PlayerPrefs.
    /// </summary>
    void ManageLevels()
    {

        Sprite uiTexture = Resources.Load<Sprite>("Ui/Levels/Level" + selectedLevel); 

        Debug.Log("Ui/Levels/Level" + selectedLevel + ".png");
        if (uiTexture)
        {
            levelTxt.sprite = uiTexture;
        }
      
        else
        {
            Debug.LogError("Sprite not found", this);
        }
        // With LockFrom at 2, levels 0 and 1 hide the lock and level 2 upward shows it.
        if (selectedLevel >= GameConstants.LockFrom)
        {
            lockimage.SetActive(true);
        }

        else
        {
            lockimage.SetActive(false);
        }

        GameConstants.levelNo = selectedLevel;
        PlayerPrefs.SetInt("LevelNum", selectedLevel);

    }

    /// <summary>
    /// The lock image state left by ManageLevels decides between the dialog and loading the level.
    /// </summary>
    public void PlayClick()
    {
        SoundMaster.ButtonAudioSource.Play();
        if (lockimage.activeSelf)
        {
            LockDialog.SetActive(true);
            Debug.Log("lock level no " + GameConstants.levelNo);
        }

        else
        {
            Loading.SetActive(true);
            Debug.Log("level no " + GameConstants.levelNo);
            Application.LoadLevel("GamePlay");

        }
    }

    public void BackClick()
    {
        SoundMaster.ButtonAudioSource.Play();
        Loading.SetActive(true);
        Application.LoadLevel("MainMenu");
    }


    /// <summary>
    /// Child 1 of each entry is its lock overlay and child 0 its highlight.
    /// </summary>
    void LockedLevels()
    {
        for (int i = 0; i < Levels.Length; i++)
        {
            if (i >= GameConstants.LockFrom)
            {
                Levels[i].transform.GetChild(1).gameObject.SetActive(true);
            }

            else
            {
                Levels[i].transform.GetChild(1).gameObject.SetActive(false);

            }

               if(i==GameConstants.levelNo)
               {
                   Levels[i].transform.GetChild(0).gameObject.SetActive(true);
               }

               else
               {
                    Levels[i].transform.GetChild(0).gameObject.SetActive(false);
                    
               }


        }

    }

    /// <summary>
    /// Selects the level through UpdateLevelImage, then highlights only the pressed entry. Both
    /// branches show the highlight; only the unlocked branch sets GameConstants.levelNo again.
    /// </summary>
    public void LevelBPressed(int LNo)
    {
        SoundMaster.ButtonAudioSource.Play();
        UpdateLevelImage(LNo);


        for (int i = 0; i < Levels.Length; i++)
        {
            if (i == LNo)
            {

                if (Levels[i].transform.GetChild(1).gameObject.activeSelf)
                {
                   Levels[i].transform.GetChild(0).gameObject.SetActive(true);
                }

                else
                {
                    Levels[i].transform.GetChild(0).gameObject.SetActive(true);
                    GameConstants.levelNo = LNo;
                }

            }
            else
            {
                if (!isSelectedHoverChange)
                    Levels[i].transform.GetChild(0).gameObject.SetActive(false);
            }

           
        }

        Debug.Log("selectedlevelNo " + GameConstants.levelNo);

    }

  

    public void OkUnlockDialog()
    {
        SoundMaster.ButtonAudioSource.Play();
        LockDialog.SetActive(false);
    }


}
