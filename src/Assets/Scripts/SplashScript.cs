/*
 * Sets up AdMob with a top-center banner and a preloaded interstitial, initializes Unity Ads and
 * logs its status, then loads the next scene in build order after two seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;
using admob;

public class SplashScript : MonoBehaviour
{

    public GameObject Loading;

    // Use this for initialization
    void Start()
    {
        Admob.Instance().initAdmob("YOUR_ADMOB_BANNER_ID", "YOUR_ADMOB_INTERSTITIAL_ID");
        Admob.Instance().showBannerRelative(AdSize.Banner, AdPosition.TOP_CENTER, 0, "defaultBanner");
        Admob.Instance().loadInterstitial();
        Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID");
        Debug.Log("Unity Ads initialized: " + Advertisement.isInitialized);
        Debug.Log("Unity Ads is supported: " + Advertisement.isSupported);
        Debug.Log("Unity Ads test mode enabled: " + Advertisement.testMode);

        // WaitForSeconds uses scaled time, so the time scale must be 1 before the delayed load
        // starts.
        Time.timeScale = 1f;
        StartCoroutine(LoadMainMenu());

    }

    // Update is called once per frame
    void Update()
    {

    }

    IEnumerator LoadMainMenu()
    {
        yield return new WaitForSeconds(2.0f);
        Application.LoadLevel(UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex + 1);
    }
}
