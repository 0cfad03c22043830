/*
 * Runs one race level. Awake reads the car and level chosen in Menu, activates that car, places it
 * at the level's start, turns on that level's rings, sets the time limit and starts a music track.
 * Update counts the clock down and polls the static flags that Checking sets, then calls
 * LevelComplete or LevelFailed and disables itself. Those two methods, like pause, show ads unless
 * the ADSUNLOCK pref is 1 and switch which entry of Panels is visible.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;

public class Level_Loading : MonoBehaviour {
	public GameObject[] LEvels_Rings;
	public GameObject[] Cars;
	public bool AdOnce;
	public GameObject player;
	public GameObject GamePlay,GamePlay1,GamePlay2,CompleteSound,Rain;
	public GameObject MainCam,Setting,Sterrringgggggggg,ColoursPAnel;
	public  Material[] SkyBoxes;
	/// <summary>
	/// Panels[0] stays on while driving and is swapped for Panels[1] on completion, Panels[2] on
	/// failure and Panels[3] on pause.
	/// </summary>
	public GameObject[] Player_Positions,Panels;
	public static bool levelcheck;
	/// <summary>
	/// LevelCompleteAnimation gates the countdown in Update; because it is static it keeps its
	/// value across scene loads, so Awake sets it back to true.
	/// </summary>
	public static bool complete,LevelCompleteAnimation,SettingBool;
	public int i,time,co;
	public int TotalRings;
	public Text Time_Text,Score_Text;
	string countText;

	private string timeLeftText=string.Empty;
	private int MINUTES;
	private int SECONDS;
	public float pos;
	public static int count;
	public GameObject PausePanel,GameVeiw;
	public float timeLeft = 300F;
	/// <summary>
	/// These two flags are static, so they still hold what NextLevel set after it loads scene 0.
	/// </summary>
	public static int nextlevelflag;
	public static bool AddCheck=true;
	/// <summary>
	/// Starts the ad SDK and then resets per-level state; Awake runs before any Update, so the car,
	/// camera target and clock are ready for the first frame.
	/// </summary>
	void Awake()
	{   admob.Admob.Instance().initAdmob("ca-app-pub-0000000000000000/0000000000", "ca-app-pub-0000000000000000/0000000001");

		Music2 ();
		nextlevelflag = 0;
		timeLeft = 300F;
		AdOnce = true;
		// Time.timeScale is global and is not reset by a scene load, so arriving from a paused
		// menu would otherwise leave the level frozen.
		Time.timeScale = 1;
		time = 2500;
		count = 0;
		LevelCompleteAnimation = true;
		i = 0;
		// Menu.CAr picks one of Cars[0] to Cars[4] to activate, and the camera is then told to
		// follow that car.
		if (Menu.CAr == 0)
		{
			player = Cars [0];

			player.SetActive (true);
		}
		if (Menu.CAr ==1) {
			player  = Cars [1];
			player.SetActive (true);
		}
		if (Menu.CAr ==2) {
			player = Cars[2];
			player.SetActive (true);
		}
		if (Menu.CAr == 3) {
			player = Cars [3];
			player.SetActive (true);
		}
		if (Menu.CAr == 4) {
			player = Cars [4];
			player.SetActive (true);
		}
		MainCam.GetComponent<RCC_Camera> ().playerCar = player.transform;
		// Each level number N from 1 to 14 uses index N-1 into Player_Positions and LEvels_Rings
		// and sets its own limits. For example, level 4 starts at Player_Positions[3], shows
		// LEvels_Rings[3], allows 180 seconds and sets TotalRings to 7. When Menu.Freemode is 1,
		// the Stunts child of the matching LevelN object is hidden.
		if (Menu.Level_No ==1) {
            
			LEvels_Rings [0].SetActive (true);
			timeLeft = 120;
			TotalRings = 5;
			player.transform.position = Player_Positions [0].transform.position;
			player.transform.rotation = Player_Positions [0].transform.rotation;
			if (Menu.Freemode == 1)
			{
				GameObject.Find("Level1").transform.FindChild("Stunts").transform.gameObject.SetActive(false);
			}
		}
		if (Menu.Level_No ==2) {
			timeLeft = 120;
			TotalRings = 5;
			player.transform.position=Player_Positions[1].transform.position;
			player.transform.rotation = Player_Positions [1].transform.rotation;
			LEvels_Rings [1].SetActive (true);
			if (Menu.Freemode == 1)
			{
				GameObject.Find("Level2").transform.FindChild("Stunts").transform.gameObject.SetActive(false);
			}
		}
		if (Menu.Level_No ==3) {
			timeLeft = 240;
			TotalRings = 5;
			player.transform.position = Player_Positions [2].transform.position;player.transform.rotation=Player_Positions[2].transform.rotation;
			LEvels_Rings [2].SetActive (true);
			if (Menu.Freemode == 1)
			{
				GameObject.Find("Level3").transform.FindChild("Stunts").transform.gameObject.SetActive(false);
			}
		}
		if (Menu.Level_No == 4) {
			timeLeft = 180;
			TotalRings = 7;
			player.transform.position=Player_Positions[3].transform.position;player.transform.rotation = Player_Positions [3].transform.rotation;
			LEvels_Rings [3].SetActive (true);
			if (Menu.Freemode == 1)
			{
				GameObject.Find("Level4").transform.FindChild("Stunts").transform.gameObject.SetActive(false);
			}
		}
		if (Menu.Level_No ==5){
			timeLeft = 240;
			TotalRings = 9;
			player.transform.position=Player_Positions[4].transform.position;player.transform.rotation=Player_Positions[4].transform.rotation;
			LEvels_Rings [4].SetActive (true);
			if (Menu.Freemode == 1)
			{
				GameObject.Find("Level5").transform.FindChild("Stunts").transform.gameObject.SetActive(false);
			}
		}
		if (Menu.Level_No == 6) {
			timeLeft = 180;
			TotalRings = 12;
			player.transform.position = Player_Positions [5].transform.position;
			player.transform.rotation = Player_Positions [5].transform.rotation;
			LEvels_Rings [5].SetActive (true);
			if (Menu.Freemode == 1)
			{ 
				GameObject.Find("Level6").transform.FindChild("Stunts").transform.gameObject.SetActive(false);
			}
		}
		if (Menu.Level_No == 7) {
				TotalRings = 12;timeLeft = 180;
				player.transform.position= Player_Positions[6].transform.position;player.transform.rotation = Player_Positions [6].transform.rotation;
				LEvels_Rings [6].SetActive (true);
				if (Menu.Freemode == 1)
				{
					GameObject.Find("Level7").transform.FindChild("Stunts").transform.gameObject.SetActive(false);
				}
			}
		if (Menu.Level_No == 8) {
			timeLeft = 180;
			TotalRings = 12;
			player.transform.position = Player_Positions [7].transform.position;
			player.transform.rotation = Player_Positions [7].transform.rotation;
			LEvels_Rings [7].SetActive (true);
			if (Menu.Freemode == 1)
			{
				GameObject.Find("Level8").transform.FindChild("Stunts").transform.gameObject.SetActive(false);
			}
		}
		if (Menu.Level_No == 9)
		{
			
			TotalRings = 16;timeLeft = 180;
			player.transform.position = Player_Positions [8].transform.position;player.transform.rotation = Player_Positions [8].transform.rotation;
			LEvels_Rings [8].SetActive (true);
			if (Menu.Freemode == 1)
			{
				GameObject.Find("Level9").transform.FindChild("Stunts").transform.gameObject.SetActive(false);
			}
		}
		if (Menu.Level_No == 10) {
			
			TotalRings = 20;timeLeft = 180;
			player.transform.position=Player_Positions[9].transform.position;player.transform.rotation=Player_Positions[9].transform.rotation;
			LEvels_Rings [9].SetActive (true);
			if (Menu.Freemode == 1)
			{
				GameObject.Find("Level10").transform.FindChild("Stunts").transform.gameObject.SetActive(false);
			}
		}
		if (Menu.Level_No == 11) {
			
			TotalRings = 20;timeLeft = 240;
			player.transform.position = Player_Positions [10].transform.position;
			player.transform.rotation = Player_Positions [10].transform.rotation;
			LEvels_Rings [10].SetActive (true);
			if (Menu.Freemode == 1)
			{
				GameObject.Find("Level11").transform.FindChild("Stunts").transform.gameObject.SetActive(false);
			}
		}
		if (Menu.Level_No == 12) {
			
			TotalRings = 20;timeLeft = 180;
			player.transform.position = Player_Positions [11].transform.position;
			player.transform.rotation = Player_Positions [11].transform.rotation;
			LEvels_Rings [11].SetActive (true);
			if (Menu.Freemode == 1)
			{
				GameObject.Find("Level12").transform.FindChild("Stunts").transform.gameObject.SetActive(false);
			}
		}
		if (Menu.Level_No == 13) {
		
			TotalRings = 20;timeLeft = 120;
			player.transform.position = Player_Positions [12].transform.position;player.transform.rotation = Player_Positions [12].transform.rotation;
			LEvels_Rings [12].SetActive (true);
			if (Menu.Freemode == 1)
			{
				GameObject.Find("Level13").transform.FindChild("Stunts").transform.gameObject.SetActive(false);
			}
		}
		if (Menu.Level_No == 14) {
			
			TotalRings = 20;timeLeft = 240;
			player.transform.position = Player_Positions [13].transform.position;player.transform.rotation = Player_Positions [13].transform.rotation;
			LEvels_Rings [13].SetActive (true);
			if (Menu.Freemode == 1)
			{
				GameObject.Find("Level14").transform.FindChild("Stunts").transform.gameObject.SetActive(false);
			}
		}
	}
	/// <summary>
	/// Music1 to Music3 each start one of the three gameplay sources and stop the other two, so
	/// only one track plays; Awake starts the second one.
	/// </summary>
	public void Music1()
	{
		GamePlay.GetComponent<AudioSource> ().Play ();
		GamePlay1.GetComponent<AudioSource> ().Stop ();
		GamePlay2.GetComponent<AudioSource> ().Stop ();
	}
	public void Music2()
	{
		GamePlay.GetComponent<AudioSource> ().Stop ();
		GamePlay1.GetComponent<AudioSource> ().Play ();
		GamePlay2.GetComponent<AudioSource> ().Stop ();
	}
	public void Music3()
	{
		GamePlay.GetComponent<AudioSource> ().Stop ();
		GamePlay1.GetComponent<AudioSource> ().Stop ();
		GamePlay2.GetComponent<AudioSource> ().Play ();
	}

	public void pause()
	{
		// GetInt returns 0 for a missing key, so ads show unless ADSUNLOCK has been saved as 1.
		if (PlayerPrefs.GetInt ("ADSUNLOCK") != 1)
		{
			
			admob.Admob.Instance().showBannerRelative(admob.AdSize.MediumRectangle, admob.AdPosition.MIDDLE_RIGHT,  0, "defaultBanner");
			AdOnce = true;
			// AdOnce is set true just before this test, so each call tries one interstitial. The
			// first provider in the chain that reports ready is shown, and the last one is called
			// when none is ready.
			if (AdOnce)
			{   
				if (Advertisement.IsReady())
				{
					Advertisement.Show();
				}
				else if (Heyzap.HZInterstitialAd.IsAvailable())
				{
					Heyzap.HZInterstitialAd.Show();
				}

				else if (AppLovin.IsIncentInterstitialReady())
				{
					AppLovin.ShowInterstitial();
				}
				else if (admob.Admob.Instance().isInterstitialReady()) {
					admob.Admob.Instance().showInterstitial();
				} else {
					StartApp.StartAppWrapper.showAd();
				}
				AdOnce = false;
			}
		}
		// A timeScale of zero freezes physics, makes Time.deltaTime 0 so the countdown stops, and
		// holds Invoke timers until playGame sets it back to 1.
		Time.timeScale = 0;
		Panels[3].SetActive (true);
		Panels[0].SetActive (false);

	}
    public void playGame()
    {
		admob.Admob.Instance().removeBanner("defaultBanner");
		Time.timeScale = 1;
        Panels[3].SetActive(false);
        Panels[0].SetActive(true);
    }
    public void Restart()
    {
		admob.Admob.Instance().removeBanner("defaultBanner");
		Time.timeScale = 1;
        // timeScale is restored first because pause left it at 0 and a scene load does not reset
        // it; the current scene is then reloaded by build index.
        SceneManager.LoadScene(Application.loadedLevel);
    }
    public void Home()
    {
		admob.Admob.Instance().removeBanner("defaultBanner");
		Time.timeScale = 1;
        SceneManager.LoadScene(0);
    }
    public void NextLevel()
    {
		admob.Admob.Instance().removeBanner("defaultBanner");
		// These flags are set before scene 0 loads so that code there can see a next level was
		// requested; this class's Awake puts nextlevelflag back to 0.
		AddCheck = false;
		nextlevelflag = 1;
		Time.timeScale = 1;
		Application.LoadLevel(0);
	

    }

    // Update is called once per frame
    void Update()
    {
		
        // The countdown runs only while LevelCompleteAnimation is true, and LevelComplete clears
        // it.
        if (LevelCompleteAnimation)
        {
            timeLeft -= Time.deltaTime;
            // Splits the remaining seconds into minutes and seconds: 125.7 gives MINUTES 2 and
            // SECONDS floor(5.7) = 5, displayed as " 02 : 05".
            MINUTES = Mathf.FloorToInt(timeLeft / 60F);
            SECONDS = Mathf.FloorToInt(timeLeft - MINUTES * 60);
            timeLeftText = string.Format(" {0:00} : {1:00}", MINUTES, SECONDS);
            Time_Text.text = timeLeftText;
            countText = count.ToString();
        }
        // Completion is tested before failure; disabling the component stops these checks from
        // repeating on later frames.
        if (Checking.LevelCompleteCheck == 1)
        {
            LevelComplete();
            this.enabled = false;
        }
        // Failure comes from the clock reaching zero, a LevelFail zone, or Checking.lives falling
        // to 0.
        if (timeLeft <= 0 || Checking.LevelFail == 1 ||Checking.lives==0)
        {
            LevelFailed();
            this.enabled = false;
        }
    }
    public void LevelComplete()
    {   if (PlayerPrefs.GetInt("ADSUNLOCK") != 1)
		{
			
			AdOnce = true;
            admob.Admob.Instance().showBannerRelative(admob.AdSize.MediumRectangle, admob.AdPosition.MIDDLE_RIGHT, 0, "defaultBanner");
			if (AdOnce) {

				// This uses the same provider chain as pause, but on completion this provider is
				// tried first.
				if (Heyzap.HZInterstitialAd.IsAvailable()) {
					Heyzap.HZInterstitialAd.Show ();
				} 

				else if (Advertisement.IsReady()) {
					Advertisement.Show ();
				} else if (AppLovin.IsIncentInterstitialReady()) {
					AppLovin.ShowInterstitial ();
				}
				else if (admob.Admob.Instance().isInterstitialReady()) {
					admob.Admob.Instance().showInterstitial();
				} else {
					StartApp.StartAppWrapper.showAd();
				}
				AdOnce = false;
			}
		}
        Panels[1].SetActive(true);
        Panels[0].SetActive(false);
        timeLeft = 600;
       
		// Records the level as cleared under a key built from its number; for example, level 4
		// stores 4 under "Level4".
		PlayerPrefs.SetInt ("Level" + Menu.Level_No.ToString (),Menu.Level_No);
        LevelCompleteAnimation = false;
        MainCam.GetComponent<RCC_Camera>().enabled = false;
		// Adds 50 to the saved coin total; a missing Coins key reads as 0, so the first clear
		// stores 50.
		PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") + 50);
    }
    public void LevelFailed()
    {
		if (PlayerPrefs.GetInt ("ADSUNLOCK") != 1) {
			admob.Admob.Instance().showBannerRelative(admob.AdSize.MediumRectangle, admob.AdPosition.MIDDLE_RIGHT,  0, "defaultBanner");
			AdOnce = true;
			if (AdOnce) {
				if (Advertisement.IsReady ()) {
					Advertisement.Show ();
				} else if (Heyzap.HZInterstitialAd.IsAvailable ()) {
					Heyzap.HZInterstitialAd.Show ();
				} else if (AppLovin.IsIncentInterstitialReady ()) {
					AppLovin.ShowInterstitial ();
				} else if (admob.Admob.Instance().isInterstitialReady()) {
					admob.Admob.Instance().showInterstitial();
				} else {
					StartApp.StartAppWrapper.showAd();
				}
				AdOnce = false;
			}
		}
        // As in LevelComplete, switching off the follow camera holds the view still behind the
        // result panel.
        MainCam.GetComponent<RCC_Camera>().enabled = false;
        Panels[2].SetActive(true);
        Panels[0].SetActive(false);
    }
    /// <summary>
    /// Hides the on-screen steering wheel image and pauses time while the colour panel is open;
    /// Drive reverses all three steps.
    /// </summary>
    public void SettingsButton()
    {
        Sterrringgggggggg.GetComponent<Image>().enabled = false;
        ColoursPAnel.SetActive(true);
        Time.timeScale = 0;
    }
    public void Drive()
    {
        Sterrringgggggggg.GetComponent<Image>().enabled = true;
        ColoursPAnel.SetActive(false);
        Time.timeScale = 1;
    }
    /// <summary>
    /// Opens the steering-mode panel; each of the three handlers below sets the two steering flags
    /// and then closes it.
    /// </summary>
    public void Controls()
    {
        Setting.SetActive(true);
    }
    public void tailt()
    {
        RCC_Settings.Instance.useAccelerometerForSteering = true;
        RCC_Settings.Instance.useSteeringWheelForSteering = false;
        Setting.SetActive(false);
    }
    public void steeringControl()
    {
        RCC_Settings.Instance.useSteeringWheelForSteering = true;
        RCC_Settings.Instance.useAccelerometerForSteering = false;
        Setting.SetActive(false);
    }
    /// <summary>
    /// Clearing both flags turns off both accelerometer and steering-wheel steering.
    /// </summary>
    public void uicontrollbutton()
    {
        RCC_Settings.Instance.useSteeringWheelForSteering = false;
        RCC_Settings.Instance.useAccelerometerForSteering = false;
        Setting.SetActive(false);

    }

}
