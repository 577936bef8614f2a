using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelSelectionTests : Game
{
    /// <summary>
    /// A level counts as open when its button is interactable. The button's visibility is never
    /// checked.
    /// </summary>
    static bool Open(string level) => Find(level).GetComponent<Button>().interactable;

    static void LoadLevelSelection(int levelOpen)
    {
        // LevelOpen is written before the scene loads because the screen reads it during start-up.
        // The 0.04 s run lets that start-up apply it.
        PlayerPrefs.SetInt("LevelOpen", levelOpen);
        Engine.Load("LevelSelection");
        Engine.Run(0.04f);
    }

    [Fact]
    public void LevelsOpenUpToLevelOpenAndAVideoUnlocksOneMore()
    {
        LoadLevelSelection(3);
        Assert.True(Open("Level3"));
        Assert.False(Open("Level4"));
        Engine.Click("UnlockLevel");
        Engine.Click("WatchVideo");
        Assert.Equal(4, PlayerPrefs.GetInt("LevelOpen"));
        Assert.False(Active("WatchVideoPanel"));
        Assert.True(Open("Level4"));
        Engine.Click("Level2");
        Assert.Equal(2, LevelSelection.LevelSelect);
        Assert.Equal("LoadingScene", Application.loadedLevelName);

        LoadLevelSelection(3);
        Engine.Click("Back");
        Assert.Equal("MainMenu", Application.loadedLevelName);
        LoadLevelSelection(3);
        Engine.Press(KeyCode.Escape);
        Assert.Equal("MainMenu", Application.loadedLevelName);
    }

    [Fact]
    public void SecondMissionOpensFromLevelSixAndLevelOpenStaysWithinOneToTwentyFive()
    {
        // In mission 2 the buttons are offset by five. Level2 selects level 7, so LevelOpen 7
        // opens buttons 1 and 2 only.
        MissionSelection.MissionSelect = 2;
        LoadLevelSelection(7);
        Assert.True(Open("Level2"));
        Assert.False(Open("Level3"));
        Assert.True(Active("UnlockLevel"));
        Engine.Click("Level2");
        Assert.Equal(7, LevelSelection.LevelSelect);

        // Out-of-range values are clamped and written back: 30 becomes 25 and 0 becomes 1. At 25
        // the UnlockLevel button is hidden.
        LoadLevelSelection(30);
        Assert.Equal(25, PlayerPrefs.GetInt("LevelOpen"));
        Assert.True(Open("Level5"));
        Assert.False(Active("UnlockLevel"));
        LoadLevelSelection(0);
        Assert.Equal(1, PlayerPrefs.GetInt("LevelOpen"));
    }
}
