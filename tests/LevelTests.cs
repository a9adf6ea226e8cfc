/*
 * Tests page flow and level progress through the player's commands. The tests cover the tutorial
 * on the first play only, winning by growing the tail to 8, and moving to the next level. They
 * also cover restarting or choosing a level from the pause page, pausing on lost focus, the music
 * per page and level, and the Settings, debug and dead-page buttons. Restart reopens the same
 * prefs file to check what was saved.
 */
using UnityEngine;
using Xunit;

// Pages and levels.
public class LevelTests : GameTest
{
    [Fact]
    public void PlayShowsTheTutorialOnlyOnTheVeryFirstPlay()
    {
        Do("click Play");
        Assert.Equal("Tutorial", Page);
        Assert.True(Game.isPause);
        Do("click Close");
        Assert.Equal("BaseGame", Page);
        Assert.False(Game.isPause);

        // This is a new run on the same prefs file, where the tutorial was recorded as seen, so
        // Play goes straight to the game.
        Restart();
        Do("click Play");
        Assert.Equal("BaseGame", Page);
    }

    [Fact]
    public void ReachingTheTargetWinsOnceAndSavesProgress()
    {
        Play();
        // Growing the tail to 8 on level 1 reaches its target, and the win shows on the following
        // frames, hence the short run.
        while (Values.AmountTail < 8) { TailController.GetSingltone.AddTail(); }
        Do("run 0.1");
        Assert.Equal("LevelContinue", Page);
        Assert.True(LevelHelper.isLevelDone("1"));
        Assert.Equal("2", LevelHelper.getLastPlayedLevel);
        Assert.Equal(1, LogCount("\"Status\":\"Win\""));

        Do("click Continue");
        Assert.Equal("BaseGame", Page);
        Do("run 1");
        // Continuing and playing on for a second logs no second win.
        Assert.Equal(1, LogCount("\"Status\":\"Win\""));

        // a later win: the win page, and the camera zooms out
        Game.RestartLevelGame();
        Do("run 0.5");
        while (Values.AmountTail < 8) { TailController.GetSingltone.AddTail(); }
        // The camera size is read before the win so that the zoom-out shows as a larger value
        // afterwards.
        float size = CameraController.GetSinglton.cameraSizeValue;
        Do("run 0.1");
        Assert.Equal("GameWin", Page);
        Assert.True(CameraController.GetSinglton.cameraSizeValue > size);
        Assert.Equal(1, LogCount("Rate the game"));
    }

    [Fact]
    public void NextLevelRestartAndLevelChoice()
    {
        Play();
        Put(Element.TypeAObject.Color, 2);
        // Two seconds bring the snake onto the Color element two cells ahead, which scores 1.
        Do("run 2");
        Assert.Equal(1, Values.Score);

        Game.LoadNextLevel();
        string output = Do("run 0.5");
        Assert.Contains("page Loading", output);
        Assert.Equal("StartGame", Page);
        Assert.Equal("2", LevelsController.Inst.currentLevel.levelName);
        Assert.Equal(0, Values.Score);
        Assert.Equal(2, Values.AmountTail);
        Assert.Equal(Snake.startPosition, Snake.transform.position);

        Play();
        Do("run 1");
        Do("click Pause");
        Do("click Restart");
        Do("run 0.5");
        Assert.Equal("BaseGame", Page);
        Assert.Equal("2", LevelsController.Inst.currentLevel.levelName);

        Do("click Pause");
        Do("click Levels");
        Do("click FreeZone");
        Do("run 0.5");
        Assert.Equal("StartGame", Page);
        Assert.Equal("FreeZone", LevelsController.Inst.currentLevel.levelName);
    }

    [Fact]
    public void PauseStopsTheSnakeOnlyInTheGame()
    {
        // Losing focus on the main menu leaves the menu in place, while during play it opens
        // Pause.
        Do("focus off");
        Assert.Equal("MainMenu", Page);

        Play();
        Do("focus off");
        Assert.Equal("Pause", Page);
        Vector3 position = Snake.transform.position;
        Do("run 1");
        // Vector3 equality allows only a tiny tolerance, so this checks that the snake stood still
        // for the whole paused second.
        Assert.Equal(position, Snake.transform.position);

        Do("click Resume");
        Do("run 1");
        Assert.NotEqual(position, Snake.transform.position);
    }

    [Fact]
    public void MusicPlaysOnlyWhilePlayingAndFreeZoneHasItsTrack()
    {
        SoundHandler sound = SoundHandler.Inst;
        Play();
        Assert.True(sound.baseTrack.isPlaying);
        float volume = sound.moveSound.volume;
        // The move sound's volume rises with the tail, so after two added pieces it is above the
        // starting volume.
        TailController.GetSingltone.AddTail();
        Do("run 1");
        TailController.GetSingltone.AddTail();
        Assert.True(sound.moveSound.volume > volume);
        Game.PlayerDead();
        Do("run 2");
        Assert.False(sound.baseTrack.isPlaying);

        Game.RestartLevelGame();
        Do("run 0.5");
        Assert.True(sound.baseTrack.isPlaying);
        Game.UseLevelLoadelOnList();
        Assert.False(sound.baseTrack.isPlaying);
        Game.ChangeLevel("FreeZone");
        Do("run 0.5");
        Play();
        Assert.True(sound.freeZoneTrack.isPlaying);
        Assert.False(sound.baseTrack.isPlaying);
    }

    [Fact]
    public void PageButtonsFirstWindowAndDebugPanel()
    {
        Do("click Settings");
        Assert.Equal("Settings", Page);
        bool back = false;
        // With OnBack set, the first Back runs the handler and stays on Settings, and the second
        // Back returns to MainMenu.
        GUIShowPage.OnBack = () => back = true;
        Do("click Back");
        Assert.True(back);
        Assert.Equal("Settings", Page);
        Do("click Back");
        Assert.Equal("MainMenu", Page);

        // the debug panel follows the values; its button clears the progress
        Play();
        Values.AddScore(5);
        Assert.Contains("5", EngineHost.Find("Debug").GetComponent<GUIDebugHandler>().txtPoint.text);
        LevelHelper.SetLevelDone("1", true);
        // The debug button clears saved progress, so level 1 is no longer done.
        EngineHost.Find("Debug").GetComponent<GUIDebugHandler>().DalateSave();
        Assert.False(LevelHelper.isLevelDone("1"));

        // the next-level button of the dead page (level 3 allows no revive) works 2 s after it shows
        LevelHelper.SetLevelDone("3", true);
        Game.ChangeLevel("3");
        Do("run 0.5");
        Play();
        Game.PlayerDead();
        Do("run 1.2");
        // This is called without Do because the refused click's output is what is checked. At 1.2
        // s after PlayerDead the button still answers that it is not active yet.
        Assert.Contains("not active yet", player.Execute("click NextLevel"));
        Do("run 2");
        Do("click NextLevel");
        Do("run 0.5");
        Assert.Equal("FreeZone", LevelsController.Inst.currentLevel.levelName);
    }
}
