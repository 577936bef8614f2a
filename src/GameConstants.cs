/// <summary>
/// The PlayerPrefs keys and the state that the scenes share during a run.
/// </summary>
public static class GameConstants
{
	public const string currentLevelPref = "Selected_level";
	public const string unlockLevelPref = "LevelOpen";
	public static int vehicleNo;
	public static bool isWatchVideoPlayLevel;
	public static bool GameJustStarted = true;
}
