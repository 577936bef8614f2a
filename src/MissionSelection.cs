using UnityEngine;

/// <summary>
/// The mission whose levels are shown; 1 until something sets it.
/// </summary>
public class MissionSelection : MonoBehaviour {

	public static int MissionSelect = 1;
}
