/*
 * Stores level progress in PlayerPrefs: the last played level's name, and a 1 or 0 done flag per
 * level keyed as LEVEL_DONE_ plus the name, for example LEVEL_DONE_2. A level with no saved flag
 * reads as not done.
 */
using UnityEngine;

public static class LevelHelper
{
    private const string LAST_PLAYED_LEVEL_KEY = "LAST_PLAYED_LEVEL";
    private const string LEVEL_DONE_KEY = "LEVEL_DONE_";

    public static string getLastPlayedLevel
    {
        get { return PlayerPrefs.GetString(LAST_PLAYED_LEVEL_KEY, ""); }
        set { PlayerPrefs.SetString(LAST_PLAYED_LEVEL_KEY, value); }
    }

    public static void SetLevelDone(string levelName, bool isDone)
    {
        PlayerPrefs.SetInt(LEVEL_DONE_KEY + levelName, isDone ? 1 : 0);
    }

    public static bool isLevelDone(string levelName)
    {
        return PlayerPrefs.GetInt(LEVEL_DONE_KEY + levelName, 0) == 1;
    }
}
