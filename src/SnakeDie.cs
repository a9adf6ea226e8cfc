/*
 * Runs the snake's death and revival sequences as coroutines on the Inst singleton. Death restarts
 * the die animation, plays a sound, waits timeDieAnimation seconds and opens the dead window.
 * Revival slides the head to MoveSnake.startPosition, resets it, restarts the tail and tells
 * GameStateManager. FastRevive does the same reset in one step. Each entry point stops the running
 * coroutines first, so two sequences never overlap.
 */
using System.Collections;
using UnityEngine;

public class SnakeDie : MonoBehaviour
{
    public static SnakeDie Inst;

    public AnimSnakeDie animSnakeDie;
    public float timeDieAnimation = 1f;
    public float speedMoveToStart = 10f;

    void Awake()
    {
        Inst = this;
    }

    public void StartDireSnake()
    {
        // Stops a revival still in progress, so it cannot finish and revive the snake after this
        // death.
        StopAllCoroutines();
        StartCoroutine(DieSnake());
    }

    private IEnumerator DieSnake()
    {
        // AnimSnakeDie срабатывает один раз после включения - на каждую смерть включаем его заново
        animSnakeDie.enabled = false;
        animSnakeDie.enabled = true;
        animSnakeDie.isActivateDieColor = true;
        SoundElementColision.Inst.PlayAudioClip(ref SoundElementColision.Inst.snakeDie);
        // With the default 1, the dead window opens one second after StartDireSnake.
        yield return new WaitForSeconds(timeDieAnimation);
        GameStateManager.GetSingltone.ShowDeadWindow();
    }

    public void MoveSnakeToStartPosition()
    {
        StopAllCoroutines();
        StartCoroutine(MoveToStart());
    }

    private IEnumerator MoveToStart()
    {
        MoveSnake snake = MoveSnake.GetSinglton;
        CameraController.GetSinglton.SetReviveSpeedCamera();
        HeroControllerColor.GetSingltone.ActivateReviveColor();
        SoundElementColision.Inst.PlayAudioClip(ref SoundElementColision.Inst.snakeRevive);

        // MoveTowards lands exactly on the target once it is within one step, so the loop ends.
        // For example, 5 units at speed 10 and 60 fps take about 30 frames.
        while (snake.transform.position != snake.startPosition)
        {
            snake.transform.position = Vector3.MoveTowards(snake.transform.position, snake.startPosition, speedMoveToStart * Time.deltaTime);
            snake.MoveCamera();
            yield return null;
        }

        ResetSnake();
        TailController.GetSingltone.StartLevelGame();
        GameStateManager.GetSingltone.ReviveSnake();
    }

    // сразу на старт, при перезапуске уровня
    public void FastRevive()
    {
        StopAllCoroutines();
        MoveSnake.GetSinglton.transform.position = MoveSnake.GetSinglton.startPosition;
        MoveSnake.GetSinglton.MoveCamera();
        HeroControllerColor.GetSingltone.ActivateReviveColor();
        ResetSnake();
        // These flags are set directly; unlike MoveToStart, neither TailController.StartLevelGame
        // nor GameStateManager.ReviveSnake is called.
        GameStateManager.GetSingltone.isGenerationTick = true;
        GameStateManager.GetSingltone.isMoveSnake = true;
    }

    private void ResetSnake()
    {
        MoveSnake snake = MoveSnake.GetSinglton;
        snake.transform.eulerAngles = Vector3.zero;
        // With the rotation zeroed, up is world up, so the next target is one unit above the head.
        snake.targetPosition = snake.transform.position + snake.transform.up;
        // клетка, где умерла голова, снова свободна
        GenerationHandler.Inst.SetSnakeStayOnPoint(false, snake.lastPosition, true);
        // This runs only after the line above has freed the old cell, since it overwrites the
        // position that line read.
        snake.lastPosition = snake.transform.position;
        CameraController.GetSinglton.SetBaseSpeedCamera();
        HeroControllerColor.GetSingltone.speedChangeColor = HeroControllerColor.GetSingltone.speedChangeColorBase;
    }
}
