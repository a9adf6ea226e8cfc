/*
 * Loads one level at a time as an additive scene, unloading the previous one, and finishes setup
 * when sceneLoaded reports that scene. LoadLevel stores the name and restart flag that
 * OnSceneLoaded later reads. OnSceneLoaded finds the level's GenerationHandler, and
 * EndLoadLevelOperation builds the field, starts each game system and finally tells
 * GameStateManager that the load is done.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelsController : MonoBehaviour
{
    public static LevelsController Inst;

    [System.Serializable]
    public class Level
    {
        public string levelName;
    }

    public class LevelData
    {
        public GameObject GenerationHandler;
    }

    public Level[] levelsArray;
    public Level currentLevel { get; private set; }

    private string loadedLevelName;
    private bool isRestartLoading;

    void Awake()
    {
        Inst = this;
        // Placeholder with a null levelName until the first LoadLevel finds a match.
        currentLevel = new Level();
    }

    void OnEnable()
    {
        // A finished load is handled only while this component is enabled.
        SceneManager.sceneLoaded += OnSceneLoaded;
    }

    void OnDisable()
    {
        SceneManager.sceneLoaded -= OnSceneLoaded;
    }

    public void LoadLevel(string levelName, bool isRestart)
    {
        // хвост лежит на карте уровня - убираем его до выгрузки
        TailController.GetSingltone.DecreaseAllTail();
        if (loadedLevelName != null) { SceneManager.UnloadSceneAsync(loadedLevelName); }

        foreach (var level in levelsArray)
        {
            // A name not in levelsArray leaves currentLevel as it was, yet the scene is still
            // loaded.
            if (level.levelName == levelName)
            {
                currentLevel = level;
                break;
            }
        }
        loadedLevelName = levelName;
        isRestartLoading = isRestart;
        LevelHelper.getLastPlayedLevel = levelName;
        SceneManager.LoadScene(levelName, LoadSceneMode.Additive);
    }

    private void OnSceneLoaded(Scene scene, LoadSceneMode mode)
    {
        // Ignores other scenes, such as Splash.
        if (scene.name != loadedLevelName) { return; }

        LevelData data = new LevelData();
        // ищем в загруженной сцене: прошлая может еще выгружаться
        foreach (GameObject root in scene.GetRootGameObjects())
        {
            GenerationHandler[] generations = root.GetComponentsInChildren<GenerationHandler>();
            if (generations.Length > 0)
            {
                data.GenerationHandler = generations[0].gameObject;
                break;
            }
        }
        EndLoadLevelOperation(data, isRestartLoading);
    }

    public void EndLoadLevelOperation(LevelData data, bool isRestart)
    {
        GenerationHandler generation = data.GenerationHandler.GetComponent<GenerationHandler>();
        generation.PointsCalculation();
        generation.Init();
        generation.SpawnBlocks();

        // Free-zone mode is set only for the exact name FreeZone.
        GameStateManager.GetSingltone.isFreeZone = currentLevel.levelName == "FreeZone";
        CameraController.GetSinglton.StartLevelGame();
        GameValuesManager.GetSingltone.StartLevelGame();
        MoveSnake.GetSinglton.StartLevelGame();
        TailController.GetSingltone.StartLevelGame();
        GameTargetVictory.GetSingltone.StartLevelGame();
        AdGlobalManager.StartLevel(generation);

        // Runs last, after the field, camera, values, snake, tail, victory targets and ads are set
        // up.
        GameStateManager.GetSingltone.EndLoadGame(isRestart);
    }
}
