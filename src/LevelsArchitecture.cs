/*
 * Sets up one gameplay scene for the selected level. On wake it reads the level number from
 * Gameplay_Script_Handler.gsh, hides the gameplay buttons, waits cutSceneDelay, swaps the cut
 * scene for SceneStart, then picks a vehicle setup from that number. Each setup writes
 * GameConstants.vehicleNo, activates that entry of vehicle, places it at a spawn transform, shows
 * the first parking object and starts a delayed coroutine that shows the objective and the
 * controls. Other scripts call Parking_Done as each parking is reached. It either finishes the
 * level or reveals the next parking through Counter, and on some levels it swaps the vehicle
 * partway through.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class LevelsArchitecture : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake so other scripts can reach this component; it holds whichever instance
    /// woke last.
    /// </summary>
    public static LevelsArchitecture larch;
    /// <summary>
    /// Copied into TimeScript.TimerVal on the gameplay handler in Start.
    /// </summary>
    public float timerval;
    public GameObject Truck, jeep, DummyTruck;
    /// <summary>
    /// Indexed by GameConstants.vehicleNo. The setups below use indices 0 through 6, so BusActive
    /// needs at least seven entries.
    /// </summary>
    public GameObject[] vehicle;

    public GameObject HelicopterSpawnPos;
    public GameObject HeliModal;
    public GameObject HelicopterData;
    public GameObject DummyHeli;
    public GameObject Helicopter;
    public GameObject HeliSound;
    public GameObject Helicontrol;
    public GameObject Rcccontrol;
    public GameObject HeliArrow;

    public GameObject GamePlayScript;

    public GameObject[] GpButtons;
    public GameObject RcMainCam;
    public int Total_Parkings;
    /// <summary>
    /// Revealed in order: index 0 by the level setup, then index Counter on each non-final
    /// Parking_Done.
    /// </summary>
    public GameObject[] ParkingObjects;
    public string middleparking;
    /// <summary>
    /// Index of the next parking to reveal. It starts at 1 because every setup already shows
    /// ParkingObjects[0].
    /// </summary>
    public int Counter = 1;
    public Transform truckspawn,trailertruckspawn;
    public GameObject arrow;

    public GameObject startCameraAnim;
    public GameObject resetButton;
    public GameObject SceneStart, cutScene;
    public float cutSceneDelay;
    /// <summary>
    /// Copied from the gameplay handler in Awake, so Gameplay_Script_Handler.gsh must already be
    /// set when this Awake runs.
    /// </summary>
    public int selectedLevel_Prefs;

    public GameObject submarine, submarineControls;
    public GameObject shipCamera;
    public GameObject[] shipGP_Buttons;
    public GameObject criminals, criminals_2;
    private void Awake()
    {
       larch = this;
        selectedLevel_Prefs = Gameplay_Script_Handler.gsh.selectedLevel_Prefs;
      
        // The vehicle setup is deferred to the cut scene coroutine, so no vehicle is active while
        // the cut scene plays.
        StartCoroutine(CutScene());
    }

    public void ActualScene()
    {
        // Maps each level number to a setup: 4 and 9 go to the truck, 6 and 10 to the ship, 3 to
        // the helicopter, and 1, 5 and 7 to the bus. Any other number, for example 2 or 8, falls
        // through to the jeep.
        if (selectedLevel_Prefs == 4 || selectedLevel_Prefs == 9)
        {
            TruckActive();
        }
        else if (selectedLevel_Prefs == 6 || selectedLevel_Prefs == 10)
        {
            shipActive();
        }
        else if(selectedLevel_Prefs == 3)
        {
            HelicopterActive();
        }
        else if(selectedLevel_Prefs == 1 || selectedLevel_Prefs == 5 ||selectedLevel_Prefs == 7)
        {
            BusActive();
        }
        else
        {
            JeepActive();
        }
       
    }

    IEnumerator CutScene()
    {
        // Buttons stay hidden through the cut scene. simplestart turns them back on later, but
        // only for the setups that start it.
        ButtonsDeActive();
        yield return new WaitForSeconds(cutSceneDelay);
        cutScene.SetActive(false);
        SceneStart.SetActive(true);
        ActualScene();
    }

	/// <summary>
	/// Shows the objective after 3 s, then the car controls and buttons one second later. It skips
	/// both when the submarine controls are active, which is the case on ship levels.
	/// </summary>
	IEnumerator simplestart()
	{

		yield return new WaitForSeconds (3f);
        Gameplay_Script_Handler.gsh.display_objective_dailoug();

		yield return new WaitForSeconds (1f);

        if (!submarineControls.activeInHierarchy)
        {
            Rcccontrol.SetActive(true);
            ButtonsActive();


            // Levels 1 and 7 also reveal criminals_2 at this point.
            if (selectedLevel_Prefs == 1 || selectedLevel_Prefs == 7)
            {
                criminals_2.SetActive(true);
            }
        }

	}


    // Use this for initialization
    void Start()
    {
        Gameplay_Script_Handler.gsh.GetComponent<TimeScript>().TimerVal = timerval;
        // The arrow first points at parking 0. Parking_Done retargets HeliArrow, not this arrow.
        arrow.GetComponent<Arrowm>().target = ParkingObjects[0].transform;
        Debug.Log(SystemInfo.graphicsMemorySize);
    }

    /// <summary>
    /// On levels 1 and 7 the two criminal children walk for 5 s before the completion dialog
    /// appears. Every other level waits 1 s.
    /// </summary>
    IEnumerator GameComplete()
    {
        ButtonsDeActive();
        if (selectedLevel_Prefs == 1 || selectedLevel_Prefs == 7)
        {
            criminals.SetActive(true);
            // Children 0 and 1 of criminals must each carry a LookAt component.
            criminals.transform.GetChild(0).GetComponent<LookAt>().StartWalking();
            criminals.transform.GetChild(1).GetComponent<LookAt>().StartWalking();
            yield return new WaitForSeconds(5f);
        }
        else
        {
            yield return new WaitForSeconds(1f);
        }
        Gameplay_Script_Handler.gsh.level_complete_dailoug();
    }

    /// <summary>
    /// Used on levels 1 and 7 between parkings. It freezes the current vehicle's rigidbody, shows
    /// its child 8, and announces the middle objective 5 s later.
    /// </summary>
    IEnumerator SecondaryObj()
    {
        vehicle[GameConstants.vehicleNo].GetComponent<Rigidbody>().isKinematic = true;
        vehicle[GameConstants.vehicleNo].transform.GetChild(8).gameObject.SetActive(true);
        yield return new WaitForSeconds(5f);
        Gameplay_Script_Handler.gsh.display_objective_dailoug_InGame(middleparking);
    }
    /// <summary>
    /// When last is true, the level ends. Otherwise it shows the middle objective, reveals
    /// ParkingObjects[Counter], points HeliArrow at it and advances Counter. For example, the first
    /// non-final call with Counter at 1 shows parking 1 and leaves Counter at 2.
    /// </summary>
    public void Parking_Done(bool last)
    {
        if (last)
        {
            StartCoroutine("GameComplete");
        }
       else
        {
            if (selectedLevel_Prefs == 1 || selectedLevel_Prefs == 7)
            {
                StartCoroutine(SecondaryObj());
            }

            else
            {
                Gameplay_Script_Handler.gsh.display_objective_dailoug_InGame(middleparking);
            }
        
            ParkingObjects[Counter].SetActive(true);
            HeliArrow.GetComponent<LookAtTargetController>().Target = ParkingObjects[Counter].transform;
            Counter++;

            // Levels 2 and 8 have no vehicle swap. Every other level runs ParkVehicleInTruck.
            if (selectedLevel_Prefs == 2 || selectedLevel_Prefs == 8)
            {
                Debug.Log("single parking");
            }
            else
            {
                StartCoroutine(ParkVehicleInTruck());
            }
        }      
    } 
	
	/// <summary>
	/// Handles the mid-level vehicle change for each level. On levels 4 and 9 it hides the truck
	/// and its dummy, on level 5 it swaps to the trailer truck, and on level 3 it switches from the
	/// jeep to the helicopter. Each call ends by hiding the reset button.
	/// </summary>
	IEnumerator ParkVehicleInTruck()
	{
        if (selectedLevel_Prefs == 4 || selectedLevel_Prefs == 9)
        {
            DummyTruck.SetActive(false);
			Truck.SetActive(false);
		
		}
        if (selectedLevel_Prefs == 5)
        {
            DummyTruck.SetActive(false);
            TrailerTruck();
		}		
        if (selectedLevel_Prefs == 3)
        {
            // A zero-second wait still suspends the coroutine until a later frame, so the
            // helicopter switch happens after the frame that requested it.
            yield return new WaitForSeconds(0.0f);

            jeep.SetActive(false);            
            DummyHeli.SetActive(false);
            HelicopterData.SetActive(true);
            // The helicopter model is moved to its spawn point before its controls are enabled.
            HeliModal.transform.position = HelicopterSpawnPos.transform.position;
            HeliModal.transform.rotation = HelicopterSpawnPos.transform.rotation;
            Helicontrol.SetActive(true);
            // The car controls and car camera are turned off so that only the helicopter controls
            // respond.
            Rcccontrol.SetActive(false);
            RcMainCam.SetActive(false);
            Helicopter.transform.GetChild(0).gameObject.SetActive(true);
            // Counter was already incremented by Parking_Done (or is 1 at the start), so the parking
            // just shown is the one before it.
            HeliArrow.GetComponent<LookAtTargetController>().Target = ParkingObjects[Counter - 1].transform;
            ShipButtonsActive();
            // Inside this branch the level is always 3, so this check always starts notSimpleStart
            // here.
            if (selectedLevel_Prefs == 3 || selectedLevel_Prefs == 9)
            {
                StartCoroutine(notSimpleStart());
            }
        }
        resetButton.SetActive(false);
	}

    /// <summary>
    /// Level 3 goes straight to the helicopter switch. With Counter still 1, HeliArrow targets
    /// parking 0, and simplestart is never started, so the ship buttons are shown instead of
    /// GpButtons.
    /// </summary>
    public void HelicopterActive()
    {
        ParkingObjects[0].SetActive(true);
        StartCoroutine(ParkVehicleInTruck());
    }
    public void ButtonsActive()
    {
        for(int i = 0; i < GpButtons.Length; i++)
        {
            GpButtons[i].SetActive(true);
        }
    }

    public void ShipButtonsActive()
    {
        for (int i = 0; i < shipGP_Buttons.Length; i++)
        {
            shipGP_Buttons[i].SetActive(true);
        }
    }

    public void ButtonsDeActive() {
        for (int i = 0; i < GpButtons.Length; i++)
        {
            GpButtons[i].SetActive(false);
        }
    }
    /// <summary>
    /// After 3 s this hides child 7 of the current vehicle and hands it to the car camera. The far
    /// clip plane is set to 250 when graphics memory is 256 MB or less, and to 500 when it is above
    /// 257 MB.
    /// </summary>
    IEnumerator CameraAnim()
    {
        yield return new WaitForSeconds(3f);
        vehicle[GameConstants.vehicleNo].transform.GetChild(7).gameObject.SetActive(false);
        RcMainCam.SetActive(true);
        RcMainCam.GetComponent<RCC_Camera>().SetPlayerCar(vehicle[GameConstants.vehicleNo]);
        if (SystemInfo.graphicsMemorySize <= 256)
        {
            RcMainCam.transform.GetChild(0).GetChild(0).GetComponent<Camera>().farClipPlane = 250;
        }
        else if (SystemInfo.graphicsMemorySize > 257)
        {
            RcMainCam.transform.GetChild(0).GetChild(0).GetComponent<Camera>().farClipPlane = 500;
        }
    }

    /// <summary>
    /// Resets whichever vehicle GameConstants.vehicleNo currently selects.
    /// </summary>
    public void ResetVehicle()
    {
        vehicle[GameConstants.vehicleNo].GetComponent<RCC_CarControllerV3>().ResetCar();
    }

    /// <summary>
    /// Uses vehicle 5. Level 10 spawns at trailertruckspawn and level 6 at truckspawn. Only level 6
    /// also gets the 2 s objective from notSimpleStart. Because submarineControls is active,
    /// simplestart later shows the objective but leaves the car controls off.
    /// </summary>
    public void shipActive()
    {
        if (selectedLevel_Prefs != 10)
        {
            StartCoroutine(notSimpleStart());
        }
       
        // vehicleNo must be written before vehicle is indexed, because the index is read back from
        // GameConstants.
        GameConstants.vehicleNo = 5;
        vehicle[GameConstants.vehicleNo].SetActive(true);
        shipCamera.SetActive(true);
        Rcccontrol.SetActive(false);
        ShipButtonsActive();
        submarineControls.SetActive(true);
        if (selectedLevel_Prefs == 10)
        {
            vehicle[GameConstants.vehicleNo].transform.position = trailertruckspawn.position;
            vehicle[GameConstants.vehicleNo].transform.eulerAngles = trailertruckspawn.eulerAngles;

        }
        else
        {
            vehicle[GameConstants.vehicleNo].transform.position = truckspawn.position;
            vehicle[GameConstants.vehicleNo].transform.eulerAngles = truckspawn.eulerAngles;
        }
        ParkingObjects[0].SetActive(true);
        StartCoroutine(simplestart());
    }

    /// <summary>
    /// Shows only the objective, after 2 s. It enables no controls.
    /// </summary>
    IEnumerator notSimpleStart()
    {
        yield return new WaitForSeconds(2f);
        Gameplay_Script_Handler.gsh.display_objective_dailoug();
    }

	/// <summary>
	/// Uses vehicle 0 and attaches the car camera at once, without the 3 s CameraAnim delay.
	/// </summary>
	public void TruckActive()
	{
		GameConstants.vehicleNo = 0;
		vehicle[GameConstants.vehicleNo].SetActive (true);
		vehicle[GameConstants.vehicleNo].transform.position = truckspawn.position;
		vehicle[GameConstants.vehicleNo].transform.eulerAngles = truckspawn.eulerAngles;
        ParkingObjects[0].SetActive(true);
		RcMainCam.SetActive (true);
        RcMainCam.GetComponent<RCC_Camera>().SetPlayerCar(vehicle[GameConstants.vehicleNo]);
        if (SystemInfo.graphicsMemorySize <= 256)
        {
            RcMainCam.transform.GetChild(0).GetChild(0).GetComponent<Camera>().farClipPlane = 250;
        }
        else if (SystemInfo.graphicsMemorySize > 257)
        {
            RcMainCam.transform.GetChild(0).GetChild(0).GetComponent<Camera>().farClipPlane = 500;
        }

        StartCoroutine ("simplestart");
	}
	/// <summary>
	/// Uses vehicle 1. The camera is attached by CameraAnim 3 s later, while simplestart runs
	/// alongside it.
	/// </summary>
	public void JeepActive()
	{
        GameConstants.vehicleNo = 1;
        vehicle[GameConstants.vehicleNo].SetActive (true);
		vehicle [GameConstants.vehicleNo].transform.position = truckspawn.position; 
		vehicle [GameConstants.vehicleNo].transform.eulerAngles = truckspawn.eulerAngles;

        ParkingObjects[0].SetActive(true);
        StartCoroutine (CameraAnim ());
		StartCoroutine ("simplestart");
	}
	/// <summary>
	/// Uses vehicle 3 with the same delayed camera as the jeep.
	/// </summary>
	public void TankActive()
	{
        GameConstants.vehicleNo = 3;
        vehicle[GameConstants.vehicleNo].SetActive (true);
		vehicle[GameConstants.vehicleNo].transform.position = truckspawn.position;
		vehicle[GameConstants.vehicleNo].transform.eulerAngles =truckspawn.eulerAngles;

        ParkingObjects[0].SetActive(true);
        StartCoroutine (CameraAnim());
		StartCoroutine ("simplestart");
	}
	/// <summary>
	/// Uses vehicle 4 and attaches the camera at once, with the same far-clip rule as CameraAnim.
	/// </summary>
	public void TankTruckActive() {
        GameConstants.vehicleNo = 4;
        vehicle[GameConstants.vehicleNo].SetActive (true);
		vehicle [GameConstants.vehicleNo].transform.position = truckspawn.position; 
		vehicle [GameConstants.vehicleNo].transform.eulerAngles = truckspawn.eulerAngles;
        ParkingObjects[0].SetActive(true);

        RcMainCam.SetActive(true);
        RcMainCam.GetComponent<RCC_Camera>().SetPlayerCar(vehicle[GameConstants.vehicleNo]);
        if (SystemInfo.graphicsMemorySize <= 256)
        {
            RcMainCam.transform.GetChild(0).GetChild(0).GetComponent<Camera>().farClipPlane = 250;
        }
        else if (SystemInfo.graphicsMemorySize > 257)
        {
            RcMainCam.transform.GetChild(0).GetChild(0).GetComponent<Camera>().farClipPlane = 500;
        }
        StartCoroutine ("simplestart");
	}


    /// <summary>
    /// Swaps mid-level to vehicle 4. The old vehicle must be hidden before vehicleNo changes, or
    /// the wrong entry would be deactivated. Its rigidbody is made non-kinematic so physics drives
    /// it again.
    /// </summary>
    public void TankTruckActiveMiddle()
    {
        vehicle[GameConstants.vehicleNo].SetActive(false);
        GameConstants.vehicleNo = 4;
        vehicle[GameConstants.vehicleNo].SetActive(true);
        vehicle[GameConstants.vehicleNo].transform.position = trailertruckspawn.position;
        vehicle[GameConstants.vehicleNo].transform.eulerAngles = trailertruckspawn.eulerAngles;
        vehicle[GameConstants.vehicleNo].GetComponent<Rigidbody>().isKinematic = false;
        RcMainCam.SetActive(true);
        RcMainCam.GetComponent<RCC_Camera>().SetPlayerCar(vehicle[GameConstants.vehicleNo]);
        if (SystemInfo.graphicsMemorySize <= 256)
        {
            RcMainCam.transform.GetChild(0).GetChild(0).GetComponent<Camera>().farClipPlane = 250;
        }
        else if (SystemInfo.graphicsMemorySize > 257)
        {
            RcMainCam.transform.GetChild(0).GetChild(0).GetComponent<Camera>().farClipPlane = 500;
        }
    }


    /// <summary>
    /// Swaps to vehicle 2 at trailertruckspawn. On level 5, BusActive first activates vehicle 6,
    /// and the first Parking_Done reaches this method through ParkVehicleInTruck, which hides 6 and
    /// activates 2.
    /// </summary>
    public void TrailerTruck()
	{
		vehicle[GameConstants.vehicleNo].SetActive (false);
		GameConstants.vehicleNo = 2;
		vehicle[GameConstants.vehicleNo].SetActive (true);
		vehicle[GameConstants.vehicleNo].transform.position = trailertruckspawn.position;
		vehicle[GameConstants.vehicleNo].transform.eulerAngles = trailertruckspawn.eulerAngles;
        RcMainCam.GetComponent<RCC_Camera>().SetPlayerCar(vehicle[GameConstants.vehicleNo]);
        if (SystemInfo.graphicsMemorySize <= 256)
        {
            RcMainCam.transform.GetChild(0).GetChild(0).GetComponent<Camera>().farClipPlane = 250;
        }
        else if (SystemInfo.graphicsMemorySize > 257)
        {
            RcMainCam.transform.GetChild(0).GetChild(0).GetComponent<Camera>().farClipPlane = 500;
        }
    }


    /// <summary>
    /// Uses vehicle 6 at trailertruckspawn. It enables the camera but leaves the far clip plane
    /// unchanged.
    /// </summary>
    public void BusActive()
    {
        print("bus level");
        GameConstants.vehicleNo = 6;
        vehicle[GameConstants.vehicleNo].SetActive(true);
        RcMainCam.SetActive(true);
        vehicle[GameConstants.vehicleNo].transform.position = trailertruckspawn.position;
        vehicle[GameConstants.vehicleNo].transform.eulerAngles = trailertruckspawn.eulerAngles;
        ParkingObjects[0].SetActive(true);
        RcMainCam.GetComponent<RCC_Camera>().SetPlayerCar(vehicle[GameConstants.vehicleNo]);
        StartCoroutine("simplestart");
    }
}
