/*
 * Wins the level once the tail reaches targetAmountTail. Update checks only while not paused and
 * calls GameWin a single time; StartLevelGame arms it again. A target of 0 or less turns it off.
 */
using UnityEngine;

public class GameTargetVictory : MonoBehaviour
{
    public static GameTargetVictory GetSingltone;

    public int targetAmountTail;
    private bool isWin;

    void Awake()
    {
        GetSingltone = this;
    }

    public void StartLevelGame()
    {
        isWin = false;
    }

    void Update()
    {
        if (isWin || targetAmountTail <= 0 || GameStateManager.GetSingltone.isPause) { return; }

        if (GameValuesManager.GetSingltone.AmountTail >= targetAmountTail)
        {
            isWin = true;
            GameStateManager.GetSingltone.GameWin();
        }
    }
}
