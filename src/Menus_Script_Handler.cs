/*
 * Runs the main menu: banner ads, menu music, and mission and level selection screens whose
 * buttons unlock from PlayerPrefs. It also handles in-app purchases that remove ads or unlock
 * every level, and starting a level by watching a rewarded video. Starting a level writes its
 * number to currentLevelPref and then loads scene "Level1" asynchronously. A completed rewarded
 * video raises a ConsoliAds event, subscribed in OnEnable and removed in OnDisable, which starts
 * the level stored by WatchVideoClicked.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Menus_Script_Handler : MonoBehaviour, IGSSInAppPurchases
{
    public GameObject PlayButton, inAppSheet, RemoveAdsButton,  loadingScreenObject,main_menu_screen, mission_selection, unlockAllButton,restore;
    public GameObject[] level,  nextlevel;
    /// <summary>
    /// The number of unlocked levels, re-read from PlayerPrefs in levelCheck.
    /// </summary>
    public int playerPrefUnlockValue;
    Color alphaValue;
    Image img;

    public soundManagerGamePlay soundManagerGamePlayhandler;
    public AudioSource ButtonClick;
    public GameObject RateusDialoge, Setting, aboutus, lockImage, consoli;

    public bool inLevelSelection;
    public bool usingSingle_LoadingScreen;

    public int selectedLevel_Prefs;
    public GameObject Mission1, Mission2;
    public GameObject Mission1_Levels, Mission2_Levels;
    /// <summary>
    /// The level chosen for a rewarded video, held from WatchVideoClicked until AwardUser runs.
    /// </summary>
    private int levelno;
    public GameObject videoNotAvailable;

    void Awake()
    {
        consoli.SetActive(true);
        // A stored RemoveAds value of 1 hides the purchase button on every launch.
        if (PlayerPrefs.GetInt("RemoveAds", 0) == 1)
        {
            RemoveAdsButton.SetActive(false);
        }

        // The menu reads the last level it started, default 1.
        selectedLevel_Prefs = PlayerPrefs.GetInt(GameConstants.currentLevelPref,1);
       


    }

    private void OnEnable()
    {
        // Each time the menu is enabled, it restores normal time and clears the watch-video flag.
        Time.timeScale = 1f;
        GameConstants.isWatchVideoPlayLevel = false;
        // Because OnEnable can run more than once, the matching removal in OnDisable keeps
        // AwardUser from being attached twice.
        ConsoliAds.onRewardedVideoAdCompletedEvent += AwardUser;
    }
    void OnDisable()
    {
        ConsoliAds.onRewardedVideoAdCompletedEvent -= AwardUser;
    }

    IEnumerator showBanner()
    {
        yield return new WaitForSeconds(3f);
        ConsoliGSSUtills.showBanner();
    }
    void Start()
    {
        // The banner is delayed 3 s only on the first menu visit after launch. Clearing the flag
        // makes later visits show it at once.
        if (GameConstants.GameJustStarted)
        {
            GameConstants.GameJustStarted = false;
            StartCoroutine(showBanner());
        }
        else
        {
            ConsoliGSSUtills.showBanner();
        }
        soundManagerGamePlayhandler.PlayMainMenuMusic();

        // Unlocking level 5 opens mission 2 and level[5].
        if (PlayerPrefs.GetInt(GameConstants.unlockLevelPref, 1) >= 5)
        {
            // Index 5 is the sixth button. levelCheck with an unlock value of 5 opens only indices
            // 0 to 4, so index 5 is opened here as well.
            Mission2.GetComponent<Button>().interactable = true;
            level[5].GetComponent<Button>().interactable = true;
            level[5].transform.GetChild(0).GetComponent<Image>().enabled = false;
            level[5].transform.GetChild(1).GetComponent<Image>().enabled = false;
        }
    }


    IEnumerator loadScreenDisplay()
    {
        loadingScreenObject.SetActive(true);
        yield return new WaitForSeconds(5f);
        loadingScreenObject.SetActive(false);
    }


    void Update()
    {
        // Escape triggers the exit ad only while the main menu screen is showing.
        if (Input.GetKeyDown(KeyCode.Escape) && main_menu_screen.activeSelf)//KeyCode.Escape
        {

            ConsoliGSSUtills.showExitAd();
        }       

    }

    public void rateUSButton()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.app");
    }

    public void sendfeedback()
    {
        ConsoliGSSUtills.sendFeedbackEmail();
    }

    public void ExitButtonClicked()
    {
        LocalInterstitialCall.CallExitAd();
        ConsoliGSSUtills.showAd(0); //exit
    }

    public void SettingClicked()
    {
        soundManagerGamePlayhandler.playButtonClickedSound();
        Setting.SetActive(true);
    }
    public void SettingClickedOff()
    {
        soundManagerGamePlayhandler.playButtonClickedSound();
        Setting.SetActive(false);
    }

    public void AboutUsOff()
    {
        soundManagerGamePlayhandler.playButtonClickedSound();
        aboutus.SetActive(false);
    }
    public void AboutUsClicked()
    {
        soundManagerGamePlayhandler.playButtonClickedSound();
        aboutus.SetActive(true);
    }




    /// <summary>
    /// SKU 0 removes ads and SKU 1 unlocks every level. The two checks are independent, so an id
    /// matching neither does nothing.
    /// </summary>
    public void PurchaseSuccessful(string Id)
    {
        if (Id.Equals(GSSInAppPurchases.instance.SKUS[0].ID))
        {
            RemoveAdsButton.SetActive(false);
            print("remove ads succees");
            ConsoliGSSUtills.removeAds();
            ConsoliGSSUtills.logScreen("Remove Ads Inapp");

        }


        if (Id.Equals(GSSInAppPurchases.instance.SKUS[1].ID))
        {
            print("unlock trucks succees");
            unlockAllButton.SetActive(false);
            ConsoliGSSUtills.logScreen("unlock all Inapp");
            // For example, with 10 level buttons the pref becomes 10, and levelCheck then opens
            // level[0] through level[9].
            PlayerPrefs.SetInt(GameConstants.unlockLevelPref, level.Length);
            level_selection_initaliztion();

        }
    }

    public void RemoveAdsButtonPressed()
    {
        soundManagerGamePlayhandler.playButtonClickedSound();
        handlerIAPItem(GSSInAppPurchases.instance.SKUS[0].ID);
    }

    public void UnlockAllButtonPressed()
    {
        soundManagerGamePlayhandler.playButtonClickedSound();
        handlerIAPItem(GSSInAppPurchases.instance.SKUS[1].ID);
    }

    public void PurchaseFailed(string sku)
    {
        // Failure 
    }

    /// <summary>
    /// Passes this component, which implements IGSSInAppPurchases, as the receiver of the purchase
    /// result.
    /// </summary>
    public void handlerIAPItem(string id)
    {
        GSSInAppPurchases.PurchaseItem(id, this);
    }



    
    public void playButton()
    {
        soundManagerGamePlayhandler.playButtonClickedSound();
        soundManagerGamePlayhandler.StopMainMenuMusic();
        soundManagerGamePlayhandler.PlaySelectionScreenMusic();
        main_menu_screen.SetActive(false);
        mission_selection.SetActive(true);

    }

    public void ButtonTruckSelection()
    {
        soundManagerGamePlayhandler.playButtonClickedSound();
		soundManagerGamePlayhandler.MainMenuMusic.Stop ();       
        soundManagerGamePlayhandler.PlaySelectionScreenMusic();
    }


    /// <summary>
    /// Hides the unlock-all button once every level is unlocked, then refreshes the level buttons.
    /// </summary>
    public void level_selection_initaliztion()
    {

        Time.timeScale = 1f;

        if (PlayerPrefs.GetInt(GameConstants.unlockLevelPref, 1) >= level.Length)
        {
            unlockAllButton.SetActive(false);            
        }
        levelCheck();
    }
    /// <summary>
    /// Opens the first N buttons and hides their two child overlay images. It never re-locks a
    /// button, and N must not exceed level.Length.
    /// </summary>
    public void levelCheck()
    {
        playerPrefUnlockValue = PlayerPrefs.GetInt(GameConstants.unlockLevelPref, 1);
        for (int i = 0; i < playerPrefUnlockValue; i++)
        {
            level[i].GetComponent<Button>().interactable = true;
            level[i].transform.GetChild(0).GetComponent<Image>().enabled = false;
            level[i].transform.GetChild(1).GetComponent<Image>().enabled = false;           
        }
    }


    public void PlayLevel(int levelNumber)
    {
        soundManagerGamePlayhandler.playButtonClickedSound();
        loadingScreenObject.SetActive(true);

        // The level number is saved before the load, so the gameplay scene can read it.
        PlayerPrefs.SetInt(GameConstants.currentLevelPref, levelNumber);
        ConsoliGSSUtills.showAd(5);
        SceneManager.LoadSceneAsync("Level1");



    }

    public void Mission1_Levels_backButton()
    {
        soundManagerGamePlayhandler.playButtonClickedSound();
        soundManagerGamePlayhandler.PlayMainMenuMusic();
        soundManagerGamePlayhandler.StopSelectionScreenMusic();


        mission_selection.SetActive(true);
        Mission1_Levels.SetActive(false);
        inLevelSelection = false;
    }

    public void Mission2_Levels_backButton()
    {
        soundManagerGamePlayhandler.playButtonClickedSound();
        soundManagerGamePlayhandler.PlayMainMenuMusic();
        soundManagerGamePlayhandler.StopSelectionScreenMusic();


        mission_selection.SetActive(true);
        Mission2_Levels.SetActive(false);
        inLevelSelection = false;
    }

    public void Mission_backButton()
    {
        soundManagerGamePlayhandler.playButtonClickedSound();
        soundManagerGamePlayhandler.PlayMainMenuMusic();
        soundManagerGamePlayhandler.StopSelectionScreenMusic();


        mission_selection.SetActive(false);
        main_menu_screen.SetActive(true);
    }

    /// <summary>
    /// Marks the level as a watch-video start and loads the level stored in levelno.
    /// </summary>
    public void PlayWatchVideoLevel()
    {
        GameConstants.isWatchVideoPlayLevel = true;
        loadingScreenObject.SetActive(true);
        PlayerPrefs.SetInt(GameConstants.currentLevelPref, levelno);
        SceneManager.LoadSceneAsync("Level1");
    }

    public void WatchVideoClicked(int levelNumber)
    {
        soundManagerGamePlayhandler.playButtonClickedSound();
        levelno = levelNumber;
        // Asks for rewarded video placement 4. If none is available, a notice is shown for 1.5 s
        // instead.
        if (ConsoliAds.Instance.IsRewardedVideoAvailable(4))
        {
            ConsoliGSSUtills.showRewardedVideo();                 
        }
        else
        {
            videoNotAvailable.SetActive(true);

            Debug.Log("Video Not Available");
            StartCoroutine(HideVideoNotAvailable());
        }
    }

    IEnumerator HideVideoNotAvailable()
    {
        yield return new WaitForSeconds(1.5f);
        videoNotAvailable.SetActive(false);
    }

    void AwardUser()
    {
        PlayWatchVideoLevel();
    }
    public void PolicyButton()
    {
        Application.OpenURL("http://studio.example/privacy.html");
    }
    /// <summary>
    /// Both missions call the same initialisation, which acts on the whole level array.
    /// </summary>
    public void mission1levels()
    {
        Mission1_Levels.SetActive(true);
        inLevelSelection = true;
        level_selection_initaliztion();
        ConsoliGSSUtills.showAd(1);//mission1
    }
    public void mission2levels()
    {
        Mission2_Levels.SetActive(true);
        inLevelSelection = true;
        level_selection_initaliztion();
        ConsoliGSSUtills.showAd(1);//mission2
    }
}
