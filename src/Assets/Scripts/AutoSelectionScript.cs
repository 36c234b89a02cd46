/*
 * Runs the vehicle selection screen and loads the next scene in build order once a usable vehicle
 * is picked. ForwardBtn and BackBtn cycle through Vehicles with wrap-around and keep the choice in
 * StaticVariables.SelectionIndex. Vehicles 1 to 5 are gated by the PlayerPrefs keys RewardAd1 to
 * RewardAd5: 0 means unset, 1 means locked, and 2 means unlocked by AdManager after a finished ad.
 * When SelectBtn meets a locked vehicle it opens RewardAdScreen. YesBtn then starts the AdManager
 * on this object, whose callbacks call SceneObjectsEnable or SceneObjectsDisable here.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class AutoSelectionScript : MonoBehaviour
{
    public GameObject[] Vehicles;
    public GameObject LoadingScreen,RewardAdScreen;
    public GameObject[] SceneObjects;
    private static int LevelCounterRickShawSel = 0;
    /// <summary>
    /// Cached copies of the reward keys; SelectBtn re-reads them because AdManager writes
    /// PlayerPrefs directly.
    /// </summary>
    private int RewardAd1, RewardAd2,RewardAd3,RewardAd4,RewardAd5;
    AudioSource audio;
    // Use this for initialization
    void Start()
    {
        StaticVariables.SelectionIndex = 0;

        audio = GetComponent<AudioSource>();

        // The static flag is written back unchanged, so the only effect is that this AudioSource
        // follows the shared mute setting.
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
   
        // GameManager leaves timeScale at 0 on its result screens, and AdManager's Invoke delays
        // here need time running.
        Time.timeScale = 1;
        RewardAd1 = PlayerPrefs.GetInt("RewardAd1");
        RewardAd2 = PlayerPrefs.GetInt("RewardAd2");
        RewardAd3 = PlayerPrefs.GetInt("RewardAd3");
        RewardAd4 = PlayerPrefs.GetInt("RewardAd4");
        RewardAd5 = PlayerPrefs.GetInt("RewardAd5");

        // PlayerPrefs.GetInt gives 0 for a missing key, so a first run turns each key into 1,
        // which means locked.
        if (RewardAd1 == 0)
        {
            PlayerPrefs.SetInt("RewardAd1", 1);
            RewardAd1 = PlayerPrefs.GetInt("RewardAd1");
        }

        if (RewardAd2 == 0)
        {
            PlayerPrefs.SetInt("RewardAd2", 1);
            RewardAd2 = PlayerPrefs.GetInt("RewardAd2");
        }

        if (RewardAd3 == 0)
        {
			PlayerPrefs.SetInt("RewardAd3", 1);
			RewardAd3 = PlayerPrefs.GetInt("RewardAd3");
        }
		if (RewardAd4 == 0)
		{
			PlayerPrefs.SetInt("RewardAd4", 1);
			RewardAd4 = PlayerPrefs.GetInt("RewardAd4");
		}
		if (RewardAd5 == 0)
		{
			PlayerPrefs.SetInt("RewardAd5", 1);
			RewardAd5 = PlayerPrefs.GetInt("RewardAd5");
		}

		// Makes AdManager send its callbacks to this screen instead of messaging the Player
		// object.
		StaticVariables.AutoSelectLevel = true;
    }

    // Update is called once per frame
    void Update()
    {

    }
    /// <summary>
    /// Hides the current vehicle, steps forward and shows the new one; with six vehicles, index 5
    /// wraps to 0.
    /// </summary>
    public void ForwardBtn()
    {
        Vehicles[StaticVariables.SelectionIndex].SetActive(false);

        if (StaticVariables.SelectionIndex < Vehicles.Length - 1)
            StaticVariables.SelectionIndex++;
        else
            StaticVariables.SelectionIndex = 0;

        Vehicles[StaticVariables.SelectionIndex].SetActive(true);
    }

    /// <summary>
    /// Steps backward; index 0 wraps to Vehicles.Length - 1, which is 5 with six vehicles.
    /// </summary>
    public void BackBtn()
    {
        Vehicles[StaticVariables.SelectionIndex].SetActive(false);

        if (StaticVariables.SelectionIndex > 0)
            StaticVariables.SelectionIndex--;
        else
            StaticVariables.SelectionIndex = Vehicles.Length - 1;

        Vehicles[StaticVariables.SelectionIndex].SetActive(true);
    }

    /// <summary>
    /// Indexes 1 to 5 check their key: 1 hides the vehicle and opens the ad prompt, any other value
    /// (2 after an ad) starts loading. Index 0 and any index above 5 always load straight away.
    /// </summary>
    public void SelectBtn()
    {
        RewardAd1 = PlayerPrefs.GetInt("RewardAd1");
        RewardAd2 = PlayerPrefs.GetInt("RewardAd2");
        RewardAd3 = PlayerPrefs.GetInt("RewardAd3");
        RewardAd4 = PlayerPrefs.GetInt("RewardAd4");
        RewardAd5 = PlayerPrefs.GetInt("RewardAd5");
        Debug.Log("SelectionIndex" + StaticVariables.SelectionIndex);
        if (StaticVariables.SelectionIndex == 1)
        {
            if (RewardAd1 == 1)
            {
                // The vehicle model is hidden while the prompt is open.
                Vehicles[1].SetActive(false);
				RewardAdScreen.SetActive(true);
            }
            else
            {
                SceneObjectsDisable();
                LoadingScreen.SetActive(true);
                // Hides the chosen scene object, shows the loading screen and loads the scene
                // right after this one in build order.
                Application.LoadLevel(SceneManager.GetActiveScene().buildIndex + 1);
            }
        }
        else if (StaticVariables.SelectionIndex == 2)
        {
            if (RewardAd2 == 1)
            {
                Vehicles[2].SetActive(false);
				RewardAdScreen.SetActive(true);
            }
            else
            {
                SceneObjectsDisable();
                LoadingScreen.SetActive(true);
                Application.LoadLevel(SceneManager.GetActiveScene().buildIndex + 1);
            }
        }
        else if (StaticVariables.SelectionIndex == 3)
        {
            if (RewardAd3 == 1)
            {
                Vehicles[3].SetActive(false);
				RewardAdScreen.SetActive(true);
            }
            else
            {
                SceneObjectsDisable();
                LoadingScreen.SetActive(true);
                Application.LoadLevel(SceneManager.GetActiveScene().buildIndex + 1);
            }
        }
        else if (StaticVariables.SelectionIndex == 4)
        {
            if (RewardAd4 == 1)
            {
                Vehicles[4].SetActive(false);
				RewardAdScreen.SetActive(true);
            }
            else
            {
                SceneObjectsDisable();
                LoadingScreen.SetActive(true);
                Application.LoadLevel(SceneManager.GetActiveScene().buildIndex + 1);
            }
        }
        else if (StaticVariables.SelectionIndex == 5)
        {
            if (RewardAd5 == 1)
            {
                Vehicles[5].SetActive(false);
				RewardAdScreen.SetActive(true);
            }
            else
            {
                SceneObjectsDisable();
                LoadingScreen.SetActive(true);
                Application.LoadLevel(SceneManager.GetActiveScene().buildIndex + 1);
            }
        }
        else
        {
            SceneObjectsDisable();
            LoadingScreen.SetActive(true);
            Application.LoadLevel(SceneManager.GetActiveScene().buildIndex + 1);
        }
    }
    /// <summary>
    /// Goes back to the scene before this one in build order.
    /// </summary>
    public void MainMenuBtn()
    {
        Application.LoadLevel(SceneManager.GetActiveScene().buildIndex - 1);
    }

    /// <summary>
    /// Only the entry whose position equals SelectionIndex changes. If the index is past the end of
    /// SceneObjects, nothing happens.
    /// </summary>
    public void SceneObjectsDisable()
    {
        for (int i = 0; i < SceneObjects.Length; i++)
        {
            if (StaticVariables.SelectionIndex == i)
            {
                SceneObjects[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// Called by NoBtn and by AdManager after an ad; it affects only the entry at SelectionIndex.
    /// </summary>
    public void SceneObjectsEnable()
    {
        for (int i = 0; i < SceneObjects.Length; i++)
        {
            if (StaticVariables.SelectionIndex == i)
            {
                SceneObjects[i].SetActive(true);
            }
        }
    }

    /// <summary>
    /// Declining leaves the key at 1, so the vehicle stays locked.
    /// </summary>
    public void NoBtn()
    {
        SceneObjectsEnable();
        RewardAdScreen.SetActive(false);
    }

    /// <summary>
    /// GetComponent looks only on this GameObject, so AdManager has to sit next to this script.
    /// </summary>
    public void YesBtn()
    {
        RewardAdScreen.SetActive(false);
        GetComponent<AdManager>().ShowAd();
    }


}
