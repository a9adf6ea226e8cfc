/*
 * Drives whole rounds through the shared GameTest helpers and checks the live game singletons
 * against exact numbers. Play starts a round, Do sends text commands such as run, click, key and
 * swipe and returns their output, and RunUntil keeps running until a condition holds. Put sets up
 * an element of a given type whose colour or bonus can be chosen before the snake takes it. Steps
 * inside a test build on the tail length, score, colour and input mode left by earlier steps, so
 * their order matters.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// A round plays.
public class RoundTests : GameTest
{
    HeroControllerColor Hero => HeroControllerColor.GetSingltone;

    /// <summary>
    /// Casting the current colour to int, adding one and taking it modulo 4 gives a colour
    /// different from the hero's, provided the current value lies in 0..3; for example, 3 wraps
    /// round to 0.
    /// </summary>
    HeroControllerColor.Colors OtherColor => (HeroControllerColor.Colors)(((int)Hero.curentColorHero + 1) % 4);

    [Fact]
    public void ArrowsButtonsAndSwipesTurnTheSnakeAndTheInputIsKept()
    {
        Play();
        Assert.Contains("heading Left", Do("run 1"));
        // After one second of the default leftward run, the head sits on x = 10 and has moved past
        // y = 6.
        Assert.Equal(10, Snake.transform.position.x);
        Assert.True(Snake.transform.position.y > 6);
        Snake.transform.eulerAngles = new Vector3(0, 0, 359.9f);   // heading Left, as the engine may report it
        Do("run 0.1");
        Do("click Left");   // along its own axis: no turn
        Assert.Contains("heading Left", Do("run 0.6"));

        Do("key LeftArrow");
        Assert.Contains("heading Down", Do("run 0.6"));
        Do("click Down");   // along its own axis: no turn
        Assert.Contains("heading Down", Do("run 0.6"));
        Do("click Right");
        Assert.Contains("heading Right", Do("run 0.6"));
        // The target x must be a whole number after the turn, so turns keep the snake on
        // whole-unit positions.
        Assert.Equal(Mathf.Round(Snake.targetPosition.x), Snake.targetPosition.x);

        // Restarting before Settings lets the swipe mode be chosen from the menu, and Play then
        // applies it to a fresh round.
        Restart();
        Do("click Settings");
        Do("click Swipe");
        Do("click Back");
        Play();
        // A horizontal swipe of +300 turns the snake to Top and -300 turns it to Left, so swipes
        // are read relative to the current heading rather than as screen directions.
        Do("swipe 300 0");
        Assert.Contains("heading Top", Do("run 0.6"));
        Do("swipe -300 0");
        Assert.Contains("heading Left", Do("run 0.6"));

        Restart();
        // The input mode chosen in Settings must still be Swipe after a restart.
        Assert.Equal(InputType.Swipe, GUIInputHandler.currentInputType);
    }

    [Fact]
    public void TheFieldGrowsSpawnsUnderLimitsAndElementsAge()
    {
        Play(calm: false);
        // With the snake stopped, every change on the field comes from generation and ageing
        // alone.
        Game.isMoveSnake = false;
        GenerationHandler field = GenerationHandler.Inst;
        GenerationHandler.ElementsAttribute attribute = field.elementAttribute;
        Do("run 0.6");
        // Within 0.6 s some free point has already gathered mass before anything spawns on it.
        Assert.Contains(field.pointCachArray, point => !point.isBusy && point.massCount > 0);

        for (int i = 0; i < 20; i++)
        {
            Do("run 1");
            // Mass may go negative down to -massBlock but never above maxMassPoint, and the colour
            // and block counters stay within their caps on every tick.
            Assert.All(field.pointCachArray, point => Assert.InRange(point.massCount, -attribute.massBlock, attribute.maxMassPoint));
            Assert.InRange(attribute._curentCountColor, 0, attribute.maxCountColor);
            Assert.InRange(attribute._curentCountBlock, 0, attribute.maxCountBlock);
            // No point under the snake may hold a spawned element.
            Assert.DoesNotContain(field.pointCachArray, point => point.isSnakeStay && point.spawnedGameObject != null);
        }
        Assert.Contains(field.pointCachArray, point => point.spawnedGameObject != null && point.spawnedGameObject.GetComponent<Element>().typeObject == Element.TypeAObject.Color);

        // an element lives its ticks, shrinks, and goes back to the pool
        GenerationPoint aged = field.pointCachArray.First(point => point.spawnedGameObject != null && point.GetCurrentLifeTime > 0);
        GameObject element = aged.spawnedGameObject;
        // The element counts as gone once its point holds a different object or nothing at all; it
        // must then be found inactive under the pool's transform.
        RunUntil(() => aged.spawnedGameObject != element, 30);
        RunUntil(() => !element.activeSelf && element.transform.parent == PoolHandler.GetSingltone.transform);
    }

    [Fact]
    public void BonusesSpawnByTheirRules()
    {
        Play();
        BonusManager manager = GenerationHandler.Inst.GetComponent<BonusManager>();
        // A chance of 10 is set for every bonus so that spawning is driven only by each bonus's
        // own limits and borders.
        manager.bonusList.ForEach(bonus => bonus.chanceSpawn = 10);
        Bonus halfTail = manager.bonusList[0], x2 = manager.bonusList[4], speed = manager.bonusList[3];
        x2.takeLimit = 0;
        for (int i = 0; i < 30; i++) { manager.CheckSpawnedBonus(); }
        Assert.Equal(0, x2._reductionRest);         // take limit used up: it stays off the field

        x2.takeLimit = 1;
        // The loop stops as soon as x2 reaches -1, which happens once a take limit is available
        // again.
        for (int i = 0; i < 30 && x2._reductionRest != -1; i++) { manager.CheckSpawnedBonus(); }
        Assert.Equal(-1, x2._reductionRest);
        // The half-tail and speed bonuses stay at 0 because the current values sit under their
        // borders.
        Assert.Equal(0, halfTail._reductionRest);   // tail 2 is under its border 6
        Assert.Equal(0, speed._reductionRest);      // speed 2.2 is under its border 2.5

        GenerationHandler.Inst.DestroyAllElement();
        // Clearing the field resets the countdown to reductionRespawn, and each later check then
        // lowers it by one.
        Assert.Equal(x2.reductionRespawn, x2._reductionRest);
        manager.CheckSpawnedBonus();
        Assert.Equal(x2.reductionRespawn - 1, x2._reductionRest);
    }

    [Fact]
    public void EatingGrowsShrinksKillsAndRecolors()
    {
        Play();
        AudioSource sound = EngineHost.Find("Sounds").GetComponents<AudioSource>()[0];
        Material grid = EngineHost.Find("Grid").GetComponent<MeshRenderer>().material;
        Put(Element.TypeAObject.Color, 2);
        // Eating one matching colour element gives score 1 and makes the tail 3 long.
        RunUntil(() => Values.Score == 1);
        Assert.Equal(3, Values.AmountTail);
        Assert.Equal(SoundElementColision.Inst.colorSucessful.sound, sound.clip);
        // The grid colour follows the trail colour, and the trail is not simply the hero's own
        // colour.
        Assert.Equal(Hero.materialTrail.color, grid.GetColor("_GridColour"));
        Assert.NotEqual(Hero.GetColorForType(Hero.curentColorHero), Hero.materialTrail.color);
        Tail first = TailController.GetSingltone.tailList[0].GetComponent<Tail>();
        // The first tail's line runs from its target vector to the head's current position.
        Assert.Equal(first.targetVector, first.GetComponent<LineRenderer>().GetPosition(0));
        Assert.Equal(Snake.transform.position, first.GetComponent<LineRenderer>().GetPosition(1));

        Values.StartScoreBonus(10);
        Put(Element.TypeAObject.Color, 2);
        // While the score bonus is active, one element adds 2 to both counts: the score goes from
        // 1 to 3 and the tail from 3 to 5.
        RunUntil(() => Values.Score == 3);
        Assert.Equal(5, Values.AmountTail);
        Values.StopScoreBonus();

        Put(Element.TypeAObject.Color, 2).color = OtherColor;
        // A wrong colour costs one of each: the tail goes from 5 to 4 and the score from 3 to 2,
        // and the fail sound plays.
        RunUntil(() => Values.AmountTail == 4);
        Assert.Equal(2, Values.Score);
        Assert.Equal(SoundElementColision.Inst.colorFail.sound, sound.clip);

        // The target colour is captured first because OtherColor changes as soon as the hero
        // changes colour.
        HeroControllerColor.Colors newColor = OtherColor;
        Put(Element.TypeAObject.ChangeColor, 2).color = newColor;
        RunUntil(() => Hero.curentColorHero == newColor);
        // The colour changer also scores, taking the score from 2 to 3.
        Assert.Equal(3, Values.Score);

        // With the tail cut down and then given one segment, a wrong colour is fatal instead of
        // only shortening it.
        TailController.GetSingltone.DecreaseAllTail();
        TailController.GetSingltone.AddTail();
        Put(Element.TypeAObject.Color, 2).color = OtherColor;
        RunUntil(() => Game.isDead);
    }

    [Fact]
    public void EachBonusPlaysItsEffect()
    {
        Play();
        BonusManager manager = GenerationHandler.Inst.GetComponent<BonusManager>();
        // Growing to six gives the half-tail bonus something to cut: 6 becomes 3.
        while (Values.AmountTail < 6) { TailController.GetSingltone.AddTail(); }

        Put(Element.TypeAObject.Bonus, 2, manager.bonusList[0]);
        RunUntil(() => Values.AmountTail == 3);
        Assert.Equal(2, manager.bonusList[0].takeLimit);

        Put(Element.TypeAObject.Bonus, 2, manager.bonusList[1]);
        RunUntil(() => Values.AmountResurrection == 1);

        Put(Element.TypeAObject.Bonus, 2, manager.bonusList[2]);
        RunUntil(() => ColorElementManager.GetColorManager.isActiveBonus);

        float speed = Snake.targetSpeedSnake;
        Put(Element.TypeAObject.Bonus, 2, manager.bonusList[3]);
        RunUntil(() => Snake.targetSpeedSnake < speed);
        // The speed bonus lowers the target speed by exactly 0.5.
        Assert.Equal(speed - 0.5f, Snake.targetSpeedSnake, 3);

        Put(Element.TypeAObject.Bonus, 2, manager.bonusList[4]);
        RunUntil(() => Values.isBonusActiveX2);
        Assert.True(EngineHost.Find("Bonus2X").activeSelf);
    }

    [Fact]
    public void CameraFollowsZoomsByStagesAndTurnsWithTheScreen()
    {
        Play();
        GameTargetVictory.GetSingltone.targetAmountTail = 0;
        CameraController cameraController = CameraController.GetSinglton;
        float size = cameraController.cameraSizeValue, speed = Snake.targetSpeedSnake;
        TailController.GetSingltone.AddTail();
        // Each added tail at the start enlarges the camera by 0.15 and speeds the snake by 0.1; by
        // the time the tail is 12 long, the per-tail speed step has dropped to 0.05.
        Assert.Equal(size + 0.15f, cameraController.cameraSizeValue, 3);
        Assert.Equal(speed + 0.1f, Snake.targetSpeedSnake, 3);
        while (Values.AmountTail < 12) { TailController.GetSingltone.AddTail(); }
        Assert.Equal(0.05f, TailController.GetSingltone.addSpeedForTail, 3);

        Do("run 1");
        // After a second of running, the camera's y matches the head, and the orthographic size
        // has caught up with cameraSizeValue.
        Assert.Equal(Snake.transform.position.y, cameraController.transform.position.y);
        Assert.Equal(cameraController.cameraSizeValue, cameraController.mainCamera.orthographicSize, 3);

        Do("screen 1920 1080");
        // On a 1920x1080 screen the size becomes 3 plus zoomAdedValue, and the buttons move under
        // the landscape layout.
        Assert.Equal(3 + cameraController.zoomAdedValue, cameraController.mainCamera.orthographicSize, 3);
        GUIInputHandler page = GUIInputHandler.Inst;
        Assert.True(page.lansdcape.enabled);
        Assert.False(page.portret.enabled);
        Assert.Contains(player.Buttons(), button => button.transform.parent.parent == page.lansdcape.transform);
    }

    [Fact]
    public void TheOwnTailKills()
    {
        Play();
        while (Values.AmountTail < 6) { TailController.GetSingltone.AddTail(); }
        // Three seconds of straight running with six tails must not kill; turns 0.4 s apart then
        // fold the head back into its own tail.
        Do("run 3");
        Assert.False(Game.isDead);
        Do("key LeftArrow");
        Do("run 0.4");
        Do("key RightArrow");
        Do("run 0.4");
        Do("key RightArrow");
        RunUntil(() => Game.isDead, 3);
    }
}
