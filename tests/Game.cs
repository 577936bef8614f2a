using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the start does, in a fresh data folder, with the ads data read from the
/// start's data folder, and keeps what it prints.
/// </summary>
public abstract class Game : IDisposable
{
    protected readonly StringWriter log = new StringWriter();
    readonly TextWriter console = Console.Out;
    protected readonly string dataPath = Directory.CreateTempSubdirectory("game-test").FullName;

    protected Game()
    {
        Environment.SetEnvironmentVariable("GAME_DATA_PATH", dataPath);
        Environment.SetEnvironmentVariable("WWW_BASE", new Uri(Path.Combine(AppContext.BaseDirectory, "data")).AbsoluteUri);
        Console.SetOut(log);
        NewRun();
    }

    /// <summary>A new start of the program: the engine and the run's static state begin again.</summary>
    protected void NewRun(int scene = 0)
    {
        Engine.Reset();
        GameConstants.GameJustStarted = true;
        GameConstants.isWatchVideoPlayLevel = false;
        LoadingFirstScene.isFirstLoading = false;
        imageContainer.instance = new imageContainer();
        imageContainer.jsonDownloaded = imageContainer.iconsLoaded = false;
        JSON_Interstitials.initializedInterstitials = JSON_Interstitials.exitInterstitialinitialized = false;
        MissionSelection.MissionSelect = 1;
        typeof(LocalInterstitialCall).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        ConsoliAds.Instance.videoAvailable = true;
        Scenes.Register();
        Engine.Start(scene);
    }

    protected static GameObject Find(string name) => GameObject.Find(name);
    protected static bool Active(string name) => GameObject.Find(name) != null;
    protected string Log => log.ToString();

    public void Dispose()
    {
        Console.SetOut(console);
        Engine.Reset();
        Directory.Delete(dataPath, true);
    }
}
