using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the game as the start does (example/Player) with its own prefs file, and waits for the main menu.
public abstract class GameTest : IDisposable
{
    /// <summary>
    /// Each test gets its own prefs file, so no saved progress leaks between tests. Dispose deletes
    /// it.
    /// </summary>
    protected readonly string prefs = Path.Combine(Path.GetTempPath(), "snake-test-" + Guid.NewGuid() + ".json");
    protected Player player;

    protected GameTest()
    {
        Restart();
    }

    // a new run of the program on the same prefs file
    protected string Restart()
    {
        player = new Player(prefs);
        // Three seconds of frames bring the start-up to the main menu.
        return Do("run 3");
    }

    public void Dispose()
    {
        File.Delete(prefs);
    }

    protected string Do(string command)
    {
        string output = player.Execute(command);
        // Any "error:" fails the test. Calls that expect a refusal use player.Execute directly.
        Assert.DoesNotContain("error:", output);
        return output;
    }

    protected string Page => UIHandler.GetUIHandler.currentWindow.name;
    protected GameStateManager Game => GameStateManager.GetSingltone;
    protected GameValuesManager Values => GameValuesManager.GetSingltone;
    protected MoveSnake Snake => MoveSnake.GetSinglton;

    // Play from the start page, through the tutorial on the very first play; field generation off when calm
    protected void Play(bool calm = true)
    {
        // With generation off, only elements placed by Put are on the field.
        Game.isGenerationTick = !calm;
        Do("click Play");
        if (Page == "Tutorial") { Do("click Close"); }
        Assert.Equal("BaseGame", Page);
    }

    // puts an element `ahead` cells in front of the cell the snake heads to
    protected Element Put(Element.TypeAObject type, int ahead, Bonus bonus = null)
    {
        // ahead 1 is the target cell itself; ahead 2 is one cell past it along the heading.
        GenerationPoint point = GenerationHandler.Inst.GetGenerationPointOfPosition(Snake.targetPosition + Snake.transform.up * (ahead - 1));
        point.SpawnObject(type, bonus);
        EngineHost.Frame();
        return point.spawnedGameObject.GetComponent<Element>();
    }

    protected void RunUntil(Func<bool> done, float seconds = 10)
    {
        // At 60 frames per second, the default 10 s allows up to 600 frames. Done is checked once
        // more, and on failure the player status is shown.
        for (int i = 0; i < seconds * 60 && !done(); i++) { EngineHost.Frame(); }
        Assert.True(done(), Player.Status());
    }

    protected int LogCount(string text) => EngineHost.log.Count(line => line.Contains(text));
}
