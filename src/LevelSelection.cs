/*
 * Drives the level grid for the selected mission. Each mission has five buttons, and each frame
 * every button opens or locks by comparing its slot with the saved unlocked count. The unlock
 * count is clamped to 1 through 25 on start. Each completed rewarded video raises it by one. A
 * pressed button maps its slot to a global level number before the loading scene opens.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LevelSelection : MonoBehaviour {

	public GameObject loading;
	public AudioClip buttonSound;
	/// <summary>
	/// Cached copy of the saved unlocked count. Update reads only this for the buttons, so anything
	/// that changes the saved value must refresh it.
	/// </summary>
	public int  levelOpen = 0;
	public GameObject[] levelsContent;
	public static int  LevelSelect;

	public GameObject unlockLevelBtn;
	public GameObject watchVideoPanel;

	void Awake()
	{
		
	}

	void OnEnable(){
		// The handler stays subscribed only while this object is enabled; OnDisable removes it
		// again.
		ConsoliAds.onRewardedVideoAdCompletedEvent += RewardedVideoCompleted;

	}

	void OnDisable() {
		ConsoliAds.onRewardedVideoAdCompletedEvent -= RewardedVideoCompleted;
	}

	void Start()
	{
		
		Debug.Log("Open LevelOpen Level: "+PlayerPrefs.GetInt (GameConstants.unlockLevelPref));
		 // A missing key reads 0, so first launch starts with one level unlocked.
		 if (PlayerPrefs.GetInt (GameConstants.unlockLevelPref) <= 0) {
			PlayerPrefs.SetInt (GameConstants.unlockLevelPref, 1);
		} 
		 if(PlayerPrefs.GetInt(GameConstants.unlockLevelPref) >= 25)
			 {
			PlayerPrefs.SetInt(GameConstants.unlockLevelPref,25);

				
			 }
		levelOpen = PlayerPrefs.GetInt(GameConstants.unlockLevelPref);
	}
		
	// Update is called once per frame
	void Update () {
		for(int i = 0;i < 5;i++)
		{
		// Button i opens if its level within the mission is within reach. With 7 unlocked in
		// mission 2, 7 - 5 = 2, so buttons 1 and 2 open and 3 to 5 lock.
		if( i+1 <= levelOpen - 5*(MissionSelection.MissionSelect-1))
		{
			levelsContent[i].GetComponent<Button>().interactable = true;
			levelsContent[i].transform.GetChild(1).gameObject.SetActive(false);
			levelsContent[i].transform.GetChild(2).gameObject.SetActive(false);
				
		}
		else
		{
			levelsContent[i].GetComponent<Button>().interactable = false;
			levelsContent[i].transform.GetChild(1).gameObject.SetActive(true);
			levelsContent[i].transform.GetChild(2).gameObject.SetActive(true);
		}
		}
		// The unlock button stays visible until the whole mission is open: mission 2 needs 10
		// unlocked.
		if (PlayerPrefs.GetInt (GameConstants.unlockLevelPref) < MissionSelection.MissionSelect *5)
		{
			unlockLevelBtn.SetActive (true);
		}
		else
		{
			unlockLevelBtn.SetActive (false);
		}
		if(Input.GetKeyUp(KeyCode.Escape))
		{
			GetComponent<AudioSource>().PlayOneShot(buttonSound);
			if (Application.platform == RuntimePlatform.Android) {
				Application.LoadLevel(Application.loadedLevel - 1);
			}
		}

	}

	public void SceneChange(int SceneNo)
	{
		GetComponent<AudioSource> ().PlayOneShot (buttonSound);
		Application.LoadLevel(SceneNo);
	}

	public void OnBtnBack()
	{
		OnLoading();
		GetComponent<AudioSource>().PlayOneShot(buttonSound);
		Application.LoadLevel(Application.loadedLevel - 1);
		
	}

	public void OnBtnLevel(string levelName)
	{
		GetComponent<AudioSource>().PlayOneShot(buttonSound);
		OnLoading();
		// Takes everything after the first five characters, so a name like "Level3" gives 3. In
		// mission 2 that becomes 3 + 5 = 8.
		string numberOnly = levelName.Substring(5);
		int levelNo = System.Convert.ToInt32(numberOnly);
		LevelSelect = levelNo + (MissionSelection.MissionSelect-1)*5;
		Debug.Log("Level Slected" +LevelSelect);

		SceneManager.LoadScene("LoadingScene");
	
	}

	public void OnLoading()
	{
		loading.SetActive(true);
	}

	public void ShowRewardedVideo()
	{
		ConsoliGSSUtills.showRewardedVideo ();
	}

	public void RewardedVideoCompleted()
	{
		// Adds one unlocked level per completed video and reads levelOpen again, so that Update
		// opens its button at once.
		PlayerPrefs.SetInt(GameConstants.unlockLevelPref,PlayerPrefs.GetInt(GameConstants.unlockLevelPref) + 1);
		levelOpen = PlayerPrefs.GetInt(GameConstants.unlockLevelPref);
		watchVideoPanel.SetActive (false);
	}
}
