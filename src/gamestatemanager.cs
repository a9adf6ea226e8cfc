/*
 * Singleton that holds the game's global flags (pause, generation tick, snake movement, death,
 * level done) and drives level flow: loading the last played level at start, starting, pausing,
 * winning, dying, reviving, restarting and switching levels. Level changes show a loading page,
 * then a coroutine hands the load to LevelsController, and EndLoadGame afterwards picks the start
 * screen from a one-shot PlayerPrefs value. Wins and deaths push the score to the leaderboard only
 * when the level counts as done, and report a session result event. Other classes read the flags;
 * GenerationHandler, for one, ticks only when not paused and when generation is on.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameStateManager : MonoBehaviour
{
    public static GameStateManager GetSingltone;

    [HideInInspector]
    public bool isPause;                   //состояние пазы вкл или выкл
    [HideInInspector]
    public bool isPlayed;                  // повторный заход на уровни вкл или выкл
    [HideInInspector]
    public bool isGenerationTick;          // Вкл/Выкл генерацию элементов
    [HideInInspector]
    public bool isMoveSnake;               //Вкл/Выкл движение
    [HideInInspector]
    public bool isDead;                    // состояние смерти
    [HideInInspector]
    public bool isDoneLevel;               // был ли пройден уровень 
    public bool isFreeZone;


    private LevelsController levelsController;

    /// <summary>
    /// Generation and movement start enabled and isPause starts false; the singleton is set here so
    /// other components can use it from their Start.
    /// </summary>
    private void Awake()
    {
        isGenerationTick = true;
        isMoveSnake = true;
        GetSingltone = this;

        // Initialization AdEngResource

        AdGlobalManager.Init();

        Localization.LocalizationManager.Initialize();              // Initialization localization tools
    }

    /// <summary>
    /// Runs after every Awake, so the levels controller is fetched here before the first level
    /// load.
    /// </summary>
    private void Start ()
    {
        PurchaseController.Init();

        levelsController = LevelsController.Inst;
        LoadLastLevel();
    }

    /// <summary>
    /// Pauses first; only case 2 starts play at once. Reading typeStartScreen resets the stored
    /// value to 0, and values other than 0, 1 and 2 show no page.
    /// </summary>
    public void WaitStartGame()
    {
        isPause = true;

        switch (typeStartScreen)
        {
            case 0:
                UIHandler.GetUIHandler.ShowPage("MainMenu");
                break;
            case 1:
                UIHandler.GetUIHandler.ShowPage("StartGame");
                break;
            case 2:
                StartGame();
                break;
        }

        if (!SoundHandler.Inst.isInst)
        {
            SoundHandler.Inst.SetActiveTracksSound(true);
        }
    }

    /// <summary>
    /// isPlayed marks a restart, which makes StartGame return before its life grant, so that grant
    /// is repeated here; CheckFreeZone runs after the reset and can set isDoneLevel back to true.
    /// </summary>
    public void EndLoadGame(bool isRestart)
    {
        isDoneLevel = false;
        isPlayed = isRestart;
        isDead = false;
        WaitStartGame();
        CheckFreeZone();
        // An extra life is granted only when a purchase succeeded and no resurrections remain.
        if (isRestart && PurchaseController.getPurchaseSuccessful && GameValuesManager.GetSingltone.AmountResurrection == 0)
        {
            GameValuesManager.GetSingltone.AddLife();
        }
    }

    /// <summary>
    /// With an active tutorial the game stays paused and the tutorial is shown instead of the base
    /// page.
    /// </summary>
    public void StartGame()
    {
        bool isTutorialPlayer = false;
        if (TutorialManager.Inst.isActiveTutorial)
        {
            isTutorialPlayer = true;
            TutorialManager.Inst.ShowTutorial();
        }
        
        if (!isTutorialPlayer)
        {
            isPause = false;
            UIHandler.GetUIHandler.ShowPage("BaseGame");
            SoundHandler.Inst.SetActiveTracksSound(true);
        }

        if (isPlayed)
        {
            return;
        }

        if (PurchaseController.getPurchaseSuccessful && GameValuesManager.GetSingltone.AmountResurrection == 0)
            GameValuesManager.GetSingltone.AddLife();
        
    }

    /// <summary>
    /// Pauses and marks death; the dead window appears only later through ShowDeadWindow.
    /// </summary>
    public void PlayerDead()
    {
        isPause = true;
        SnakeDie.Inst.StartDireSnake();
        UIHandler.GetUIHandler.ShowPage("Empty");
        isDead = true;
    }

    public void ShowDeadWindow()
    {
        GUIDeadWindow.isNeedShowedTimerRevive = true;
        UIHandler.GetUIHandler.ShowPage("DeadPlayer");
        SoundHandler.Inst.SetActiveTracksSound(false);
        SetLBCurrentScore();
        SendSessionResult(false);
    }

    private void Update()
    {
        // Editor-only shortcut: pressing H wins the level at once.
        if (Input.GetKeyDown(KeyCode.H) && Application.isEditor)
        {
            GameWin();
        }
    }

    /// <summary>
    /// The first win ever shows LevelContinue and sets the key, so every later win shows GameWin
    /// with a camera zoom-out; the next level is stored as last played so the next launch resumes
    /// there.
    /// </summary>
    public void GameWin()
    {
        isPause = true;

        if (PlayerPrefs.GetInt("KEY_FIRST_PLAY", 0) == 0)
        {
            PlayerPrefs.SetInt("KEY_FIRST_PLAY", 1);
            UIHandler.GetUIHandler.ShowPage("LevelContinue");
        }
        else
        {
            UIHandler.GetUIHandler.ShowPage("GameWin");
            CameraController.GetSinglton.ZoomOutOfGameWin();
        }

        SoundHandler.Inst.SetActiveTracksSound(false);
        LevelHelper.SetLevelDone(LevelsController.Inst.currentLevel.levelName, true);
        LevelHelper.getLastPlayedLevel = LevelManager.GetNextLevelName(LevelsController.Inst.currentLevel.levelName);
        isDoneLevel = true;
        SetLBCurrentScore();
        SendSessionResult(true);
        RateAppController.Init();
    }


    /// <summary>
    /// One-shot value kept in PlayerPrefs so it survives a level load: the getter returns it and
    /// resets it to 0, where 0 shows the main menu, 1 the StartGame page and 2 starts play
    /// immediately.
    /// </summary>
    public int typeStartScreen
    {
        get
        {
            var returnValue = PlayerPrefs.GetInt("TYPE_START_SCREEN", 0);
            PlayerPrefs.SetInt("TYPE_START_SCREEN", 0);
            return returnValue;
        }
        set
        {
            PlayerPrefs.SetInt("TYPE_START_SCREEN", value);
        }
    }

    public void UseLevelLoadelOnList()
    {
        typeStartScreen = 1;
        SoundHandler.Inst.SetActiveTracksSound(false);
    }

    /// <summary>
    /// Restart reloads the same level with isRestart true and value 2, so play resumes without a
    /// menu.
    /// </summary>
    public void RestartLevelGame()
    {
        ResetDataOfChangeLevel();
        typeStartScreen = 2;
        string levelName = LevelsController.Inst.currentLevel.levelName;
        ChangeLevel(levelName, true);
    }

    public void ResetDataOfChangeLevel()
    {
        GameValuesManager.GetSingltone.StartLevelGame();
        TailController.GetSingltone.DecreaseAllTail();
        MoveSnake.GetSinglton.StartLevelGame();
        TailController.GetSingltone.StartLevelGame();
        GameTargetVictory.GetSingltone.StartLevelGame();

        MoveSnake.GetSinglton.gameObject.GetComponent<SnakeDie>().FastRevive();
    }

    /// <summary>
    /// The next level opens on the StartGame page because of value 1.
    /// </summary>
    public void LoadNextLevel()
    {
        ResetDataOfChangeLevel();
        typeStartScreen = 1;
        ChangeLevel(LevelManager.GetNextLevelName(LevelsController.Inst.currentLevel.levelName));
    }

    public void ReturnGameOfWin()
    {
        isPause = false;
        UIHandler.GetUIHandler.ShowPage("BaseGame");
        SoundHandler.Inst.SetActiveTracksSound(true);
    }

    /// <summary>
    /// Pausing works only from the BaseGame page, so focus loss on a menu does nothing.
    /// </summary>
    public void PausedGame()
    {
        if (UIHandler.GetUIHandler.currentWindow.name == "BaseGame")
        {
            isPause = true;
            UIHandler.GetUIHandler.ShowPage("Pause");
            SetLBCurrentScore();
        }
    }

    /// <summary>
    /// Outside the editor, losing focus pauses the game.
    /// </summary>
    void OnApplicationFocus(bool focusStatus)
    {
        if (Application.isEditor)
            return;

        if (!focusStatus)
        {
            PausedGame();
        }
    }

    /// <summary>
    /// First stage of revival: generation and movement stay off while the game is unpaused, the
    /// tail and all spawned elements are cleared and speed is zeroed with the base speed as target;
    /// ReviveSnake turns generation and movement back on.
    /// </summary>
    public void PlayerMoveToRevive()
    {
        UIHandler.GetUIHandler.ShowPage("Empty");
        isGenerationTick = false;
        isPause = false;
        isMoveSnake = false;
        SoundHandler.Inst.SetActiveTracksSound(true);
        TailController.GetSingltone.DecreaseAllTail();
        GenerationHandler.Inst.DestroyAllElement();
        MoveSnake.GetSinglton.speedMove = 0;
        MoveSnake.GetSinglton.targetSpeedSnake = MoveSnake.GetSinglton.baseSpeedMove;
        SnakeDie.Inst.MoveSnakeToStartPosition();
        CameraController.GetSinglton.SetBaseTargetSize();
    }

    public void ReviveSnake()
    {
        UIHandler.GetUIHandler.ShowPage("BaseGame");
        MoveSnake.GetSinglton.SetSnakeStayHadForfard();
        MoveSnake.GetSinglton.SetSnakeStayOnStart();
        isGenerationTick = true;
        isMoveSnake = true;
        isDead = false;
    }

    /// <summary>
    /// Scores reach the leaderboard only when the level counts as done.
    /// </summary>
    public void SetLBCurrentScore()
    {
        if (isDoneLevel)
        {
            LiderBoardManager.Inst.SetScore(LevelsController.Inst.currentLevel.levelName, GameValuesManager.GetSingltone.Score);
        }
    }

    /// <summary>
    /// A free-zone level counts as done from the start, so its scores are submitted even on death.
    /// </summary>
    private void CheckFreeZone()
    {
        if (isFreeZone)
        {
            isDoneLevel = true;
            SoundHandler.Inst.isFreeZone = true;
        }
        else
        {
            SoundHandler.Inst.isFreeZone = false;
        }
    }

    /// <summary>
    /// The per-level death counter resets only when switching to a different level name; restarting
    /// keeps it.
    /// </summary>
    public void ChangeLevel(string levelName, bool isRestart = false)
    {
        if (LevelsController.Inst.currentLevel.levelName != levelName)
        {
            GUIDeadWindow.counterDeadOnOneLevel = 0;
        }
        UIHandler.GetUIHandler.ShowPage("Loading");
        isPause = true;
        StartCoroutine(IECangeScene(levelName, isRestart));
    }

    /// <summary>
    /// The actual load is deferred to the end of the current frame, after the Loading page has been
    /// requested.
    /// </summary>
    IEnumerator IECangeScene(string levelName, bool isRestart)
    {
        yield return new WaitForEndOfFrame();
        levelsController.LoadLevel(levelName, isRestart);
    }


    /// <summary>
    /// If a GenerationHandler is already in the scene, the debug path is used; otherwise the stored
    /// last level is loaded when it matches a name in levelsArray, falling back to level "1".
    /// </summary>
    private void LoadLastLevel()
    {
        if (isDebugMode)
        {
            LoadDebugLevel();
            return;
        }

        bool isBaseLvlPlayed = false;
        string lastLevel = LevelHelper.getLastPlayedLevel;
        foreach (var level in levelsController.levelsArray)
        {
            if(level.levelName == lastLevel)
            {
                isBaseLvlPlayed = true;
                break;
            }
        }
        if (isBaseLvlPlayed)
        {
            Debug.Log("Loaded last scene, name - " + lastLevel);
            ChangeLevel(lastLevel, false);
        }
        else
        {
            ChangeLevel("1", false);
            Debug.Log("Loaded scene base name 1");
        }
    }

    private bool isDebugMode
    {
        get
        {
            return FindObjectOfType<GenerationHandler>() != null;
        }
    }

    /// <summary>
    /// Wraps the scene's existing handler object in level data and completes the load directly with
    /// true.
    /// </summary>
    private void LoadDebugLevel()
    {
        LevelsController.LevelData currentData = new LevelsController.LevelData();
        currentData.GenerationHandler = FindObjectOfType<GenerationHandler>().gameObject;
        levelsController.EndLoadLevelOperation(currentData, true);
    }

    /// <summary>
    /// Event payload is nested as level name, then device id, then device id plus elapsed seconds,
    /// then length, score and outcome, giving each session its own key per device and second.
    /// </summary>
    public void SendSessionResult(bool isWin)
    {
        var data = new Dictionary<string, object>
            {
                {
                "Length", GameValuesManager.GetSingltone.AmountTail
                },
                {
                "Score", GameValuesManager.GetSingltone.Score
                },
                {
                "Status", isWin? "Win" : "Die"
                }
           };

        var sessionData = new Dictionary<string, object>
            {
                {
                SystemInfo.deviceUniqueIdentifier + getSecondsSince2018.ToString(), data
                }
            };

        var deviceData = new Dictionary<string, object>
            {
                {
                SystemInfo.deviceUniqueIdentifier, sessionData
                }
            };

        var levelData = new Dictionary<string, object>
            {
                {
                LevelsController.Inst.currentLevel.levelName, deviceData
                }
            };

        AppMetrica.Instance.ReportEvent("SecondTestSessionResult", levelData);
    }

    /// <summary>
    /// Integer division of the tick difference drops any fraction, so the double always holds whole
    /// seconds.
    /// </summary>
    private double getSecondsSince2018
    {
        get
        {
            return (DateTime.UtcNow.Ticks - new DateTime(2018, 1, 1).Ticks) / TimeSpan.TicksPerSecond;
        }
    }
}
