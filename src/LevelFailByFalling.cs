/*
 * Shows the level-fail panel when an object tagged Player enters this trigger, then shows an
 * interstitial and a banner two scaled seconds later.
 */
using System.Collections;
using UnityEngine.SceneManagement;
using System.Collections.Generic;
using UnityEngine;

public class LevelFailByFalling : MonoBehaviour {

    public GameObject LevelFail;

	// Use this for initialization
	void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            LevelFail.SetActive(true);
            StartCoroutine(ShowAds());
            print("fallen");
        }
    }

    IEnumerator ShowAds()
    {
        yield return new WaitForSeconds(2);
            ConsoliGSSUtills.showAd (2);
            ConsoliGSSUtills.showBanner ();
        
    }
}
