/*
 * Keeps one persistent instance across scenes and caches its child canvases and buttons in static
 * fields, so static methods can show ad screens from anywhere. Start must run before any Call
 * method, or the statics are still null. Child 0 is the interstitial canvas and child 1 the shared
 * canvas, whose first child holds the exit, MoreApps, RateUs and No buttons. Each exit, rate or
 * more-apps call shows that canvas with its own button plus the back button, and only once
 * JSON_Interstitials reports it initialized.
 */
using UnityEngine;

public class LocalInterstitialCall : MonoBehaviour
{
	static GameObject InterstAdCanvas;
	static GameObject MoreAppsCanvas;
	static GameObject ExitButton;
	static GameObject MoreappsButton;
	static GameObject RateusButton;
	static GameObject BackButton;
	static LocalInterstitialCall instance = null;

	// Use this for initialization
	void Start()
	{
		// The return keeps a duplicate from overwriting the statics with its own children before
		// it is destroyed.
		if (instance != null && instance != this)
		{
			Destroy(gameObject);
			return;
		}
		else
		{
			instance = this;
			DontDestroyOnLoad(gameObject);
		}

		InterstAdCanvas = transform.GetChild(0).gameObject;
		MoreAppsCanvas = transform.GetChild(1).gameObject;
		ExitButton = MoreAppsCanvas.transform.GetChild(0).Find("exit").gameObject;
		MoreappsButton = MoreAppsCanvas.transform.GetChild(0).Find("MoreApps").gameObject;
		RateusButton = MoreAppsCanvas.transform.GetChild(0).Find("RateUs").gameObject;
		BackButton = MoreAppsCanvas.transform.GetChild(0).Find("No").gameObject;
	}

	// Update is called once per frame
	void Update()
	{
	}

	public static void CallAd()
	{
		Debug.Log("Local Intrerstitial has been called ");
		if (JSON_Interstitials.initializedInterstitials)
		{
			InterstAdCanvas.SetActive(true);
		}
		else
		{
			Debug.Log("Local Intrerstitial not loadede ");
		}
	}

	/// <summary>
	/// Returns false when the canvas is not ready so the caller can take another path.
	/// </summary>
	public static bool CallExitAd()
	{
		if (JSON_Interstitials.exitInterstitialinitialized)
		{
			MoreAppsCanvas.SetActive(true);
			MoreappsButton.SetActive(false);
			RateusButton.SetActive(false);
			BackButton.SetActive(true);
			ExitButton.SetActive(true);
			return true;
		}
		else
		{
			return false;
		}
	}

	public static bool CallRateusAd()
	{
		if (JSON_Interstitials.exitInterstitialinitialized)
		{
			MoreAppsCanvas.SetActive(true);
			ExitButton.SetActive(false);
			MoreappsButton.SetActive(false);
			BackButton.SetActive(true);
			RateusButton.SetActive(true);
			return true;
		}
		else
		{
			return false;
		}
	}

	public static void CallMoreApps()
	{
		if (JSON_Interstitials.exitInterstitialinitialized)
		{
			MoreAppsCanvas.SetActive(true);
			RateusButton.SetActive(false);
			ExitButton.SetActive(false);
			BackButton.SetActive(true);
			MoreappsButton.SetActive(true);
		}
		// Runs whether or not the canvas was shown.
		ConsoliGSSUtills.showAd(2);
	}
	public void ApplicationQuit()
	{
		Application.Quit();
	}
	public void MoreApps()
	{
		Application.OpenURL("https://play.google.com/store/apps/developer?id=Example%20Studio&hl=en");
	}

	public void RateUs()
	{
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.transportgame");

	}
	public void showExitAd()
	{
	}

}
