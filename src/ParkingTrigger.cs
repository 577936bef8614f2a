using UnityEngine;

/// <summary>
/// A parking's trigger: when the Player drives in, the parking is hidden and the level goes on,
/// or ends when it is the last one.
/// </summary>
public class ParkingTrigger : MonoBehaviour {

	public bool last;

	public void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "Player")
		{
			gameObject.SetActive(false);
			LevelsArchitecture.larch.Parking_Done(last);
		}
	}
}
