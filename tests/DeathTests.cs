/*
 * Tests death and revival through the player's commands, with field generation off. Each death
 * places a block two cells past the snake's target cell and runs until the snake hits it, passing
 * through the Empty page to DeadPlayer. From there the tests check the revive offer and its
 * countdown, revival by a saved life or a rewarded ad, the leaderboard score and restarting the
 * level.
 */
using UnityEngine;
using Xunit;

// Death and revive.
public class DeathTests : GameTest
{
    /// <summary>
    /// This is the first orientation window of the dead page's GUIDeadWindow, from which the tests
    /// read the revive offer, its timer text and the base window.
    /// </summary>
    UIDeadOrientatinWindow Window => EngineHost.Find("DeadPlayer").GetComponent<GUIDeadWindow>().orientationWindows[0];

    void DieOnABlock()
    {
        Put(Element.TypeAObject.Block, 2);
        string output = Do("run 3");
        Assert.Contains("page Empty", output);
        Assert.Equal("DeadPlayer", Page);
    }

    [Fact]
    public void DyingShowsTheDeadPageWithTheReviveOfferAndItsTimer()
    {
        Play();
        DieOnABlock();
        Assert.Equal(HeroControllerColor.GetSingltone.dieColor, HeroControllerColor.GetSingltone.materialTrail.color);
        Assert.False(SoundHandler.Inst.baseTrack.isPlaying);
        Assert.True(Window.ReviveWorAdWindow.activeSelf);
        // The timer shows whole seconds, so one more second of play lowers it by exactly one, for
        // example from 5 to 4.
        int timer = int.Parse(Window.timeOfferView.text);
        Do("run 1");
        Assert.Equal(timer - 1, int.Parse(Window.timeOfferView.text));
        // Before any level is finished, dying posts nothing, so the user's score under "1" is
        // still 0.
        Assert.Equal(0, Rating.RatingService.GetUser("1", Rating.RatingService.localUser.id).score);

        // once the level is done, the score goes to the leaderboard
        Game.RestartLevelGame();
        Do("run 0.5");
        Values.AddScore(7);
        Game.GameWin();
        Do("click Continue");
        DieOnABlock();
        Assert.Equal(7, Rating.RatingService.GetUser("1", Rating.RatingService.localUser.id).score);
    }

    [Fact]
    public void ReviveWithALifeClearsTheFieldAndPlaysOn()
    {
        Play();
        Values.AddLife();
        // This Color element has a long lifetime, so it would outlast the revive unless reviving
        // clears the field.
        GenerationPoint point = GenerationHandler.Inst.GetGenerationPointOfPosition(new Vector3(3, 15, 0));
        point.SpawnObject(Element.TypeAObject.Color);
        point.SetLifeTime(100);
        DieOnABlock();

        Do("click ReviveLife");
        // The one added life is spent by the revive.
        Assert.Equal(0, Values.AmountResurrection);
        Assert.Equal("Empty", Page);
        RunUntil(() => Page == "BaseGame");
        Assert.Equal(Snake.startPosition, Snake.transform.position);
        Assert.Null(point.spawnedGameObject);
        Assert.False(Game.isDead);
        Do("run 1");
        Assert.True(Snake.transform.position.y > Snake.startPosition.y);

        // a level that forbids it shows no revive offer, even with a life
        Game.ChangeLevel("3");
        Do("run 0.5");
        Play();
        Values.AddLife();
        DieOnABlock();
        Assert.False(Window.ReviveWorAdWindow.activeSelf);
        Assert.True(Window.BaseWindow.activeSelf);
    }

    [Fact]
    public void ReviveAfterARewardedAd()
    {
        HeroControllerColor colors = HeroControllerColor.GetSingltone;
        Play();
        Do("run 2");
        DieOnABlock();
        GenerationPoint deadCell = GenerationHandler.Inst.GetGenerationPointOfPosition(Snake.lastPosition);
        Do("click ReviveAd");
        RunUntil(() => Page == "BaseGame");
        // The ad path needs no saved life, since the counter stays at 0, and exactly one rewarded
        // video is logged.
        Assert.Equal(1, LogCount("AdMob: showed rewarded video"));
        Assert.Equal(0, Values.AmountResurrection);
        Assert.Equal(Snake.startPosition, Snake.transform.position);
        // the snake's colour is back and the cell where the head died is free again
        Assert.Equal(colors.GetColorForType(colors.curentColorHero), colors.materialTrail.color);
        Assert.False(deadCell.isSnakeStay);

        // every later death shows the die colour too
        DieOnABlock();
        Assert.Equal(colors.dieColor, colors.materialTrail.color);
    }

    [Fact]
    public void RestartFromTheDeadPageResetsTheLevel()
    {
        Play();
        Put(Element.TypeAObject.Color, 1);
        Do("run 1");
        Assert.Equal(3, Values.AmountTail);
        DieOnABlock();
        // Skip is clicked twice and a tenth of a second runs before Restart, which Do requires to
        // go through without an error.
        Do("click Skip");
        Do("click Skip");
        Do("run 0.1");
        Do("click Restart");
        Do("run 0.5");
        Assert.Equal("BaseGame", Page);
        // Restart undoes the run: the score goes back to 0 and the tail shrinks from 3 to its
        // starting 2.
        Assert.Equal(0, Values.Score);
        Assert.Equal(2, Values.AmountTail);
        Assert.False(Game.isDead);
    }
}
