using UnityEngine;

/// <summary>
/// The level's countdown: while Stop is false TimerVal runs down, and at zero the level fails.
/// </summary>
public class TimeScript : MonoBehaviour {

	public float TimerVal;
	public bool Stop = true;

	void Update () {
		if (!Stop)
		{
			TimerVal -= Time.deltaTime;
			if (TimerVal <= 0)
			{
				TimerVal = 0;
				Stop = true;
				Gameplay_Script_Handler.gsh.level_fail_dailoug ();
			}
		}
	}
}
