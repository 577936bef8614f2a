/*
 * Fills a loading bar slowly until both JSON_D.initialized and
 * JSON_Interstitials.initializedInterstitials are true, then quickly, and at full swaps the
 * loading panel for the ad icon panel. The static isFirstLoading hides the loading panel on every
 * load after the first.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadingFirstScene : MonoBehaviour
{

    [HideInInspector]
	public JSON_D json_d;
	public JSON_Interstitials jsoninter;
	public Image loadingbar;
	bool isloaded;
	public GameObject loadingPanel;
	public GameObject AdIconPanel;
	public static bool isFirstLoading = false;

	void Awake()
	{
		json_d = FindObjectOfType<JSON_D>();
		if (!isFirstLoading)
		{
			isFirstLoading = true;
		}
		else
		{
			loadingPanel.SetActive(false);
		}
	}

	void Start()
	{
		if (loadingbar.fillAmount != 0f)
		{
			loadingbar.fillAmount = 0;
		}
	}

	void Update()
	{
        if (json_d.initialized && JSON_Interstitials.initializedInterstitials)
        {
            loadingbar.fillAmount += 0.02f;
        }
        else
        {
            loadingbar.fillAmount += 0.0005f;
        } 
            // Exact comparison works because Image clamps fillAmount to 0..1.
            if (loadingbar.fillAmount == 1)
            {
                AdIconPanel.SetActive(true);
                loadingPanel.SetActive(false);
            }      
	}
}
