using System.Collections;
using UnityEngine;

/// <summary>
/// Downloads the ads JSON once a run; the local interstitials can show once it is there.
/// </summary>
public class JSON_Interstitials : MonoBehaviour
{
	public static bool initializedInterstitials;
	public static bool exitInterstitialinitialized;
	string url = "https://files.example/local_ads.json?dl=1";

	void Start()
	{
		if (!initializedInterstitials)
		{
			StartCoroutine(load());
		}
	}

	IEnumerator load()
	{
		WWW www = new WWW(url);
		yield return www;
		if (string.IsNullOrEmpty(www.error))
		{
			initializedInterstitials = true;
			exitInterstitialinitialized = true;
		}
		else
		{
			Debug.Log("Downloading Failed with error" + www.error);
		}
	}
}
