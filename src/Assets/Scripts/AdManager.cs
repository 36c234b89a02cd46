/*
 * Shows a rewarded video ad through Unity Ads and acts on how it ended. ShowAd passes the
 * placement in zone with AdCallbackhandler as the result callback. A finished ad stores 2 under
 * the PlayerPrefs key for the current StaticVariables.SelectionIndex. A skipped or failed ad shows
 * videoFail, and RemoveRewardedVid hides it 2.5 seconds later. StaticVariables.AutoSelectLevel
 * picks where each outcome goes: the AutoSelectionScript on this same object during vehicle
 * selection, or a SendMessage to the object tagged Player during a level.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class AdManager : MonoBehaviour
{
    /// <summary>
    /// Placement id handed to Advertisement.Show.
    /// </summary>
    public string zone;
    public GameObject panel, Bike,videoFail,male1Btn,male2Btn,female1Btn,female2Btn;

    void Awake()
    {
        print("Obsario Add Manager");
    }


    public void ShowAd()
    {


        ShowOptions options = new ShowOptions();
        options.resultCallback = AdCallbackhandler;
        Advertisement.Show(zone, options);
    }

    void AdCallbackhandler(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:

               
                // Value 2 marks the vehicle as unlocked, since AutoSelectionScript.SelectBtn opens
                // the ad prompt only while a key holds 1. Index 0 has no key here.
                if (StaticVariables.SelectionIndex == 1)
                {
                    PlayerPrefs.SetInt("RewardAd1", 2);
                }
                if (StaticVariables.SelectionIndex == 2)
                {
                    PlayerPrefs.SetInt("RewardAd2", 2);
                }
                if (StaticVariables.SelectionIndex == 3)
                {
                    PlayerPrefs.SetInt("RewardAd3", 2);
                }
                if (StaticVariables.SelectionIndex == 4)
                {
                    PlayerPrefs.SetInt("RewardAd4", 2);
                }
                if (StaticVariables.SelectionIndex == 5)
                {
                    PlayerPrefs.SetInt("RewardAd5", 2);
                }

                // On the selection screen this re-activates the SceneObjects entry for the chosen
                // index. In a level, RewardedAdBack (for example CarCollisionManager's) restores
                // time and unfreezes the car.
                if(StaticVariables.AutoSelectLevel)
                {
                    gameObject.GetComponent<AutoSelectionScript>().SceneObjectsEnable();
                }
                else
                {
                    GameObject.FindGameObjectWithTag("Player").SendMessage("RewardedAdBack");
                }
                

                Debug.Log("Ad Finished. Rewarding player...");
                break;
            case ShowResult.Skipped:
                panel.SetActive(false);
                videoFail.SetActive(true);
                // Invoke counts scaled time, so time has to run here or RemoveRewardedVid would
                // never fire.
                Time.timeScale = 1;
                Invoke("RemoveRewardedVid", 2.5f);


                Debug.Log("Ad skipped. Son, I am dissapointed in you");
                break;
            case ShowResult.Failed:
                panel.SetActive(false);
                videoFail.SetActive(true);

                // On the selection screen the chosen scene object is switched off now and switched
                // back on by RemoveRewardedVid.
                if(StaticVariables.AutoSelectLevel)
                {
                    gameObject.GetComponent<AutoSelectionScript>().SceneObjectsDisable();
                }
                else
                {
                    Time.timeScale = 1;
                }

                Invoke("RemoveRewardedVid", 2.5f);

                break;
        }
    }

    /// <summary>
    /// Closes the failure notice. In a level, GameFail leads CarCollisionManager to set
    /// GameOverFail one second later, which GameManager.Update turns into the fail screen.
    /// </summary>
    void RemoveRewardedVid()
    {
        videoFail.SetActive(false);

        if (StaticVariables.AutoSelectLevel)
        {
            gameObject.GetComponent<AutoSelectionScript>().SceneObjectsEnable();
        }
        else
        {
            GameObject.FindGameObjectWithTag("Player").SendMessage("GameFail");
        }
    }
}
