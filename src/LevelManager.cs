using UnityEngine;

// Порядок уровней - как в LevelsController.levelsArray, последний уровень продолжается сам собой
public static class LevelManager
{
    public static string GetNextLevelName(string levelName)
    {
        var levels = LevelsController.Inst.levelsArray;
        int index = System.Array.FindIndex(levels, level => level.levelName == levelName);
        return levels[Mathf.Min(index + 1, levels.Length - 1)].levelName;
    }
}
