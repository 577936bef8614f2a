/*
 * Register hands Engine one builder for each scene name, and each builder creates that scene's
 * objects in code and fills the public fields of the game's scripts with them. Every object comes
 * from Make, which adds a Text when it is given text and an Image plus a Button wired to an Action
 * when it is given a click, then sets the object active or inactive. MainMenu runs Loading first,
 * so the menu holds the loading screen and ad icons as well. Level1 builds ten level roots that
 * share one set of buttons, controls and cameras, then holds the saved level's vehicle still.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The build list, each scene built in code with the objects, inspector values and button wiring
/// that the game's scripts look up. No art, sound or physics: the objects stay empty.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        Engine.AddScene("MainMenu", MainMenu);
        Engine.AddScene("LevelSelection", LevelSelectionScene);
        Engine.AddScene("Level1", Level1);
        // The loading scene holds only what Loading builds, the same objects that MainMenu creates
        // before its own.
        Engine.AddScene("LoadingScene", () => Loading());
    }

    /// <summary>An object under its parent, with a Text when a text is given, and a Button when a click is.</summary>
    static GameObject Make(string name, GameObject parent = null, bool active = true, string text = null, Action click = null)
    {
        var g = new GameObject(name);
        if (parent != null) g.transform.parent = parent.transform;
        if (text != null) g.AddComponent<Text>().text = text;
        if (click != null)
        {
            // The Image is added before the Button, so Button.image, which looks up an Image on
            // the same object, finds one.
            g.AddComponent<Image>();
            g.AddComponent<Button>().onClick.AddListener(click);
        }
        g.SetActive(active);
        return g;
    }

    /// <summary>
    /// No text is passed, so a button has no Text of its own; where one needs a label, a child
    /// object carries it, as Label does in Loading and LevelSelectionScene.
    /// </summary>
    static GameObject Button(string name, GameObject parent, Action click, bool active = true) => Make(name, parent, active, null, click);

    static soundManagerGamePlay Sounds()
    {
        // Each AudioSource sits on its own child of the Sounds object, one for each of the six
        // fields, so every scene that calls Sounds gets all six filled.
        var s = Make("Sounds").AddComponent<soundManagerGamePlay>();
        AudioSource Source(string name) => Make(name, s.gameObject).AddComponent<AudioSource>();
        s.MainMenuMusic = Source("MainMenuMusic");
        s.SelectionScreenMusic = Source("SelectionMusic");
        s.GamePlayMusic = Source("GameplayMusic");
        s.ButtonClickSound = Source("ButtonClick");
        s.LevelFailSound = Source("LevelFailSound");
        s.LevelCompleteSound = Source("LevelCompleteSound");
        return s;
    }

    /// <summary>The first loading screen and the ad icons: LoadingFirstScene, JSON_D and JSON_Interstitials.</summary>
    static void Loading()
    {
        // The interstitial loader goes on the same object as LoadingFirstScene, and the ad icon
        // panel has no parent and starts inactive.
        var loading = Make("FirstLoading").AddComponent<LoadingFirstScene>();
        loading.jsoninter = loading.gameObject.AddComponent<JSON_Interstitials>();
        loading.loadingPanel = Make("LoadingPanel");
        loading.loadingbar = Make("LoadingBar", loading.loadingPanel).AddComponent<Image>();
        loading.AdIconPanel = Make("AdIconPanel", null, false, "More games");
        var icons = Make("AdIcons").AddComponent<JSON_D>();
        // The icon list starts empty, the interstitial object is the icons object itself, and
        // parent points at its Icons child.
        icons.someClass = new List<parseJSON>();
        icons.ourInterstitialAd = icons.gameObject;
        icons.parent = Make("Icons", icons.gameObject).transform;
        Button("Cross", icons.gameObject, icons.OnCross);
        // The icon template is a Button with an empty click and an empty Label child, kept under
        // the inactive Prefabs object.
        var icon = Button("Icon", Make("Prefabs", null, false), () => { });
        Make("Label", icon, true, "");
        icons.prefabButton = icon.GetComponent<Button>();
    }

    static void MainMenu()
    {
        // Loading runs first, so the main menu scene also has LoadingFirstScene, the interstitial
        // loader and the ad icon objects.
        Loading();
        var m = Make("Menu").AddComponent<Menus_Script_Handler>();
        m.soundManagerGamePlayhandler = Sounds();
        // Of the menu's panels, only MainMenuScreen starts active; the ConsoliAds object,
        // settings, about, missions, level lists, loading screen and video message all start
        // inactive.
        m.consoli = Make("ConsoliAds", null, false);
        var main = m.main_menu_screen = Make("MainMenuScreen");
        Button("Play", main, m.playButton);
        Button("Settings", main, m.SettingClicked);
        Button("AboutUs", main, m.AboutUsClicked);
        Button("Rate", main, m.rateUSButton);
        Button("Privacy", main, m.PolicyButton);
        Button("Feedback", main, m.sendfeedback);
        // RemoveAds is the only main menu button that is also kept in a field of the script.
        m.RemoveAdsButton = Button("RemoveAds", main, m.RemoveAdsButtonPressed);
        Button("Exit", main, m.ExitButtonClicked);
        Button("MoreGames", main, LocalInterstitialCall.CallMoreApps);
        Button("RateUsAd", main, () => LocalInterstitialCall.CallRateusAd());
        Button("LocalAd", main, LocalInterstitialCall.CallAd);
        m.Setting = Make("SettingsPanel", null, false);
        Button("SettingsClose", m.Setting, m.SettingClickedOff);
        m.aboutus = Make("AboutPanel", null, false);
        Button("AboutClose", m.aboutus, m.AboutUsOff);

        var missions = m.mission_selection = Make("MissionSelection", null, false);
        m.Mission1 = Button("Mission1", missions, m.mission1levels);
        m.Mission2 = Button("Mission2", missions, m.mission2levels);
        // Mission 2 starts locked: its button exists but cannot be clicked.
        m.Mission2.GetComponent<Button>().interactable = false;
        m.unlockAllButton = Button("UnlockAll", missions, m.UnlockAllButtonPressed);
        Button("MissionBack", missions, m.Mission_backButton);
        m.Mission1_Levels = Make("Mission1Levels", null, false);
        Button("Mission1Back", m.Mission1_Levels, m.Mission1_Levels_backButton);
        m.Mission2_Levels = Make("Mission2Levels", null, false);
        Button("Mission2Back", m.Mission2_Levels, m.Mission2_Levels_backButton);
        m.level = new GameObject[10];
        for (int i = 0; i < 10; i++)
        {
            // number is copied inside the loop so each lambda keeps its own value; capturing i
            // instead would give every button the value left after the loop, and all of them would
            // call PlayLevel(11).
            int number = i + 1;
            // Levels 1 to 5 go under Mission1_Levels and 6 to 10 under Mission2_Levels; each
            // starts non-interactable, with a Lock image child and a Video button child that
            // passes the same number.
            var level = m.level[i] = Button("Level" + number, i < 5 ? m.Mission1_Levels : m.Mission2_Levels, () => m.PlayLevel(number));
            level.GetComponent<Button>().interactable = false;
            Make("Lock" + number, level).AddComponent<Image>();
            Button("Video" + number, level, () => m.WatchVideoClicked(number));
        }
        m.loadingScreenObject = Make("LoadingScreen", null, false, "Loading...");
        m.videoNotAvailable = Make("VideoNotAvailable", null, false, "Video not available");

        // The local interstitial object owns two inactive canvases; CloseAd and No only hide their
        // own canvas, while exit, MoreApps and RateUs call the LocalInterstitialCall methods.
        var local = Make("LocalInterstitials").AddComponent<LocalInterstitialCall>();
        var ad = Make("InterstitialCanvas", local.gameObject, false);
        Button("CloseAd", ad, () => ad.SetActive(false));
        var moreApps = Make("MoreAppsCanvas", local.gameObject, false);
        var panel = Make("Panel", moreApps);
        Button("exit", panel, local.ApplicationQuit);
        Button("MoreApps", panel, local.MoreApps);
        Button("RateUs", panel, local.RateUs);
        Button("No", panel, () => moreApps.SetActive(false));
    }

    static void LevelSelectionScene()
    {
        // The level, unlock and back buttons are children of the LevelSelection object itself,
        // which also gets an AudioSource.
        var selection = Make("LevelSelection").AddComponent<LevelSelection>();
        selection.gameObject.AddComponent<AudioSource>();
        selection.loading = Make("Loading", null, false, "Loading...");
        selection.levelsContent = new GameObject[5];
        for (int i = 0; i < 5; i++)
        {
            // name is declared inside the loop, so each click passes its own Level1 to Level5 to
            // OnBtnLevel, and the same text becomes the button's label.
            string name = "Level" + (i + 1);
            var level = selection.levelsContent[i] = Button(name, selection.gameObject, () => selection.OnBtnLevel(name));
            Make("Label", level, true, name);
            Make("Lock", level);
            Make("LockIcon", level);
        }
        selection.watchVideoPanel = Make("WatchVideoPanel", null, false);
        Button("WatchVideo", selection.watchVideoPanel, selection.ShowRewardedVideo);
        // The unlock button only shows the watch video panel; the video itself is started by
        // WatchVideo inside that panel.
        selection.unlockLevelBtn = Button("UnlockLevel", selection.gameObject, () => selection.watchVideoPanel.SetActive(true));
        Button("Back", selection.gameObject, selection.OnBtnBack);
    }

    /// <summary>The vehicles in the order that LevelsArchitecture indexes them.</summary>
    static readonly string[] vehicles = { "Truck", "Jeep", "TrailerTruck", "Tank", "TankTruck", "Ship", "Bus" };

    /// <summary>The object that each level drives first, whose physics Gameplay_Script_Handler holds and releases.</summary>
    static readonly string[] driven = { null, "Bus", "Jeep", "Helicopter", "Truck", "Bus", "Ship", "Bus", "Jeep", "Truck", "Ship" };

    static void Level1()
    {
        var g = Make("Gameplay").AddComponent<Gameplay_Script_Handler>();
        // TimeScript sits on the same object as Gameplay_Script_Handler, and the horn is one more
        // AudioSource under the shared sounds object.
        g.gameObject.AddComponent<TimeScript>();
        g.soundManagerGamePlayHandler = Sounds();
        g.HornSound = Make("HornSound", g.soundManagerGamePlayHandler.gameObject).AddComponent<AudioSource>();
        g.lts = g.gameObject.AddComponent<LevelTimer_System>();
        g.lts.directionalLight = Make("DirectionalLight");
        g.lts.directionalLight.AddComponent<Light>();
        g.lts.directionalLight_Rotation_TimingLevel = 5;
        g.lts.dividingFactor = 0.1f;
        g.lts.factor_ForIntensity = 0.001f;
        g.skyboxrotation = true;
        g.camPos = Make("CamPos");
        g.totalCamerasUsed_MainCameras = 3;
        // Each camera object gets a Camera and an AudioListener; three are built, matching
        // totalCamerasUsed_MainCameras, and only Camera1 starts active.
        GameObject Camera(string name, bool active)
        {
            var c = Make(name, null, active);
            c.AddComponent<Camera>();
            c.AddComponent<AudioListener>();
            return c;
        }
        g.main_camera = Camera("Camera1", true);
        g.second_camera = Camera("Camera2", false);
        g.third_camera = Camera("Camera3", false);
        g.LevelProps = new[] { Make("Props1", null, false), Make("Props2", null, false), Make("Props3", null, false) };

        g.objective_dailoug = Make("Objective", null, false);
        Make("Title", g.objective_dailoug, true, "Objective");
        // The objective text sits two levels down, under Box, and starts empty.
        Make("ObjectiveText", Make("Box", g.objective_dailoug), true, "");
        Button("Ok", g.objective_dailoug, g.Ok_dailoug_pressed);
        // The in-play buttons have no parent and start inactive; pause is kept in a local because
        // no field of the script holds it, unlike gp_1 to gp_4, yet every level's GpButtons
        // includes it.
        g.gp_1 = Button("CameraView", null, g.change_camera_prespective, false);
        g.gp_2 = Button("ResetVehicle", null, g.ResetJeep, false);
        g.gp_3 = Button("Horn", null, g.HornSoundClicked, false);
        g.gp_4 = Button("Dislike", null, g.dislike, false);
        var pause = Button("Pause", null, g.pause_game_play, false);
        g.pause_dailoug = Make("PauseDialog", null, false);
        Button("Resume", g.pause_dailoug, g.resume_game_play);
        Button("SettingsResume", g.pause_dailoug, g.resume_on_settings);
        Button("Restart", g.pause_dailoug, g.restart_game_play);
        Button("Home", g.pause_dailoug, g.home);
        // The fail and complete dialogs start inactive with their titles; ScoreText is the Text of
        // Score under LevelComplete, and Retry and Restart both call restart_game_play.
        g.level_fail = Make("LevelFail", null, false, "Level failed");
        Button("Retry", g.level_fail, g.restart_game_play);
        Button("WatchVideo", g.level_fail, g.ShowrewardedVideo);
        Button("FailHome", g.level_fail, g.home);
        g.level_complete = Make("LevelComplete", null, false, "Level complete");
        g.ScoreText = Make("Score", g.level_complete, true, "").GetComponent<Text>();
        Button("Next", g.level_complete, g.next_button_pressed);
        Button("CompleteHome", g.level_complete, g.home);
        g.RateUsDialogue = Make("RateUsDialog", null, false, "Rate us?");
        Button("RateUs", g.RateUsDialogue, g.RateUsClicked);
        Button("NotNow", g.RateUsDialogue, g.NotNowClicked);

        // These controls and cameras are built once and handed to all ten levels below, so every
        // level refers to the same objects.
        var rccControls = Make("RCCControls", null, false);
        var heliControls = Make("HeliControls", null, false);
        var shipControls = Make("ShipControls", null, false);
        var shipButtons = Make("ShipButtons", null, false);
        var rccCamera = Make("RCCCamera", null, false);
        rccCamera.AddComponent<RCC_Camera>();
        // The follow camera sits under Pivot under RCCCamera; it, the ship camera and each level's
        // helicopter camera carry the MainCamera tag.
        var followCamera = Make("FollowCamera", Make("Pivot", rccCamera));
        followCamera.AddComponent<Camera>();
        followCamera.tag = "MainCamera";
        var shipCamera = Make("ShipCamera", null, false);
        shipCamera.tag = "MainCamera";
        var fall = Make("FallTrigger");
        fall.AddComponent<Collider>();
        // The fall trigger gets the same LevelFail dialog that the gameplay script holds.
        fall.AddComponent<LevelFailByFalling>().LevelFail = g.level_fail;

        // Eleven slots with index 0 left null, so level n sits at totalLevels[n] and the saved
        // level number indexes it directly.
        g.totalLevels = new GameObject[11];
        for (int n = 1; n <= 10; n++)
        {
            var root = g.totalLevels[n] = Make("Level " + n, null, false);
            var la = root.AddComponent<LevelsArchitecture>();
            // Every level gets the same 150 for timerval and 2 for cutSceneDelay; CutScene starts
            // active and SceneStart does not.
            la.timerval = 150;
            la.cutSceneDelay = 2;
            la.cutScene = Make("CutScene", root);
            la.SceneStart = Make("SceneStart", root, false);
            // All levels share one array of the four gameplay buttons plus pause, and gp_2 doubles
            // as the reset button.
            la.GpButtons = new[] { g.gp_1, g.gp_2, g.gp_3, g.gp_4, pause };
            la.resetButton = g.gp_2;
            la.Rcccontrol = rccControls;
            la.Helicontrol = heliControls;
            la.submarineControls = shipControls;
            la.shipGP_Buttons = new[] { shipButtons };
            la.RcMainCam = rccCamera;
            la.shipCamera = shipCamera;
            la.truckspawn = Make("TruckSpawn", root).transform;
            // The root has no parent and sits at the origin, so the two spawn points end up 10
            // units to either side of it along x.
            la.truckspawn.position = new Vector3(10, 0, 0);
            la.trailertruckspawn = Make("TrailerSpawn", root).transform;
            la.trailertruckspawn.position = new Vector3(-10, 0, 0);
            la.vehicle = new GameObject[vehicles.Length];
            // One inactive vehicle for each name in vehicles, in that order, each tagged Player
            // with a Rigidbody, a Collider and a car controller.
            for (int v = 0; v < vehicles.Length; v++)
            {
                var car = la.vehicle[v] = Make(vehicles[v], root, false);
                car.tag = "Player";
                car.AddComponent<Rigidbody>();
                car.AddComponent<Collider>();
                car.AddComponent<RCC_CarControllerV3>();
                // Nine parts for each vehicle: Part0 to Part7 active and Part8 inactive.
                for (int c = 0; c < 9; c++) Make("Part" + c, car, c != 8);
            }
            // By the order of vehicles, vehicle[6] is Bus and vehicle[1] is Jeep.
            Make("BusPivotLookAt", la.vehicle[6]);
            la.jeep = la.vehicle[1];
            la.Truck = Make("CarrierTruck", root);
            la.DummyTruck = Make("DummyTruck", root);
            la.DummyHeli = Make("DummyHeli", root);
            la.HelicopterSpawnPos = Make("HeliSpawn", root);
            la.HelicopterData = Make("HelicopterData", root, false);
            // One object serves as both HeliModal and Helicopter, under the inactive
            // HelicopterData; like the vehicles it is tagged Player and has a Rigidbody, which the
            // last line of Level1 relies on when level 3 picks it.
            la.HeliModal = la.Helicopter = Make("Helicopter", la.HelicopterData);
            la.Helicopter.tag = "Player";
            la.Helicopter.AddComponent<Rigidbody>();
            la.Helicopter.AddComponent<Collider>();
            Make("HeliCamera", la.Helicopter, false).tag = "MainCamera";
            la.HeliArrow = Make("HeliArrow", root);
            la.HeliArrow.AddComponent<LookAtTargetController>();
            la.arrow = Make("Arrow", root);
            la.arrow.AddComponent<Arrowm>();
            la.ParkingObjects = new GameObject[2];
            // Two inactive parkings at z 100 and 200; only the second has last set, so entering it
            // passes true to Parking_Done.
            for (int p = 0; p < 2; p++)
            {
                var parking = la.ParkingObjects[p] = Make("Parking" + (p + 1), root, false);
                parking.transform.position = new Vector3(0, 0, 100 * (p + 1));
                parking.AddComponent<Collider>();
                parking.AddComponent<ParkingTrigger>().last = p == 1;
            }
            la.middleparking = "Well done! Drive on to the next parking.";
            la.criminals = Make("Criminals", root, false);
            for (int c = 1; c <= 2; c++)
            {
                var criminal = Make("Criminal" + c, la.criminals);
                // Each criminal's LookAt is given the Animator added to the same object.
                criminal.AddComponent<LookAt>().anim = criminal.AddComponent<Animator>();
            }
            la.criminals_2 = Make("Criminals2", root, false);
        }
        // The saved level, 1 when none is saved, is clamped to 1..10 so it always indexes a built
        // level: a saved 0 gives 1, and a saved 12 gives 10.
        int selected = Math.Clamp(PlayerPrefs.GetInt(GameConstants.currentLevelPref, 1), 1, 10);
        var level = g.totalLevels[selected].GetComponent<LevelsArchitecture>();
        // The level's vehicles plus its helicopter are searched for the name driven gives that
        // level: level 3 finds Helicopter, and level 2 finds Jeep, which is vehicle[1]. Every
        // entry of driven from 1 to 10 names one of these objects, so First always finds a match.
        g.Truck = level.vehicle.Append(level.Helicopter).First(v => v.name == driven[selected]);
        // The chosen vehicle starts kinematic, held until something clears isKinematic.
        g.Truck.GetComponent<Rigidbody>().isKinematic = true;
    }
}
