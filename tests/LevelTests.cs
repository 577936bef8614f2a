using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests : Game
{
    /// <summary>
    /// G reads the static instance on every access. After a restart it gives the new handler, which
    /// is why tests keep the old one and compare with NotSame.
    /// </summary>
    static Gameplay_Script_Handler G => Gameplay_Script_Handler.gsh;
    static TimeScript Timer => G.GetComponent<TimeScript>();
    static string Objective => Find("ObjectiveText").GetComponent<Text>().text;

    /// <summary>Loads Level1 for that level and plays the cut scene: the vehicle is set.</summary>
    static LevelsArchitecture Begin(int level)
    {
        PlayerPrefs.SetInt(GameConstants.currentLevelPref, level);
        Engine.Load("Level1");
        Engine.Frame();
        Engine.Run(2.1f);
        return LevelsArchitecture.larch;
    }

    /// <summary>Begins the level and closes the objective, so that the timer runs.</summary>
    static LevelsArchitecture Drive(int level)
    {
        var la = Begin(level);
        // The Ok click must succeed, because the timer starts only when the objective is closed.
        Engine.Run(4);
        Assert.True(Engine.Click("Ok"));
        return la;
    }

    [Fact]
    public void LevelStartsWithItsVehicleObjectiveAndControls()
    {
        var la = Begin(1);
        // totalLevels is indexed by level number, so level 1 sits at index 1, not 0.
        Assert.Single(G.LevelProps, p => p.activeSelf);
        Assert.Same(G.totalLevels[1], la.gameObject);
        var bus = la.vehicle[6];
        Assert.True(bus.activeSelf);
        Assert.Equal(la.trailertruckspawn.position, bus.transform.position);
        Assert.Same(bus, la.RcMainCam.GetComponent<RCC_Camera>().playerCar);
        Assert.True(la.ParkingObjects[0].activeSelf);
        Assert.Same(la.ParkingObjects[0].transform, la.arrow.GetComponent<Arrowm>().target);
        // Timeline from load: the timer starts at 150, the objective is still hidden at 4.9 s and
        // shown by 5.1 s, and the controls appear between 5.1 and 6.1 s.
        Assert.Equal(150, Timer.TimerVal);
        Engine.Run(2.8f);
        Assert.False(Active("Objective"));
        Engine.Run(0.2f);
        Assert.Equal("Let’s Drive Army Bus and take Hulk to final destination!", Objective);
        Assert.False(Active("RCCControls"));
        Engine.Run(1);
        Assert.True(Active("RCCControls") && Active("CameraView"));
    }

    [Theory]
    [InlineData(1, "Bus")]
    [InlineData(2, "Jeep")]
    [InlineData(3, "Helicopter")]
    [InlineData(4, "Truck")]
    [InlineData(5, "Bus")]
    [InlineData(6, "Ship")]
    [InlineData(7, "Bus")]
    [InlineData(8, "Jeep")]
    [InlineData(9, "Truck")]
    [InlineData(10, "Ship")]
    public void EachLevelDrivesItsVehicle(int level, string vehicle)
    {
        var la = Begin(level);
        // The helicopter is kept outside the vehicle array, so it is appended. Exactly one active
        // object must carry the expected name.
        Assert.Equal(new[] { vehicle }, la.vehicle.Append(la.Helicopter).Where(v => v.activeInHierarchy).Select(v => v.name));
    }

    [Fact]
    public void ObjectiveOkRunsTheTimerDayLightAndCamera()
    {
        Drive(1);
        Assert.False(Timer.Stop);
        Assert.False(G.Truck.GetComponent<Rigidbody>().isKinematic);
        // Within 1.1 s of Ok, the follow camera is in use, the timer has dropped below 150 and
        // Dislike shows; Dislike is gone one second later.
        Engine.Run(1.1f);
        Assert.Same(Find("FollowCamera"), G.Rcc_maincamera);
        Assert.True(Timer.TimerVal < 150);
        Assert.True(Active("Dislike"));
        Engine.Run(1);
        Assert.False(Active("Dislike"));
        Assert.False(G.lts.limitTill_now);
        // The light has changed by 5.2 s after Ok. Between 13.7 s and 15.7 s its intensity falls.
        Engine.Run(3.1f);
        var light = G.lts.directionalLight.GetComponent<Light>();
        Assert.NotEqual(1, light.intensity);
        Engine.Run(8.5f);
        float rising = light.intensity;
        Engine.Run(2);
        Assert.True(light.intensity < rising);
    }

    [Fact]
    public void MiddleParkingShowsTheNextOneAndChangesTheVehicle()
    {
        var la = Drive(5);
        // In level 5 the middle parking swaps vehicle 6 for vehicle 2. It also stops the timer and
        // points the heli arrow at the second parking.
        Engine.Enter("Parking1");
        Assert.True(la.vehicle[2].activeSelf);
        Assert.False(la.vehicle[6].activeSelf);
        Assert.False(la.ParkingObjects[0].activeSelf);
        Assert.True(la.ParkingObjects[1].activeSelf);
        Assert.Same(la.ParkingObjects[1].transform, la.HeliArrow.GetComponent<LookAtTargetController>().Target);
        Assert.Equal(la.middleparking, Objective);
        Assert.True(Timer.Stop);
    }

    [Fact]
    public void ParkingsHoldTheBusHideTheTruckTakeTheHelicopterAndEndTheLevel()
    {
        var la = Drive(1);
        Engine.Enter("Parking1");
        // At parking the bus becomes kinematic and its child 8 is shown. The objective comes back
        // 5 s later.
        Assert.True(la.vehicle[6].GetComponent<Rigidbody>().isKinematic);
        Assert.True(la.vehicle[6].transform.GetChild(8).gameObject.activeSelf);
        Assert.False(Active("Objective"));
        Engine.Run(5);
        Assert.True(Active("Objective"));
        Engine.Click("Ok");
        Engine.Enter("Parking2");
        Assert.True(la.criminals.transform.GetChild(0).GetComponent<Animator>().bools["is_walk"]);
        // After Parking2, LevelComplete appears between 4.9 and 5.1 s.
        Engine.Run(4.9f);
        Assert.False(Active("LevelComplete"));
        Engine.Run(0.2f);
        Assert.True(Active("LevelComplete"));

        la = Drive(4);
        Engine.Enter("Parking1");
        Assert.False(la.Truck.activeSelf || la.DummyTruck.activeSelf);
        Assert.True(la.vehicle[0].activeSelf);

        la = Drive(3);
        // Level 3 flies the helicopter, so heli controls and camera replace the RCC ones. The
        // arrow retargets within 0.1 s of the first parking.
        Assert.True(Active("HeliControls") && Active("HeliCamera"));
        Assert.False(Active("RCCControls") || Active("RCCCamera"));
        Assert.Same(la.ParkingObjects[0].transform, la.HeliArrow.GetComponent<LookAtTargetController>().Target);
        Assert.True(Engine.Enter("Parking1"));
        Engine.Run(0.1f);
        Assert.Same(la.ParkingObjects[1].transform, la.HeliArrow.GetComponent<LookAtTargetController>().Target);
        Engine.Enter("Parking2");
        Engine.Run(1);
        Assert.True(Active("LevelComplete"));
    }

    [Fact]
    public void LevelCompleteScoresUnlocksAndGoesOnToTheNextLevel()
    {
        // Finishing level 2 while the unlock pref is 2 raises it to 3. It scores 350 and gives 500
        // XP, and the ad follows after 2 more seconds.
        PlayerPrefs.SetInt(GameConstants.unlockLevelPref, 2);
        Drive(2);
        Engine.Enter("Parking1");
        Engine.Click("Ok");
        Engine.Enter("Parking2");
        Engine.Run(1);
        Assert.True(Active("LevelComplete"));
        Assert.Equal("350", Find("Score").GetComponent<Text>().text);
        Assert.Equal(500, PlayerPrefs.GetInt("XP"));
        Assert.Equal(3, PlayerPrefs.GetInt(GameConstants.unlockLevelPref));
        Assert.Contains("Vibrate", Log);
        Engine.Run(2);
        Assert.Contains("Ad shown (2)", Log);
        // Next returns to the main menu with the current level advanced to 3.
        Engine.Click("Next");
        Assert.Equal("MainMenu", Application.loadedLevelName);
        Assert.Equal(3, PlayerPrefs.GetInt(GameConstants.currentLevelPref));
    }

    [Fact]
    public void NextLevelIsUnlockedOnlyWhenTheHighestIsReplayed()
    {
        // Replaying a level below the highest unlocked leaves the unlock count at 3.
        PlayerPrefs.SetInt(GameConstants.unlockLevelPref, 3);
        Begin(1);
        G.level_complete_dailoug();
        Assert.Equal(3, PlayerPrefs.GetInt(GameConstants.unlockLevelPref));
    }

    [Fact]
    public void RatingPromptComesOnEveryFourthCompletionWithTheScore()
    {
        // With the counter starting at 3, the first completion shows no prompt and the second one
        // does. Either way the score of 200 is set.
        PlayerPrefs.SetInt("RateIt", 3);
        Begin(1);
        G.level_complete_dailoug();
        Assert.False(Active("RateUsDialog"));
        Begin(1);
        G.level_complete_dailoug();
        Assert.True(Active("RateUsDialog"));
        Assert.False(Active("LevelComplete"));
        Assert.Equal("200", G.ScoreText.text);
        Engine.Click("RateUs");
        Assert.Contains("Rate app", Log);
        Assert.True(Active("LevelComplete"));
        Assert.Equal("200", G.ScoreText.text);
    }

    [Fact]
    public void FailAndCompleteHappenOnceALevel()
    {
        // A failed level ignores a later completion, so XP stays 0.
        Begin(2);
        G.level_fail_dailoug();
        G.level_complete_dailoug();
        Assert.False(Active("LevelComplete"));
        Assert.Equal(0, PlayerPrefs.GetInt("XP"));
    }

    [Fact]
    public void NextAfterAWatchVideoLevelGoesHome()
    {
        Begin(2);
        // After a level played through a video, Next goes home and the current level is not
        // advanced.
        GameConstants.isWatchVideoPlayLevel = true;
        G.level_complete_dailoug();
        Engine.Click("Next");
        Assert.Equal("MainMenu", Application.loadedLevelName);
        Assert.Equal(2, PlayerPrefs.GetInt(GameConstants.currentLevelPref));
    }

    [Fact]
    public void LevelFailsWhenTimeRunsOutOrTheVehicleFallsAndAVideoRestartsIt()
    {
        Drive(2);
        // The timer starts at 150, so there is no fail at 149 s and a fail by 150.1 s.
        Engine.Run(149);
        Assert.False(Active("LevelFail"));
        Engine.Run(1.1f);
        Assert.True(Active("LevelFail"));
        Engine.Run(2);
        Assert.Contains("Ad shown (2)", Log);
        // The handler is kept so the test can show that WatchVideo reloads the level.
        var failed = G;
        Engine.Click("WatchVideo");
        Engine.Run(2);
        Assert.NotSame(failed, G);
        Assert.False(Active("LevelFail"));
        Engine.Run(2);
        Engine.Enter("FallTrigger");
        Assert.True(Active("LevelFail"));
    }

    [Fact]
    public void PauseFreezesAndResumeRestartAndHomeLeaveIt()
    {
        // Resuming while the objective is still open leaves the truck kinematic, because the timer
        // has not started.
        Begin(2);
        Engine.Run(3);
        Assert.True(Active("Objective"));
        Engine.Press(KeyCode.Escape);
        Engine.Click("Resume");
        Assert.Equal(1, Time.timeScale);
        Assert.True(G.Truck.GetComponent<Rigidbody>().isKinematic);
        Drive(2);
        Engine.Run(1.1f);
        Engine.Click("Pause");
        // Pause is checked as below 0.001 rather than 0, so a tiny nonzero timeScale passes.
        Assert.True(Time.timeScale < 0.001f);
        Assert.True(G.Truck.GetComponent<Rigidbody>().isKinematic);
        Assert.All(G.audio, a => Assert.False(a.enabled));
        Engine.Run(1);
        Assert.Contains("Ad shown (3)", Log);
        Engine.Click("Resume");
        Assert.Equal(1, Time.timeScale);
        Assert.False(Active("PauseDialog"));
        Assert.All(G.audio, a => Assert.True(a.enabled));
        Engine.Press(KeyCode.Escape);
        Assert.True(Active("PauseDialog"));
        Engine.Click("SettingsResume");
        Assert.Equal(1, Time.timeScale);
        var paused = G;
        Engine.Click("Pause");
        Engine.Click("Restart");
        Assert.NotSame(paused, G);
        Engine.Press(KeyCode.Escape);
        Engine.Click("Home");
        Assert.Equal("MainMenu", Application.loadedLevelName);
    }

    [Fact]
    public void DrivingControlsCycleCamerasResetTheVehicleHornAndDislike()
    {
        var la = Drive(2);
        // The camera view cycles 1 → 2 → 3 → 1.
        Engine.Click("CameraView");
        Assert.True(Active("Camera2") && !Active("Camera1"));
        Engine.Click("CameraView");
        Engine.Click("CameraView");
        Assert.True(Active("Camera1") && !Active("Camera3"));
        // Reset keeps only the yaw: (30, 90, 10) becomes (0, 90, 0).
        la.vehicle[1].transform.eulerAngles = new Vector3(30, 90, 10);
        Engine.Click("ResetVehicle");
        Assert.Equal(new Vector3(0, 90, 0), la.vehicle[1].transform.eulerAngles);
        Engine.Click("Horn");
        Assert.True(G.HornSound.isPlaying);
        Engine.Click("Dislike");
        Assert.Contains("Feedback email", Log);
    }
}
