/*
 * Runs one gameplay scene. On load it turns on one random prop set, enables the level object for
 * the saved current level and gathers the cameras' audio listeners. Ok_dailoug_pressed releases
 * the truck's physics, starts the timer and, one second later, looks up the tagged main camera,
 * whose position Update then copies into camPos. Pause, resume, fail and complete each switch the
 * truck's kinematic flag, the gameplay sound and, for pause and resume, the listeners. Fail and
 * complete share one flag, so only the first of them runs per scene load. Level progress, XP and
 * the rate-prompt counters live in PlayerPrefs.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Holoville.HOTween;

public class Gameplay_Script_Handler : MonoBehaviour {

	public bool skyboxrotation;
	public bool displayobjective;
	public GameObject objective_dailoug;

	public GameObject gp_1;
	public GameObject gp_2;
	public GameObject gp_3;
	public GameObject gp_4;

	public GameObject main_camera;
	public GameObject second_camera;
	public GameObject third_camera;

	public GameObject pause_dailoug;

	public GameObject level_fail;
	public GameObject level_complete;

	public GameObject[] totalLevels;
    public GameObject GP_sound;
    /// <summary>
    /// Set by the first of level_fail_dailoug or level_complete_dailoug and never cleared in this
    /// class, so the other one and any repeat call are ignored until the scene loads again.
    /// </summary>
    public  bool level_complete_or_fail_event;
    public  bool displayAdsOnce;
    public bool level_complete_test;
	public bool level_fail_test;
	public AudioListener[] audio;
	/// <summary>
	/// Sizes the audio array. Slots 0, 1 and 2 are written for each assigned camera, so this must
	/// be at least the highest used slot plus one.
	/// </summary>
	public int totalCamerasUsed_MainCameras;
	public int selectedLevel_Prefs;
	public int unlockedLevel_Prefs;

	public LevelTimer_System lts;
	public AudioSource ButtonClick,HornSound;
	public GameObject Truck;
	public GameObject camPos;
	/// <summary>
	/// While true, Update copies the found camera's local position into camPos every frame. Pause,
	/// fail and complete clear it.
	/// </summary>
	public bool isCameraGet;
	public float camSpeed = 0.03f;
	public Transform[] LongDriveRandomPositions;
	public GameObject[] LevelProps;
	public soundManagerGamePlay soundManagerGamePlayHandler;
	public GameObject LevelfailSound;
	public GameObject LevelCompletelSound;
   public  bool isObjectiveOk;


	public GameObject ArrowControl;
	public GameObject RateUsDialogue;
	public Text ScoreText;
	private int levelCompleteScore;
	/// <summary>
	/// Static handle to the instance whose Awake ran last; it is reassigned on every scene load.
	/// </summary>
	public static Gameplay_Script_Handler gsh;
	public GameObject Rcc_maincamera;
	void Awake () 
	{
		gsh = this;
		selectedLevel_Prefs = PlayerPrefs.GetInt (GameConstants.currentLevelPref,1);
		// Random.Range with int arguments excludes the upper bound. With three prop sets,
		// randProps is 0, 1 or 2, and exactly one set stays active. An empty array skips the loop.
		int randProps = Random.Range(0,LevelProps.Length);
		for (int i = 0; i < LevelProps.Length; i++) {
			if(i == randProps){
				LevelProps [i].SetActive (true);
			} else {
				LevelProps [i].SetActive (false);
			}
		}

        unlockedLevel_Prefs   = PlayerPrefs.GetInt(GameConstants.unlockLevelPref,1);
		// Time scale carries over scene loads. Setting it here clears the near-zero value that
		// pause leaves behind.
		Time.timeScale = 1;
		gettingAllCameras_AudioListeners();

		
		// Levels above 15 load no level object. loadLevel indexes totalLevels by the level number
		// itself, so level 5 needs at least six entries.
		if(selectedLevel_Prefs <= 15)
		loadLevel (selectedLevel_Prefs);
	}

	void gettingAllCameras_AudioListeners()
	{
		// Slot order is fixed: 0 main, 1 second, 2 third. A camera left unassigned leaves its slot
		// null.
		audio = new AudioListener[totalCamerasUsed_MainCameras];
		if(main_camera != null)
		audio [0] = main_camera.GetComponent <AudioListener>();
		if(second_camera != null)
		audio [1] = second_camera.GetComponent <AudioListener>();
		if(third_camera != null)
		audio [2] = third_camera.GetComponent <AudioListener>();
	}
    // Use this for initialization
    void Start () 
	{
		soundManagerGamePlayHandler.playGp (true);
		ConsoliGSSUtills.hideBanner();
	}


	public void Rcc_CameraGet(){
		// Does nothing while no object carries the MainCamera tag, which leaves isCameraGet false.
		if (GameObject.FindWithTag ("MainCamera")) {
			isCameraGet = true;
			Rcc_maincamera = GameObject.FindWithTag ("MainCamera");
		}
	}

    // Update is called once per frame
    void Update () 
	{
		if (isCameraGet) {
			// Records where the camera sits, so that resume_game_play and next_button_pressed can
			// place it again relative to camPos.
			camPos.transform.localPosition = Rcc_maincamera.transform.localPosition;
		}
		if(Input.GetKeyDown(KeyCode.Escape))
		pause_game_play();
		if (level_complete_test == true) 
		{
			// The flag is cleared before the dialog call, so each time it is set from the
			// inspector or another script triggers exactly one call.
			level_complete_test = false;
			level_complete_dailoug();
		}

		if(level_fail_test == true)
		{
			level_fail_test = false;
			level_fail_dailoug();
		}

	}


	public void hide_all_game_play_buttons()
	{
		gp_1.SetActive(false);
		gp_2.SetActive(false);
		gp_3.SetActive(false);
		gp_4.SetActive(false);
	}


	public void show_all_game_play_buttons()
	{
		gp_1.SetActive(true);
		gp_2.SetActive(true);
		gp_3.SetActive(true);
		gp_4.SetActive(true);
	}


	public void display_objective_dailoug()
	{
		objective_dailoug.SetActive (true);
		objective_text ();
	}



	public void display_objective_dailoug_InGame(string text)
	{
		// Stops the TimeScript on this same object. Ok_dailoug_pressed starts it again.
		GetComponent<TimeScript> ().Stop = true;
		objective_dailoug.SetActive (true);
		objective_text_InGame(text);
	}

	public void objective_text_InGame(string text)
	{
		// The dialog's text must sit at child 1's child 0; a different hierarchy throws here.
		objective_dailoug.transform.GetChild (1).GetChild (0).GetComponent<Text> ().text = text; 
	}
	void objective_text()
    {
		// Levels outside 1 to 10 keep whatever text the dialog already holds.
		if (selectedLevel_Prefs == 1) 
		{
			objective_dailoug.transform.GetChild (1).GetChild (0).GetComponent<Text> ().text = "Let’s Drive Army Bus and take Hulk to final destination!"; 
		}
		if (selectedLevel_Prefs == 2) 
		{
			objective_dailoug.transform.GetChild (1).GetChild (0).GetComponent<Text> ().text = "The roads are block take the hulk to airport by jeep"; 
		}
		if (selectedLevel_Prefs == 3) 
		{
			objective_dailoug.transform.GetChild (1).GetChild (0).GetComponent<Text> ().text = "Roads are blocked due to landsliding.Transport these vehicles by Airplane. Tilt the mobile to control the Airplane"; 
		}
		if (selectedLevel_Prefs == 4) 
		{
			objective_dailoug.transform.GetChild (1).GetChild (0).GetComponent<Text> ().text = "Airplne has landed successfully take these Hulk to final destination"; 
		}
		if (selectedLevel_Prefs == 5) 
		{
			objective_dailoug.transform.GetChild (1).GetChild (0).GetComponent<Text> ().text = "Take these High Profile Criminals to the central Jail "; 
		}
		if (selectedLevel_Prefs == 6) 
		{
			objective_dailoug.transform.GetChild (1).GetChild (0).GetComponent<Text> ().text = "Road is blocked due to Accident, Take these Hulk in the Speed Boat"; 
		}
		if (selectedLevel_Prefs == 7) 
		{
			objective_dailoug.transform.GetChild (1).GetChild (0).GetComponent<Text> ().text = "Let’s Drive Army Bus and take Hulk to final destination!"; 
		}
		if (selectedLevel_Prefs == 8) 
		{
			objective_dailoug.transform.GetChild (1).GetChild (0).GetComponent<Text> ().text = "The roads are block take the hulk to airport by jeep"; 
		}
		if (selectedLevel_Prefs == 9) 
		{
			objective_dailoug.transform.GetChild (1).GetChild (0).GetComponent<Text> ().text = "Airplne has landed successfully take these Hulk to final destination"; 
		}
		if (selectedLevel_Prefs == 10) 
		{
			objective_dailoug.transform.GetChild (1).GetChild (0).GetComponent<Text> ().text = "Road is blocked due to Accident, Take these Hulk in the Speed Boat"; 
		}

	}
	public void Ok_dailoug_pressed()
	{
		soundManagerGamePlayHandler.playButtonClickedSound();
		objective_dailoug.SetActive(false);
		// The daylight cycle starts only in scenes that have skyboxrotation set.
		if (skyboxrotation) {
			lts.callDay_lightSystem();
		}
		GetComponent<TimeScript> ().Stop = false;
		// Two seconds after the dialog closes, gp_4 is hidden on levels 1, 8, 11 and 14.
		StartCoroutine(disable_game_play_buttons_on_start(2f));
		// Both resume methods read this to decide whether the truck may move again.
		isObjectiveOk = true;
		Truck.GetComponent<Rigidbody>().isKinematic = false;
		// Invoke counts scaled time, so pausing before the second passes delays the camera lookup.
		Invoke ("Rcc_CameraGet", 1);
	}

    // Disabling Game play buttons on start of the game.
    IEnumerator disable_game_play_buttons_on_start(float disable_time)
    {
	yield return new WaitForSeconds(disable_time);
	if (selectedLevel_Prefs == 1 || selectedLevel_Prefs == 8 || selectedLevel_Prefs == 11 || selectedLevel_Prefs == 14) 
	{
		gp_4.SetActive(false);
	}
    }

    // Changing prespective from first person prespective to third person prespective
    public void change_camera_prespective()
	{
		soundManagerGamePlayHandler.playButtonClickedSound();
		
		// Cycles main, then second, then third, then back to main. The first active camera in that
		// order decides the step; if none is active, nothing changes.
		if (main_camera.activeSelf) 
		{
			main_camera.SetActive(false);
			second_camera.SetActive(true);
			third_camera.SetActive(false);
		} 
		else if (second_camera.activeSelf) 
		{
			main_camera.SetActive(false);
			second_camera.SetActive(false);
			third_camera.SetActive(true);
		}
		else if (third_camera.activeSelf) 
		{
			main_camera.SetActive(true);
			second_camera.SetActive(false);
			third_camera.SetActive(false);
		}
	}



	// Disliked button pressed.
	public void dislike()
    {
		soundManagerGamePlayHandler.playButtonClickedSound();
        ConsoliGSSUtills.sendFeedbackEmail();
    }

	public void ResetJeep()
    {
	 	soundManagerGamePlayHandler.playButtonClickedSound();
		// Indexes totalLevels by level number, matching loadLevel.
		totalLevels[selectedLevel_Prefs].GetComponent<LevelsArchitecture>().ResetVehicle();
    }


	public void pause_game_play()
	{
		soundManagerGamePlayHandler.playButtonClickedSound();
		isCameraGet = false;
		Truck.GetComponent<Rigidbody>().isKinematic = true;
		soundManagerGamePlayHandler.playGp(false);
		foreach (AudioListener a in audio) 
		{
			a.enabled = false;
		}
		pause_dailoug.SetActive (true);
		// The coroutine starts before the time scale drops, and its scaled wait is then measured
		// at the scale set below.
		StartCoroutine(PauseShowAds());
		// A near-zero scale instead of zero still lets scaled timers advance, at 0.00001 game
		// seconds per real second, so PauseShowAds' wait ends after about one real second.
		Time.timeScale = 0.00001f;
	}

	public void resume_on_settings()
	{
		soundManagerGamePlayHandler.playButtonClickedSound();
		
		foreach (AudioListener a in audio) 
		{
			a.enabled = true;
		}
		soundManagerGamePlayHandler.playGp (true);
		Time.timeScale = 1;
		pause_dailoug.SetActive (false);
		// The truck stays kinematic if the objective dialog was never closed.
		Truck.GetComponent<Rigidbody>().isKinematic = !isObjectiveOk;
	}

	public void resume_game_play()
	{
		soundManagerGamePlayHandler.playButtonClickedSound();
		// Camera following resumes only if the camera was found earlier.
		isCameraGet = Rcc_maincamera != null;
		// 70 * Time.deltaTime depends on the current frame time. At a delta of 0.016 s the camera
		// is raised about 1.1 units above camPos. Before the camera is found there is none to move,
		// and before the objective is closed the truck stays held.
		if (isCameraGet)
		Rcc_maincamera.transform.localPosition = new Vector3 (camPos.transform.localPosition.x, camPos.transform.localPosition.y + 70 * Time.deltaTime, camPos.transform.localPosition.z);
		Truck.GetComponent<Rigidbody>().isKinematic = !isObjectiveOk;
		foreach (AudioListener a in audio) 
		{
			a.enabled = true;
		}
		soundManagerGamePlayHandler.playGp (true);
		// Uses the same level list as disable_game_play_buttons_on_start, but applies it at once.
		if (selectedLevel_Prefs == 1 || selectedLevel_Prefs == 8 || selectedLevel_Prefs == 11 || selectedLevel_Prefs == 14) 
		{
			gp_4.SetActive(false);
		}
		Time.timeScale = 1;
		pause_dailoug.SetActive (false);
		ConsoliGSSUtills.hideBanner();
	}



	public void restart_game_play()
	{
		soundManagerGamePlayHandler.playButtonClickedSound();
		// Resets the time scale before the reload, since it would otherwise carry the paused value
		// into the new scene.
		Time.timeScale = 1;
		Application.LoadLevel (Application.loadedLevelName);
	    ConsoliGSSUtills.hideBanner();
	}

	public void home()
	{
		soundManagerGamePlayHandler.playButtonClickedSound();
		// Resetting the scale first makes the 1.5-second ad wait run at normal speed.
		Time.timeScale = 1;

		StartCoroutine(BacktoHomeShowAds());

		ConsoliGSSUtills.logScreen ("Back to Main Manu");
		Application.LoadLevelAsync(0);
        ConsoliGSSUtills.hideBanner();
    }


	public void level_fail_dailoug()
	{
		if (!level_complete_or_fail_event) 
		{
			level_complete_or_fail_event = true;
			isCameraGet = false;
			soundManagerGamePlayHandler.playGp(false);
			soundManagerGamePlayHandler.playLevelFail ();
            level_fail.SetActive (true);
			Handheld.Vibrate ();
			Truck.GetComponent<Rigidbody> ().isKinematic = true;
            ConsoliGSSUtills.logScreen("Level Fail");
            // The interstitial and banner follow two scaled seconds later.
            StartCoroutine(ShowAds());
        }
			
			
    }

	public void level_complete_dailoug()
	{
		if (!level_complete_or_fail_event) 
		{
			level_complete_or_fail_event = true;
			isCameraGet = false;
			// Each completion adds 500 XP, so three completions starting from zero give 1500.
			int xp = PlayerPrefs.GetInt ("XP",0);
			xp = xp+500;
			PlayerPrefs.SetInt("XP",xp);
			
			// A level unlocks only when the one just finished is the highest unlocked. Finishing
			// level 3 with 3 unlocked raises the count to 4; replaying level 2 with 4 unlocked
			// changes nothing.
			if (PlayerPrefs.GetInt(GameConstants.currentLevelPref,1) == PlayerPrefs.GetInt(GameConstants.unlockLevelPref,1))
			{
				PlayerPrefs.SetInt(GameConstants.unlockLevelPref, PlayerPrefs.GetInt(GameConstants.unlockLevelPref,1)+1);
				unlockedLevel_Prefs = PlayerPrefs.GetInt(GameConstants.unlockLevelPref,1);
			}
			soundManagerGamePlayHandler.playGp(false);
			// Until RateUs is set, the prompt appears every fourth completion. RateIt starts at 1,
			// so it shows on the fourth completion (RateIt reads 4), then on the eighth (8), and
			// so on. The score text below is set while the prompt waits, and the rating buttons
			// finish with HelperLevelComplete.
			if( PlayerPrefs.GetInt("RateUs", 0) == 0 ) {
				if ( PlayerPrefs.GetInt ("RateIt", 1) % 4 == 0 ) {
					PlayerPrefs.SetInt ("RateIt", PlayerPrefs.GetInt ("RateIt", 1) + 1);

					RateUsDialogue.SetActive (true);

				} else {
					PlayerPrefs.SetInt ("RateIt", PlayerPrefs.GetInt ("RateIt", 1) + 1);

					HelperLevelComplete ();
				}
			} else {
				HelperLevelComplete ();
			}
		}
		// This score block sits outside the once-only guard, so it runs on every call. Levels
		// above 10 leave ScoreText unchanged.
		if (selectedLevel_Prefs == 1) 
		{

			levelCompleteScore = 200;
			ScoreText.text = levelCompleteScore.ToString ();
		} 
		else if (selectedLevel_Prefs == 2) 
		{
			levelCompleteScore = 350;
			ScoreText.text = levelCompleteScore.ToString ();
		}
		else if (selectedLevel_Prefs == 3) 
		{
			levelCompleteScore = 520;
			ScoreText.text = levelCompleteScore.ToString ();
		}
		else if (selectedLevel_Prefs == 4) 
		{
			levelCompleteScore = 640;
			ScoreText.text = levelCompleteScore.ToString ();
		}
		else if (selectedLevel_Prefs == 5) 
		{
			levelCompleteScore = 700;
			ScoreText.text = levelCompleteScore.ToString ();
		}
		else if (selectedLevel_Prefs == 6) 
		{
			levelCompleteScore = 900;
			ScoreText.text = levelCompleteScore.ToString ();
		}
		else if (selectedLevel_Prefs == 7) 
		{
			levelCompleteScore = 1100;
			ScoreText.text = levelCompleteScore.ToString ();
		}
		else if (selectedLevel_Prefs == 8) 
		{
			levelCompleteScore = 1250;
			ScoreText.text = levelCompleteScore.ToString ();
		}
		else if (selectedLevel_Prefs == 9) 
		{
			levelCompleteScore = 1400;
			ScoreText.text = levelCompleteScore.ToString ();
		}
		else if (selectedLevel_Prefs == 10) 
		{
			levelCompleteScore = 1500;
			ScoreText.text = levelCompleteScore.ToString ();
		}



	}

	/// <summary>
	/// Shared finish for a completion. It is reached directly when no rate prompt shows, or later
	/// from RateUsClicked and NotNowClicked.
	/// </summary>
	void HelperLevelComplete()
	{
		Handheld.Vibrate();
		soundManagerGamePlayHandler.playLevelComplete ();
		Truck.GetComponent<Rigidbody>().isKinematic = true;
		level_complete.SetActive(true);
		ConsoliGSSUtills.logScreen ("Level Complete "+PlayerPrefs.GetInt (GameConstants.currentLevelPref,1));
		StartCoroutine(ShowAds());
	}

	public void next_button_pressed()
	{
		// While the watch-video flag is set, Next sends the player home instead of advancing.
		if (!GameConstants.isWatchVideoPlayLevel) 
		{
			soundManagerGamePlayHandler.playButtonClickedSound();
			// Advances only while the saved level is below 11; for example, 10 becomes 11. GetInt
			// without a default reads 0 for a missing key, so an unset level counts as below 11
			// and is saved as 2.
			if (PlayerPrefs.GetInt (GameConstants.currentLevelPref) < 11) {
				PlayerPrefs.SetInt (GameConstants.currentLevelPref, PlayerPrefs.GetInt (GameConstants.currentLevelPref, 1) + 1);
				Rcc_maincamera.transform.localPosition = new Vector3 (camPos.transform.localPosition.x, camPos.transform.localPosition.y + 70 * Time.deltaTime, camPos.transform.localPosition.z);
				selectedLevel_Prefs = PlayerPrefs.GetInt (GameConstants.currentLevelPref, 1);
				// The new level number is saved before the load, so the next scene can read it
				// from PlayerPrefs.
				SceneManager.LoadScene (0);
			} 
			ConsoliGSSUtills.hideBanner();
		}
		else
		{
			home ();
		}
	
	}

	void loadLevel(int levelNumber)
	{
		print ("levelNumber = "+levelNumber);
		Debug.Log ("in if statement" + totalLevels.Length);
		// Only turns the chosen object on; every other level object keeps its state from the
		// scene.
		if (totalLevels.Length > levelNumber) 
		{
			totalLevels[levelNumber].SetActive(true);
		}
	}
	
	public void HornSoundClicked()
	{
		HornSound.Play ();
	}

    IEnumerator BacktoHomeShowAds()
    {
        yield return new WaitForSeconds(1.5f);
            ConsoliGSSUtills.showAd(1);
    }

	IEnumerator PauseShowAds()   
    {
        yield return new WaitForSeconds(0.00001f);

          ConsoliGSSUtills.showAd(3);
          ConsoliGSSUtills.showBanner();
    }
    IEnumerator ShowAds()
    {
        yield return new WaitForSeconds(2);
            ConsoliGSSUtills.showAd(2);
            ConsoliGSSUtills.showBanner();
    }

    public void RateUsClicked()
    {
		soundManagerGamePlayHandler.playButtonClickedSound();
		RateUsDialogue.SetActive (false);
		ConsoliGSSUtills.openRateApp ();
		HelperLevelComplete ();
	}

	public void NotNowClicked()
    {
		soundManagerGamePlayHandler.playButtonClickedSound();
		RateUsDialogue.SetActive (false);
		HelperLevelComplete ();
	}

	public void ShowrewardedVideo()
	{
		ConsoliGSSUtills.showRewardedVideo ();
		// The restart is scheduled two scaled seconds after the video call, whatever the video's
		// outcome.
		Invoke ("restart_game_play", 2);
	}
}
