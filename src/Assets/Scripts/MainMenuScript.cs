using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using admob;

public class MainMenuScript : MonoBehaviour {

	public GameObject LoadingScreen;
	public GameObject ExitDialog;
	public GameObject Sound;
	public Sprite SoundOn;
	public Sprite SoundOff;
	private AudioSource audio;


    // Use this for initialization
    void Start() {

        Admob.Instance().initAdmob("YOUR_ADMOB_BANNER_ID", "YOUR_ADMOB_INTERSTITIAL_ID");
        Admob.Instance().showBannerRelative(AdSize.Banner, AdPosition.TOP_CENTER, 0, "defaultBanner");
        Admob.Instance().loadInterstitial();

        Time.timeScale = 1f;

		audio = GetComponent<AudioSource> ();
		if (StaticVariables.audioMute) {
			
			audio.mute = true;
			StaticVariables.audioMute = true;
			Sound.GetComponent<Image>().sprite = SoundOff;

		} else {
			
			audio.mute = false;
			StaticVariables.audioMute = false;
			Sound.GetComponent<Image>().sprite = SoundOn;
		}

        if (Admob.Instance().isInterstitialReady())
        {
            Admob.Instance().showInterstitial();

        }
        else
        {
            
        }
        LoadingScreen.SetActive (true);
		Invoke ("Loading", 4f);
	}

	// Update is called once per frame
	void Update () {

	
	}

	public void Play() {



		Application.LoadLevel (UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex + 1);

	}


	public void MoreApps()
	{				
			Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Maker");

	}

	public void RateUS()
	{

		#if UNITY_ANDROID


		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.examplemaker.driving.driver.parking.superdrparking.sim3d");

		#endif

		#if UNITY_IOS

		Application.OpenURL("http://itunes.apple.com/de/app/x-construction-simulator/id1159336156?mt=8");

		#endif

	}

    public void ExitBtn()
    {


		ExitDialog.SetActive (true);


	}

    public void YesBtn()
    {
		Application.Quit ();

	}

    public void NoBtn()
    {
		ExitDialog.SetActive (false);

	}

    public void SoundBtn()
    {
		
		if(StaticVariables.audioMute)
		{
			audio.mute = false;
			StaticVariables.audioMute = false;
			Sound.GetComponent<Image>().sprite = SoundOn;
			
		} else{
			audio.mute = true;
			StaticVariables.audioMute = true;
			Sound.GetComponent<Image>().sprite = SoundOff;
		}

	}


	public void Loading()
	{
		LoadingScreen.SetActive (false);

	}


}
