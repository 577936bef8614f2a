// Stand-in for the car controller package's follow camera and car controller: no physics or
// driving, only what the game's scripts call.
using UnityEngine;

public class RCC_Camera : MonoBehaviour
{
	public GameObject playerCar;

	public void SetPlayerCar(GameObject car)
	{
		playerCar = car;
	}
}

public class RCC_CarControllerV3 : MonoBehaviour
{
	/// <summary>Sets the car upright, keeping its heading.</summary>
	public void ResetCar()
	{
		transform.eulerAngles = new Vector3(0, transform.eulerAngles.y, 0);
	}
}
