using UnityEngine;
using System.Collections;

/// <summary>
/// Rotates the directional light around x after a delay, raising its intensity before 90 degrees
/// and lowering it after.
/// </summary>
public class LevelTimer_System : MonoBehaviour {

	public GameObject directionalLight;
	public float directionalLight_Rotation_TimingLevel;
	public  float dividingFactor;
	public  float factor_ForIntensity;
	public   bool  limitTill_now;
	public   bool  toggle_sunlight;
	// Use this for initialization
	void Awake () {

	}

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
		if (limitTill_now) 
		{
			if(directionalLight.transform.eulerAngles.x < 90 && toggle_sunlight == false)
			{
				directionalLight.GetComponent<Light>().intensity += factor_ForIntensity;
			}
			else
			{
				directionalLight.GetComponent<Light>().intensity -= factor_ForIntensity;
				
			}
			directionalLight.transform.Rotate( Time.deltaTime/dividingFactor,0,0);
			// x reads back below 90 once the light has turned past it, so the top is taken as x
			// within this frame's turn of 90. The else branch also triggers whenever x reads 90 or more.
			if(Mathf.Abs(directionalLight.transform.eulerAngles.x - 90) <= Time.deltaTime/dividingFactor)
			{
				toggle_sunlight = true;
			}
		}
	}

	// call time system
	public void callDay_lightSystem()
	{
		StartCoroutine(levelTiming_System());
	}
	
	// wait for level call
	IEnumerator levelTiming_System()
	{
		// Waits the configured delay before the rotation starts in Update.
		yield return new WaitForSeconds(directionalLight_Rotation_TimingLevel);
		limitTill_now = true;
	}
}
