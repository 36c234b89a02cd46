/*
 * Runs a gameplay scene. Start sets up ads and audio, resets StaticVariables and places the chosen
 * level. Each frame, Update watches StaticVariables for failure (targetTime below zero or
 * GameOverFail) and for completion (isLevelCompleted). Either outcome pauses time, shows a result
 * screen and tries a Unity Ads video, falling back to an AdMob interstitial. Completion also
 * raises the PlayerPrefs UnlockedLevels value when the level just won is the highest one unlocked.
 * The remaining members are UI handlers plus the GameControlsEnable and GameControlsDisable pair,
 * which CarCollisionManager also calls.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class GameManager : MonoBehaviour
{
    public GameObject FailScreen;
    public GameObject SuccessScreen;
    public GameObject PauseScreen;
    public GameObject Sound;
    public GameObject Loading;
    public GameObject RccCanvas;
    public GameObject RccCamera;
    public GameObject ControlBtn;
    public GameObject RewardAdScreen;
    public GameObject TargetPanel;
    /// <summary>
    /// Mode applied on the next changeControl press, cycling 0, 1, 2.
    /// </summary>
    int nextControl = 0;
    public Sprite SoundOn;
    public Sprite SoundOff;
    public Sprite Steering;
    public Sprite Rightleft;
    public Sprite Tilt;
    /// <summary>
    /// Indexed by levelId - 1, while LevelPositions is indexed by levelId - 2 because level 1 keeps
    /// the vehicle where it stands.
    /// </summary>
    public GameObject[] Levels;
    /// <summary>
    /// The first five entries are hidden by turning off their Image and Button so the objects stay
    /// active; entries from index 5 on are deactivated outright.
    /// </summary>
    public GameObject[] GameControls;
    public GameObject[] LevelPositions;

 

    AudioSource audio;

    void Start()
    {

        admob.Admob.Instance().initAdmob("YOUR_ADMOB_BANNER_AD_UNIT_ID", "YOUR_ADMOB_INTERSTITIAL_AD_UNIT_ID");
        // The interstitial is loaded once at scene start so it may be ready when a result screen
        // appears.
        admob.Admob.Instance().loadInterstitial();

        nextControl = 0;

        Time.timeScale = 1;

        // Shared state is reset on every scene start, before the level is laid out.
        StaticVariables.reset();


        // Audio comes from the camera, and its mute state and the Sound button sprite both follow
        // StaticVariables.audioMute.
        audio = RccCamera.GetComponent<AudioSource>();

        if (StaticVariables.audioMute)
        {
            audio.mute = true;
            StaticVariables.audioMute = true;
            Sound.GetComponent<Image>().sprite = SoundOff;
        }
        else
        {
            audio.mute = false;
            StaticVariables.audioMute = false;
            Sound.GetComponent<Image>().sprite = SoundOn;
        }


        LevelIntialize();
    }

    void Update()
    {
        if (StaticVariables.targetTime < 0 || StaticVariables.GameOverFail)
        {

            // The condition stays true every frame, so isGameOver latches it and the fail screen
            // and ad run once per scene.
            if (!StaticVariables.isGameOver)
            {
                StaticVariables.isGameOver = true;
                // Update keeps running with timeScale at 0, only scaled time and physics stop.
                Time.timeScale = 0;
                FailScreen.SetActive(true);

                // Ad order: the Unity Ads video placement if ready, else an AdMob interstitial if
                // loaded, else nothing.
                if (Advertisement.IsReady())
                {
                    Advertisement.Show("video");
                    
                }
               else if (admob.Admob.Instance().isInterstitialReady())
				{
                    admob.Admob.Instance().showInterstitial();
                }
                else
                {
                }

                // The wheel control is switched off while the fail screen is up.
                if (StaticVariables.SteerControlActive)
                {
                    GameObject.FindGameObjectWithTag("Player").GetComponent<RCCCarControllerV2>().steeringWheelControl = false;
                }
            }

        }


        if (StaticVariables.isLevelCompleted)
        {
            // Clearing the flag first makes this block run once per completion even though Update
            // keeps polling.
            StaticVariables.isLevelCompleted = false;

            Time.timeScale = 0;
            GameControlsDisable();
            SuccessScreen.SetActive(true);

            if (StaticVariables.SteerControlActive)
            {
                GameObject.FindGameObjectWithTag("Player").GetComponent<RCCCarControllerV2>().steeringWheelControl = false;
            }

            if (Advertisement.IsReady())
            {
                Advertisement.Show("video");
                
            }
			else if (admob.Admob.Instance().isInterstitialReady())
			{
                admob.Admob.Instance().showInterstitial();
            }
            else
            {
            }


            // Unlocks only from the highest unlocked level. For example, UnlockedLevels 3 with
            // levelId 3 becomes 4, while replaying level 2 leaves it at 3.
            if (PlayerPrefs.GetInt("UnlockedLevels") == StaticVariables.levelId)
            {
                PlayerPrefs.SetInt("UnlockedLevels", PlayerPrefs.GetInt("UnlockedLevels") + 1);
            }
        }
    }

    /// <summary>
    /// Level 1 only activates its level object. Levels 2 to 20 first move the selected vehicle
    /// (RCCCarCamera.Vehicle[SelectionIndex]) to the matching LevelPositions entry, so level 7 uses
    /// LevelPositions[5]. Any other levelId activates nothing.
    /// </summary>
    public void LevelIntialize()
    {
        switch (StaticVariables.levelId)
        {

            case 1:
                Levels[StaticVariables.levelId - 1].SetActive(true);
                break;
            case 2:
                RccCamera.GetComponent<RCCCarCamera>().Vehicle[StaticVariables.SelectionIndex].transform.position = LevelPositions[StaticVariables.levelId - 2].transform.position;
                RccCamera.GetComponent<RCCCarCamera>().Vehicle[StaticVariables.SelectionIndex].transform.rotation = LevelPositions[StaticVariables.levelId - 2].transform.rotation;
                Levels[StaticVariables.levelId - 1].SetActive(true);
                break;
            case 3:
                RccCamera.GetComponent<RCCCarCamera>().Vehicle[StaticVariables.SelectionIndex].transform.position = LevelPositions[StaticVariables.levelId - 2].transform.position;
                RccCamera.GetComponent<RCCCarCamera>().Vehicle[StaticVariables.SelectionIndex].transform.rotation = LevelPositions[StaticVariables.levelId - 2].transform.rotation;
                Levels[StaticVariables.levelId - 1].SetActive(true);
                break;
            case 4:
                RccCamera.GetComponent<RCCCarCamera>().Vehicle[StaticVariables.SelectionIndex].transform.position = LevelPositions[StaticVariables.levelId - 2].transform.position;
                RccCamera.GetComponent<RCCCarCamera>().Vehicle[StaticVariables.SelectionIndex].transform.rotation = LevelPositions[StaticVariables.levelId - 2].transform.rotation;
                Levels[StaticVariables.levelId - 1].SetActive(true);
                break;
            case 5:
                RccCamera.GetComponent<RCCCarCamera>().Vehicle[StaticVariables.SelectionIndex].transform.position = LevelPositions[StaticVariables.levelId - 2].transform.position;
                RccCamera.GetComponent<RCCCarCamera>().Vehicle[StaticVariables.SelectionIndex].transform.rotation = LevelPositions[StaticVariables.levelId - 2].transform.rotation;
                Levels[StaticVariables.levelId - 1].SetActive(true);
                break;
            case 6:
                RccCamera.GetComponent<RCCCarCamera>().Vehicle[StaticVariables.SelectionIndex].transform.position = LevelPositions[StaticVariables.levelId - 2].transform.position;
                RccCamera.GetComponent<RCCCarCamera>().Vehicle[StaticVariables.SelectionIndex].transform.rotation = LevelPositions[StaticVariables.levelId - 2].transform.rotation;
                Levels[StaticVariables.levelId - 1].SetActive(true);
                break;
            case 7:
                RccCamera.GetComponent<RCCCarCamera>().Vehicle[StaticVariables.SelectionIndex].transform.position = LevelPositions[StaticVariables.levelId - 2].transform.position;
                RccCamera.GetComponent<RCCCarCamera>().Vehicle[StaticVariables.SelectionIndex].transform.rotation = LevelPositions[StaticVariables.levelId - 2].transform.rotation;
                Levels[StaticVariables.levelId - 1].SetActive(true);
                break;
            case 8:
                RccCamera.GetComponent<RCCCarCamera>().Vehicle[StaticVariables.SelectionIndex].transform.position = LevelPositions[StaticVariables.levelId - 2].transform.position;
                RccCamera.GetComponent<RCCCarCamera>().Vehicle[StaticVariables.SelectionIndex].transform.rotation = LevelPositions[StaticVariables.levelId - 2].transform.rotation;
                Levels[StaticVariables.levelId - 1].SetActive(true);
                break;
            case 9:
                RccCamera.GetComponent<RCCCarCamera>().Vehicle[StaticVariables.SelectionIndex].transform.position = LevelPositions[StaticVariables.levelId - 2].transform.position;
                RccCamera.GetComponent<RCCCarCamera>().Vehicle[StaticVariables.SelectionIndex].transform.rotation = LevelPositions[StaticVariables.levelId - 2].transform.rotation;
                Levels[StaticVariables.levelId - 1].SetActive(true);
                break;
            case 10:
                RccCamera.GetComponent<RCCCarCamera>().Vehicle[StaticVariables.SelectionIndex].transform.position = LevelPositions[StaticVariables.levelId - 2].transform.position;
                RccCamera.GetComponent<RCCCarCamera>().Vehicle[StaticVariables.SelectionIndex].transform.rotation = LevelPositions[StaticVariables.levelId - 2].transform.rotation;
                Levels[StaticVariables.levelId - 1].SetActive(true);
                break;
            case 11:
                RccCamera.GetComponent<RCCCarCamera>().Vehicle[StaticVariables.SelectionIndex].transform.position = LevelPositions[StaticVariables.levelId - 2].transform.position;
                RccCamera.GetComponent<RCCCarCamera>().Vehicle[StaticVariables.SelectionIndex].transform.rotation = LevelPositions[StaticVariables.levelId - 2].transform.rotation;
                Levels[StaticVariables.levelId - 1].SetActive(true);
                break;
            case 12:
                RccCamera.GetComponent<RCCCarCamera>().Vehicle[StaticVariables.SelectionIndex].transform.position = LevelPositions[StaticVariables.levelId - 2].transform.position;
                RccCamera.GetComponent<RCCCarCamera>().Vehicle[StaticVariables.SelectionIndex].transform.rotation = LevelPositions[StaticVariables.levelId - 2].transform.rotation;
                Levels[StaticVariables.levelId - 1].SetActive(true);
                break;
            case 13:
                RccCamera.GetComponent<RCCCarCamera>().Vehicle[StaticVariables.SelectionIndex].transform.position = LevelPositions[StaticVariables.levelId - 2].transform.position;
                RccCamera.GetComponent<RCCCarCamera>().Vehicle[StaticVariables.SelectionIndex].transform.rotation = LevelPositions[StaticVariables.levelId - 2].transform.rotation;
                Levels[StaticVariables.levelId - 1].SetActive(true);
                break;
            case 14:
                RccCamera.GetComponent<RCCCarCamera>().Vehicle[StaticVariables.SelectionIndex].transform.position = LevelPositions[StaticVariables.levelId - 2].transform.position;
                RccCamera.GetComponent<RCCCarCamera>().Vehicle[StaticVariables.SelectionIndex].transform.rotation = LevelPositions[StaticVariables.levelId - 2].transform.rotation;
                Levels[StaticVariables.levelId - 1].SetActive(true);
                break;
            case 15:
                RccCamera.GetComponent<RCCCarCamera>().Vehicle[StaticVariables.SelectionIndex].transform.position = LevelPositions[StaticVariables.levelId - 2].transform.position;
                RccCamera.GetComponent<RCCCarCamera>().Vehicle[StaticVariables.SelectionIndex].transform.rotation = LevelPositions[StaticVariables.levelId - 2].transform.rotation;
                Levels[StaticVariables.levelId - 1].SetActive(true);
                break;
            case 16:
                RccCamera.GetComponent<RCCCarCamera>().Vehicle[StaticVariables.SelectionIndex].transform.position = LevelPositions[StaticVariables.levelId - 2].transform.position;
                RccCamera.GetComponent<RCCCarCamera>().Vehicle[StaticVariables.SelectionIndex].transform.rotation = LevelPositions[StaticVariables.levelId - 2].transform.rotation;
                Levels[StaticVariables.levelId - 1].SetActive(true);
                break;
            case 17:
                RccCamera.GetComponent<RCCCarCamera>().Vehicle[StaticVariables.SelectionIndex].transform.position = LevelPositions[StaticVariables.levelId - 2].transform.position;
                RccCamera.GetComponent<RCCCarCamera>().Vehicle[StaticVariables.SelectionIndex].transform.rotation = LevelPositions[StaticVariables.levelId - 2].transform.rotation;
                Levels[StaticVariables.levelId - 1].SetActive(true);
                break;
            case 18:
                RccCamera.GetComponent<RCCCarCamera>().Vehicle[StaticVariables.SelectionIndex].transform.position = LevelPositions[StaticVariables.levelId - 2].transform.position;
                RccCamera.GetComponent<RCCCarCamera>().Vehicle[StaticVariables.SelectionIndex].transform.rotation = LevelPositions[StaticVariables.levelId - 2].transform.rotation;
                Levels[StaticVariables.levelId - 1].SetActive(true);
                break;
            case 19:
                RccCamera.GetComponent<RCCCarCamera>().Vehicle[StaticVariables.SelectionIndex].transform.position = LevelPositions[StaticVariables.levelId - 2].transform.position;
                RccCamera.GetComponent<RCCCarCamera>().Vehicle[StaticVariables.SelectionIndex].transform.rotation = LevelPositions[StaticVariables.levelId - 2].transform.rotation;
                Levels[StaticVariables.levelId - 1].SetActive(true);
                break;
            case 20:
                RccCamera.GetComponent<RCCCarCamera>().Vehicle[StaticVariables.SelectionIndex].transform.position = LevelPositions[StaticVariables.levelId - 2].transform.position;
                RccCamera.GetComponent<RCCCarCamera>().Vehicle[StaticVariables.SelectionIndex].transform.rotation = LevelPositions[StaticVariables.levelId - 2].transform.rotation;
                Levels[StaticVariables.levelId - 1].SetActive(true);
                break;
        }
    }

    public void GameControlsDisable()
    {
        // Controls below index 5 keep their GameObjects active, and only their image and button
        // input are switched off.
        for (int i = 0; i < GameControls.Length; i++)
        {
            if (i < 5)
            {
                GameControls[i].GetComponent<Image>().enabled = false;
                GameControls[i].GetComponent<Button>().interactable = false;
            }
            else
            {
                GameControls[i].SetActive(false);
            }


        }
    }

    /// <summary>
    /// Mirror of GameControlsDisable with the same index split at 5.
    /// </summary>
    public void GameControlsEnable()
    {
        for (int i = 0; i < GameControls.Length; i++)
        {
            if (i < 5)
            {
                GameControls[i].GetComponent<Image>().enabled = true;
                GameControls[i].GetComponent<Button>().interactable = true;
            }
            else
            {
                GameControls[i].SetActive(true);
            }
        }
    }

    /// <summary>
    /// Mutes the audio without touching StaticVariables.audioMute, so ResumeGame can restore the
    /// player's setting, and then tries the same ad order as the result screens.
    /// </summary>
    public void PauseGame()
    {
        PauseScreen.SetActive(true);
        Time.timeScale = 0;
        audio.mute = true;

        if (StaticVariables.SteerControlActive)
        {
            GameObject.FindGameObjectWithTag("Player").GetComponent<RCCCarControllerV2>().steeringWheelControl = false;
        }
        if (Advertisement.IsReady())
        {
            Advertisement.Show("video");
            
        }
       else if (admob.Admob.Instance().isInterstitialReady())
		{
            admob.Admob.Instance().showInterstitial();
        }
        else
        {
        }
    }

    /// <summary>
    /// Restores time, controls and wheel steering if that mode is active, then reapplies the stored
    /// mute setting and its sprite.
    /// </summary>
    public void ResumeGame()
    {
        PauseScreen.SetActive(false);
        Time.timeScale = 1;

        GameControlsEnable();

        if (StaticVariables.SteerControlActive)
        {
            GameObject.FindGameObjectWithTag("Player").GetComponent<RCCCarControllerV2>().steeringWheelControl = true;
        }

        if (StaticVariables.audioMute)
        {
            audio.mute = true;
            StaticVariables.audioMute = true;
            Sound.GetComponent<Image>().sprite = SoundOff;
            Debug.Log("AudioMute" + audio.mute);
        }
        else
        {

            Debug.Log("AudioMute" + audio.mute);

            audio.mute = false;
            StaticVariables.audioMute = false;
            Sound.GetComponent<Image>().sprite = SoundOn;
            Debug.Log("AudioMute" + audio.mute);

        }
    }

    public void RestartGame()
    {
        // Reloads the current scene, and Start then resets StaticVariables again.
        Application.LoadLevel(Application.loadedLevel);
    }

    public void Next()
    {
        // Leaves the level by scene name rather than by build index.
        Application.LoadLevel("LevelSelection");
    }

    public void Home()
    {
        Application.LoadLevel("MainMenu");
    }

    /// <summary>
    /// Flips the shared mute flag together with the audio source and the button sprite.
    /// </summary>
    public void SoundBtn()
    {
        if (StaticVariables.audioMute)
        {
            audio.mute = false;
            StaticVariables.audioMute = false;
            Sound.GetComponent<Image>().sprite = SoundOn;
        }
        else
        {
            audio.mute = true;
            StaticVariables.audioMute = true;
            Sound.GetComponent<Image>().sprite = SoundOff;
        }
    }

    /// <summary>
    /// Mode 0 turns off both wheel and accelerometer steering, mode 1 turns on accelerometer
    /// steering, and mode 2 turns on wheel steering and sets SteerControlActive, which other
    /// handlers check.
    /// </summary>
    public void changeControl()
    {
        if (nextControl == 0)
        {
            ControlBtn.GetComponent<Image>().sprite = Tilt;
            GameObject.FindGameObjectWithTag("Player").GetComponent<RCCCarControllerV2>().steeringWheelControl = false;
            GameObject.FindGameObjectWithTag("Player").GetComponent<RCCCarControllerV2>().useAccelerometerForSteer = false;
            StaticVariables.SteerControlActive = false;
        }
        else if (nextControl == 1)
        {
            ControlBtn.GetComponent<Image>().sprite = Steering;
            GameObject.FindGameObjectWithTag("Player").GetComponent<RCCCarControllerV2>().steeringWheelControl = false;
            GameObject.FindGameObjectWithTag("Player").GetComponent<RCCCarControllerV2>().useAccelerometerForSteer = true;
            StaticVariables.SteerControlActive = false;
        }
        else
        {
            ControlBtn.GetComponent<Image>().sprite = Rightleft;
            GameObject.FindGameObjectWithTag("Player").GetComponent<RCCCarControllerV2>().steeringWheelControl = true;
            GameObject.FindGameObjectWithTag("Player").GetComponent<RCCCarControllerV2>().useAccelerometerForSteer = false;
            StaticVariables.SteerControlActive = true;
        }

        // Wraps from 3 back to 0, so presses go 0, 1, 2, 0.
        nextControl++;
        if (nextControl == 3)
        {
            nextControl = 0;
        }
    }

    public void RateUS()
    {
        // Opens a fixed store page through Application.OpenURL.
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.galvolix.driving.driver.parking.superdrparking.sim3d");
    }

    /// <summary>
    /// Declining the ad restores time first, because CarCollisionManager.GameFail counts its
    /// one-second delay in scaled time before GameOverFail shows the fail screen.
    /// </summary>
    public void NoBtn()
    {
        Time.timeScale = 1;
        RewardAdScreen.SetActive(false);
        GameObject.FindGameObjectWithTag("Player").GetComponent<CarCollisionManager>().GameFail();
    }

    /// <summary>
    /// Time stays at 0 during the ad until an AdManager callback sets it back; AdManager must be on
    /// this GameObject.
    /// </summary>
    public void YesBtn()
    {
        RewardAdScreen.SetActive(false);
        gameObject.GetComponent<AdManager>().ShowAd();
    }

    /// <summary>
    /// Pausing here also holds CarCollisionManager's pending NextPoint Invoke until TargetYes
    /// restores time.
    /// </summary>
    public void TargetPanelON()
    {
        Time.timeScale = 0;
        TargetPanel.SetActive(true);
    }

    public void TargetYes()
    {
        Time.timeScale = 1;
        TargetPanel.SetActive(false);
    }
}
