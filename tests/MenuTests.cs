/*
 * Drives the main-menu scene through the test engine inherited from Game. Each test advances
 * simulated time, clicks objects by name, presses keys or reloads scenes, then checks which
 * objects are active, whether buttons are interactable, saved PlayerPrefs values, files under
 * dataPath and the text captured in Log. NewRun is called between runs so that a later Engine.Run
 * meets whatever the earlier run saved. Steps inside a test depend on their order, since later
 * clicks target panels that earlier clicks opened.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Game
{
    /// <summary>
    /// Resolved again on every access, so it follows the handler of whichever scene is loaded,
    /// including after Engine.Load(0).
    /// </summary>
    Menus_Script_Handler Menu => Find("Menu").GetComponent<Menus_Script_Handler>();
    /// <summary>
    /// Locked levels and missions are told apart from open ones only by the interactable flag of
    /// their Button.
    /// </summary>
    static bool Open(GameObject button) => button.GetComponent<Button>().interactable;

    [Fact]
    public void LoadingBarFillsFastOnceLoadedThenShowsTheAdIcons()
    {
        var bar = Find("LoadingBar").GetComponent<Image>();
        // With working downloads, 1.2 seconds of simulated time fills the bar to exactly 1; the
        // failing-download test runs the same 1.2 seconds and expects only 0.02 to 0.04.
        Engine.Run(1.2f);
        Assert.Equal(1, bar.fillAmount);
        Assert.True(Active("AdIconPanel"));
        Assert.False(Active("LoadingPanel"));

        // Reloading scene 0 and stepping one frame checks that the loading panel stays hidden on a
        // return to the menu.
        Engine.Load(0);
        Engine.Frame();
        Assert.False(Active("LoadingPanel"));
    }

    [Fact]
    public void LoadingBarStaysSlowAndNothingIsBuiltOrSavedWhenADownloadFails()
    {
        // This test expects downloads from this file URI base to fail, leaving the icon list empty
        // and interstitials uninitialised.
        Environment.SetEnvironmentVariable("WWW_BASE", new Uri(dataPath).AbsoluteUri);
        NewRun();
        Engine.Run(1.2f);
        Assert.Contains("Downloading Failed with error", Log);
        Assert.Empty(Find("AdIcons").GetComponent<JSON_D>().someClass);
        Assert.InRange(Find("LoadingBar").GetComponent<Image>().fillAmount, 0.02f, 0.04f);
        Assert.False(JSON_Interstitials.initializedInterstitials);

        // With local_ads.json present but downloads still failing, a 0.2-second run must not write
        // any icon image.
        File.Copy(Path.Combine(AppContext.BaseDirectory, "data", "local_ads.json"), dataPath + "/local_ads.json");
        NewRun();
        Engine.Run(0.2f);
        Assert.False(File.Exists(dataPath + "/icon1.png"));
    }

    [Fact]
    public void AdIconsAreDownloadedSavedAndOpenTheirLinks()
    {
        Engine.Run(0.2f);
        var icons = Find("AdIcons").GetComponent<JSON_D>().someClass;
        Assert.Equal(2, icons.Count);
        Assert.NotNull(icons[1].assingedButton.image.sprite);
        Assert.True(File.Exists(dataPath + "/icon2.png"));
        // The first spawned icon clone should log its link, and Cross then hides the whole AdIcons
        // object.
        Engine.Click("Icon(Clone)");
        Assert.Contains("Open URL https://apps.example/road-racer", Log);
        Engine.Click("Cross");
        Assert.False(Active("AdIcons"));
    }

    [Fact]
    public void AdIconsAreReadFromTheDeviceOnALaterRun()
    {
        Engine.Run(0.2f);
        NewRun();
        Engine.Run(0.2f);
        // The second run must report reading from the device and still build both icons.
        Assert.Contains("Loading from the device", Log);
        Assert.Equal(2, Find("AdIcons").GetComponent<JSON_D>().someClass.Count);
    }

    [Fact]
    public void MainMenuShowsBannerMusicPanelsAndLinks()
    {
        // The banner must appear between 2.9 and 3.1 seconds, so its delay lies inside that
        // window.
        Engine.Run(2.9f);
        Assert.DoesNotContain("Banner shown", Log);
        Engine.Run(0.2f);
        Assert.Contains("Banner shown", Log);
        Assert.True(Menu.soundManagerGamePlayhandler.MainMenuMusic.isPlaying);
        Assert.False(Open(Menu.Mission2));

        Engine.Click("Settings");
        Engine.Click("SettingsClose");
        Engine.Click("AboutUs");
        Assert.True(Active("AboutPanel"));
        Engine.Click("AboutClose");
        Assert.False(Active("AboutPanel") || Active("SettingsPanel"));
        Engine.Click("Rate");
        Engine.Click("Privacy");
        Engine.Click("Feedback");
        Assert.Contains("Open URL https://play.google.com/store/apps/details?id=com.example.app", Log);
        Assert.Contains("Open URL http://studio.example/privacy.html", Log);
        Assert.Contains("Feedback email", Log);

        PlayerPrefs.SetInt(GameConstants.unlockLevelPref, 7);
        PlayerPrefs.SetInt(GameConstants.currentLevelPref, 2);
        // Clearing the log first keeps the earlier banner line from satisfying the check after the
        // reload.
        log.GetStringBuilder().Clear();
        Engine.Load(0);
        Engine.Run(0.04f);
        Assert.Contains("Banner shown", Log);
        // With an unlock count of 7, Mission2 opens and level[5], the sixth button, is
        // interactable.
        Assert.True(Open(Menu.Mission2));
        Assert.True(Open(Menu.level[5]));
    }

    [Fact]
    public void MissionsOpenTheirLevelsUpToTheUnlockCount()
    {
        // With an unlock count of 3, the zero-based buttons level[0] to level[2] open and level[3]
        // stays locked, so UnlockAll remains visible.
        PlayerPrefs.SetInt(GameConstants.unlockLevelPref, 3);
        Engine.Click("Play");
        Assert.True(Active("MissionSelection"));
        Assert.False(Active("MainMenuScreen"));
        Engine.Click("Mission1");
        Assert.Contains("Ad shown (1)", Log);
        Assert.True(Open(Menu.level[2]));
        Assert.False(Open(Menu.level[3]));
        Assert.True(Active("UnlockAll"));
        Engine.Click("Mission1Back");
        Assert.False(Active("Mission1Levels"));
        Engine.Click("MissionBack");
        Assert.True(Active("MainMenuScreen"));

        // Raising the count to 10 hides UnlockAll on the next visit.
        PlayerPrefs.SetInt(GameConstants.unlockLevelPref, 10);
        Engine.Click("Play");
        Engine.Click("Mission1");
        Assert.False(Active("UnlockAll"));
    }

    [Fact]
    public void LevelButtonSavesTheLevelAndLoadsLevel1()
    {
        var loading = Menu.loadingScreenObject;
        Engine.Click("Play");
        Engine.Click("Mission1");
        Engine.Click("Level1");
        Assert.True(loading.activeSelf);
        Assert.Contains("Ad shown (5)", Log);
        Assert.Equal(1, PlayerPrefs.GetInt(GameConstants.currentLevelPref));
        Assert.Equal("Level1", Application.loadedLevelName);
    }

    [Fact]
    public void WatchingAVideoPlaysALockedLevel()
    {
        Engine.Click("Play");
        Engine.Click("Mission1");
        Assert.True(Engine.Click("Video3"));
        Assert.Equal("Level1", Application.loadedLevelName);
        Assert.Equal(3, PlayerPrefs.GetInt(GameConstants.currentLevelPref));
        Assert.True(GameConstants.isWatchVideoPlayLevel);
    }

    [Fact]
    public void NoVideoShowsVideoNotAvailableForAMoment()
    {
        // Without an available video, the message shows for under 1.5 seconds and no level scene
        // is loaded.
        ConsoliAds.Instance.videoAvailable = false;
        Engine.Click("Play");
        Engine.Click("Mission1");
        Engine.Click("Video3");
        Assert.True(Active("VideoNotAvailable"));
        Engine.Run(1.5f);
        Assert.False(Active("VideoNotAvailable"));
        Assert.Equal("MainMenu", Application.loadedLevelName);
    }

    [Fact]
    public void StoreAnswersUnpaidAndOnlyAPaidPurchaseChangesTheMenu()
    {
        // Clicking store buttons only logs an unpaid answer; the menu changes only through
        // PurchaseSuccessful with an SKU ID.
        Engine.Click("RemoveAds");
        Engine.Click("Play");
        Engine.Click("UnlockAll");
        Assert.Contains("Purchase unlock_all_levels: not paid", Log);
        Assert.True(Active("UnlockAll"));
        Engine.Click("MissionBack");
        Assert.True(Active("RemoveAds"));

        // SKUS[0] hides RemoveAds and keeps the banner from showing over the next 4 seconds.
        Menu.PurchaseSuccessful(GSSInAppPurchases.instance.SKUS[0].ID);
        Assert.False(Active("RemoveAds"));
        Engine.Run(4);
        Assert.DoesNotContain("Banner shown", Log);
        // SKUS[1] makes every level button interactable, and RemoveAds stays hidden after a
        // reload.
        Menu.PurchaseSuccessful(GSSInAppPurchases.instance.SKUS[1].ID);
        Assert.True(Menu.level.All(l => l.GetComponent<Button>().interactable));
        Engine.Load(0);
        Engine.Frame();
        Assert.False(Active("RemoveAds"));
    }

    [Fact]
    public void ExitAndLocalInterstitialsShowTheirPanels()
    {
        // Within the first moment of a run Exit opens nothing; after 0.2 seconds Escape shows the
        // exit ad.
        Engine.Click("Exit");
        Assert.False(Active("MoreAppsCanvas"));
        Engine.Run(0.2f);
        Engine.Press(KeyCode.Escape);
        Assert.Contains("Exit ad shown", Log);
        Engine.Click("Exit");
        // The exit panel shows its exit and No buttons without the MoreApps or RateUs items.
        Assert.True(Active("exit") && Active("No"));
        Assert.False(Active("MoreApps") || Active("RateUs"));
        Engine.Click("exit");
        Assert.Contains("Quit", Log);
        Engine.Click("No");
        Assert.False(Active("MoreAppsCanvas"));
        Engine.Click("RateUsAd");
        Engine.Click("RateUs");
        Engine.Click("MoreGames");
        Assert.False(Active("RateUs"));
        Engine.Click("MoreApps");
        Engine.Click("LocalAd");
        Assert.True(Active("InterstitialCanvas"));
        Engine.Click("MoreGames");
        Assert.Contains("Open URL https://play.google.com/store/apps/details?id=com.example.transportgame", Log);
        Assert.Contains("Open URL https://play.google.com/store/apps/developer?id=Example%20Studio&hl=en", Log);
        Assert.Contains("Ad shown (2)", Log);

        // Loading Level1 shows the local interstitials panel; back on the menu, LocalAd still
        // opens InterstitialCanvas.
        Engine.Load("Level1");
        Engine.Frame();
        Assert.True(Active("LocalInterstitials"));
        Engine.Load(0);
        Engine.Frame();
        Engine.Click("LocalAd");
        Assert.True(Active("InterstitialCanvas"));
    }
}
