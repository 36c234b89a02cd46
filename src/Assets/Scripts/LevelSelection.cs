/*
 * Drives the level select screen. Start reads the unlocked-level count from PlayerPrefs, then
 * hides locks and enables buttons for the levels below that count. Each LevelN button handler
 * checks the saved count again, stores the chosen level in PlayerPrefs and
 * StaticVariables.levelId, and calls Loading. Loading shows a loading image, tries to show an ad,
 * and loads the GamePlay scene four seconds later through GamePlayLoad. backbtnfun returns to the
 * previous scene in build order, and the mute state comes from the shared
 * StaticVariables.audioMute flag.
 */
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.Advertisements;
using admob;

public class LevelSelection : MonoBehaviour
{
   
    /// <summary>
    /// Entry 0 is level 1. Start reads entries 0 to MaxLevels-1 of this array and of Locks, so both
    /// need at least MaxLevels elements.
    /// </summary>
    public GameObject[] LevelButtons;
	public GameObject[] Locks;
	/// <summary>
	/// Set only in Start; the level handlers read PlayerPrefs again instead of using this field.
	/// </summary>
	int	unlockedLevels;
    public GameObject loadingIMG;

    /// <summary>
    /// Only ObjectsDisable touches these objects.
    /// </summary>
    public GameObject[] SceneObjects;
    static int LevelCounterLevelSel;
	private AudioSource audio;

    void Awake()
    {

    }
    // Use this for initialization
    void Start()
    {
        audio = GetComponent<AudioSource>();
        // Invoke runs on scaled time, so a zero time scale left over from another scene would
        // stall the delayed scene load in Loading.
        Time.timeScale = 1f;
        // Applies the shared mute flag to this scene's AudioSource; the flag keeps its value in
        // both branches.
        if (StaticVariables.audioMute)
        {
            audio.mute = true;
            StaticVariables.audioMute = true;
        }
        else
        {
            audio.mute = false;
            StaticVariables.audioMute = false;
        }

        // GetInt returns 0 when the key is missing, so a first run reads 0, raises it to 1 and
        // saves it, which keeps level 1 always open.
        unlockedLevels = PlayerPrefs.GetInt("UnlockedLevels");
        if (unlockedLevels == 0)
        {
            unlockedLevels = 1;
            PlayerPrefs.SetInt("UnlockedLevels", unlockedLevels);
        }

        // Locks are only hidden here, never shown, so locks past the unlocked count keep the
        // active state the scene gave them. With unlockedLevels at 3, locks 0 to 2 are hidden.
        for (int j = 0; j < StaticVariables.MaxLevels; j++)
        {
            if (j < unlockedLevels)
            {
                Locks[j].SetActive(false);
            }
        }

        // In the same example with MaxLevels at 20, buttons 0 to 2 are enabled and buttons 3 to 19
        // are disabled.
        for (int i = 0; i < StaticVariables.MaxLevels; i++)
        {
            if (i < unlockedLevels)
            {
                LevelButtons[i].GetComponent<Button>().enabled = true;
            }
            else
            {
                LevelButtons[i].GetComponent<Button>().enabled = false;
            }

        }
        

    }

	/// <summary>
	/// All level handlers call this after storing the selection. Unity Ads is tried first and the
	/// AdMob interstitial second; if neither is ready, no ad is shown, but the scene load still
	/// follows.
	/// </summary>
	public void Loading()
	{
		
			
		loadingIMG.SetActive (true);
		if (Advertisement.IsReady())
        {
            Advertisement.Show("video");
            
        }
        else if (Admob.Instance().isInterstitialReady())
        {
            Admob.Instance().showInterstitial();

        }
        else
        {
            
        }

       
        // Invoke finds GamePlayLoad by its name as a string, so renaming that method leaves the
        // scene unloaded. The four-second delay applies whether or not an ad played.
        Invoke("GamePlayLoad", 4);
	}

    public void GamePlayLoad()
    {
        // Loads by scene name, so a scene called GamePlay must be in the build settings.
        Application.LoadLevel("GamePlay");

    }

