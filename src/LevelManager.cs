/*
 * Returns the level after the given one in levelsArray and stays on the last one, so FreeZone
 * gives FreeZone. An unknown name leaves index at -1, which yields the first level.
 */
using UnityEngine;

public static class LevelManager
{
    public static string GetNextLevelName(string levelName)
    {
        var levels = LevelsController.Inst.levelsArray;
        int index = -1;
        for (int i = 0; i < levels.Length; i++)
        {
            if (levels[i].levelName == levelName)
            {
                index = i;
                break;
            }
        }
        return levels[Mathf.Min(index + 1, levels.Length - 1)].levelName;
    }
}
