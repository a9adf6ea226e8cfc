/*
 * Treats the tutorial as pending until CloseTutorial stores a done flag in PlayerPrefs.
 * ShowTutorial opens the "Tutorial" UI page, and closing it starts the game.
 */
using UnityEngine;

public class TutorialManager : MonoBehaviour
{
    public static TutorialManager Inst;

    private const string TUTORIAL_DONE_KEY = "TUTORIAL_DONE";

    void Awake()
    {
        Inst = this;
    }

    public bool isActiveTutorial
    {
        get { return PlayerPrefs.GetInt(TUTORIAL_DONE_KEY, 0) == 0; }
    }

    public void ShowTutorial()
    {
        UIHandler.GetUIHandler.ShowPage("Tutorial");
    }

    public void CloseTutorial()
    {
        PlayerPrefs.SetInt(TUTORIAL_DONE_KEY, 1);
        GameStateManager.GetSingltone.StartGame();
    }
}