    /// <summary>
    /// Every LevelN handler follows this pattern with its own number N. It goes ahead only if the
    /// saved unlocked count is at least N, writes N to both SelectedLevel and
    /// StaticVariables.levelId (1-based, unlike the button arrays), and calls Loading; otherwise it
    /// does nothing. Because Start saves at least 1, LevelOne always passes once Start has run.
    /// </summary>
    public void LevelOne()
    {
        int current = PlayerPrefs.GetInt("UnlockedLevels"); 
        if(current>= 1)
        {
            PlayerPrefs.SetInt("SelectedLevel", 1);
        StaticVariables.levelId = 1;
           Loading();
        }
        else
        {
           
            return;
        }
        
    }
    /// <summary>
    /// Same check, store and load steps as LevelOne, with N = 2.
    /// </summary>
    public void LevelTwo()
    {
        int current = PlayerPrefs.GetInt("UnlockedLevels");
        if (current >= 2)
        {
            PlayerPrefs.SetInt("SelectedLevel", 2);
            StaticVariables.levelId = 2;
            Loading();
        }
        else
        {

            return;
        }
    }
    public void LevelThree()
    {
        int current = PlayerPrefs.GetInt("UnlockedLevels");
        if (current >= 3)
        {
            PlayerPrefs.SetInt("SelectedLevel", 3);
            StaticVariables.levelId = 3;
            Loading();
        }
        else
        {

            return;
        }
    }
    public void LevelFour()
    {
        int current = PlayerPrefs.GetInt("UnlockedLevels");
        if (current >= 4)
        {
            PlayerPrefs.SetInt("SelectedLevel", 4);
            StaticVariables.levelId = 4;
            Loading();
        }
        else
        {

            return;
        }
    }
    public void LevelFive()
    {
        int current = PlayerPrefs.GetInt("UnlockedLevels");
        if (current >= 5)
        {
            PlayerPrefs.SetInt("SelectedLevel", 5);
            StaticVariables.levelId = 5;
            Loading();
        }
        else
        {

            return;
        }
    }
    public void LevelSix()
    {
        int current = PlayerPrefs.GetInt("UnlockedLevels");
        if (current >= 6)
        {
            PlayerPrefs.SetInt("SelectedLevel", 6);
            StaticVariables.levelId = 6;
            Loading();
        }
        else
        {

            return;
        }
    }
    public void LevelSeven()
    {
        int current = PlayerPrefs.GetInt("UnlockedLevels");
        if (current >= 7)
        {
            PlayerPrefs.SetInt("SelectedLevel", 7);
            StaticVariables.levelId = 7;
            Loading();
        }
        else
        {

            return;
        }
    }
    public void LevelEight()
    {
        int current = PlayerPrefs.GetInt("UnlockedLevels");
        if (current >= 8)
        {
            PlayerPrefs.SetInt("SelectedLevel", 8);
            StaticVariables.levelId = 8;
            Loading();
        }
        else
        {

            return;
        }
    }
    public void LevelNine()
    {
        int current = PlayerPrefs.GetInt("UnlockedLevels");
        if (current >= 9)
        {
            PlayerPrefs.SetInt("SelectedLevel", 9);
            StaticVariables.levelId = 9;
            Loading();
        }
        else
        {

            return;
        }
    }
    public void LevelTen()
    {
        int current = PlayerPrefs.GetInt("UnlockedLevels");
        if (current >= 10)
        {
            PlayerPrefs.SetInt("SelectedLevel", 10);
            StaticVariables.levelId = 10;
            Loading();
        }
        else
        {

            return;
        }
    }
    public void LevelEleven()
    {
        int current = PlayerPrefs.GetInt("UnlockedLevels");
        if (current >= 11)
        {
            PlayerPrefs.SetInt("SelectedLevel", 11);
            StaticVariables.levelId = 11;
            Loading();
        }
        else
        {

            return;
        }
    }
    public void LevelTwelve()
    {
        int current = PlayerPrefs.GetInt("UnlockedLevels");
        if (current >= 12)
        {
            PlayerPrefs.SetInt("SelectedLevel", 12);
            StaticVariables.levelId = 12;
            Loading();
        }
        else
        {

            return;
        }
    }
    public void LevelThirteen()
    {
        int current = PlayerPrefs.GetInt("UnlockedLevels");
        if (current >= 13)
        {
            PlayerPrefs.SetInt("SelectedLevel", 13);
            StaticVariables.levelId = 13;
            Loading();
        }
        else
        {

            return;
        }
    }
    public void LevelFourteen()
    {
        int current = PlayerPrefs.GetInt("UnlockedLevels");
        if (current >= 14)
        {
            PlayerPrefs.SetInt("SelectedLevel", 14);
            StaticVariables.levelId = 14;
            Loading();
        }
        else
        {

            return;
        }
    }
    public void LevelFifteen()
    {
        int current = PlayerPrefs.GetInt("UnlockedLevels");
        if (current >= 15)
        {
            PlayerPrefs.SetInt("SelectedLevel", 15);
            StaticVariables.levelId = 15;
            Loading();
        }
        else
        {

            return;
        }
    }
    public void LevelSixteen()
    {
        int current = PlayerPrefs.GetInt("UnlockedLevels");
        if (current >= 16)
        {
            PlayerPrefs.SetInt("SelectedLevel", 16);
            StaticVariables.levelId = 16;
            Loading();
        }
        else
        {

            return;
        }
    }
    public void LevelSeventeen()
    {
        int current = PlayerPrefs.GetInt("UnlockedLevels");
        if (current >= 17)
        {
            PlayerPrefs.SetInt("SelectedLevel", 17);
            StaticVariables.levelId = 17;
            Loading();
        }
        else
        {

            return;
        }
    }
    public void LevelEighteen()
    {
        int current = PlayerPrefs.GetInt("UnlockedLevels");
        if (current >= 18)
        {
            PlayerPrefs.SetInt("SelectedLevel", 18);
            StaticVariables.levelId = 18;
            Loading();
        }
        else
        {

            return;
        }
    }
    public void LevelNineteen()
    {
        int current = PlayerPrefs.GetInt("UnlockedLevels");
        if (current >= 19)
        {
            PlayerPrefs.SetInt("SelectedLevel", 19);
            StaticVariables.levelId = 19;
            Loading();
        }
        else
        {

            return;
        }
    }
    /// <summary>
    /// Highest handler, matching a MaxLevels of 20.
    /// </summary>
    public void LevelTwenty()
    {
        int current = PlayerPrefs.GetInt("UnlockedLevels");
        if (current >= 20)
        {
            PlayerPrefs.SetInt("SelectedLevel", 20);
            StaticVariables.levelId = 20;
            Loading();
        }
        else
        {

            return;
        }
    }

    /// <summary>
    /// Shows the loading image first, then loads the scene one build index before the current one.
    /// </summary>
    public void backbtnfun()
    {
        loadingIMG.SetActive(true);

        Application.LoadLevel(UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex - 1);
    }

    /// <summary>
    /// Deactivates each object in SceneObjects in array order.
    /// </summary>
    void ObjectsDisable()
    {
        
        for (int i = 0; i < SceneObjects.Length; i++)
        {
            SceneObjects[i].SetActive(false);
        }
    }

    public static bool oneTime = true;

}
