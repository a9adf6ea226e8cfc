/*
 * Checks that the game opens on the main menu and that a restart passes through Loading and comes
 * back on the level last chosen, here 3.
 */
using UnityEngine;
using Xunit;

// The game starts from one command, and resumes the last played level.
public class StartTests : GameTest
{
    [Fact]
    public void StartShowsTheMainMenuOfTheLastPlayedLevel()
    {
        Assert.Equal("MainMenu", Page);
        Assert.Equal("1", LevelsController.Inst.currentLevel.levelName);

        Do("click Levels");
        Do("click 3");
        Do("run 0.5");
        Assert.Equal("3", LevelsController.Inst.currentLevel.levelName);

        // Restart returns the output it produced, and that output must contain both pages.
        string output = Restart();
        Assert.Contains("page Loading", output);
        Assert.Contains("page MainMenu", output);
        Assert.Equal("3", LevelsController.Inst.currentLevel.levelName);
    }
}
