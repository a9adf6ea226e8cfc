/*
 * Builds every scene in code from inspector-style values. Register gives EngineHost one builder
 * per scene name. Each builder makes its root objects inactive through Root, fills their component
 * fields, and activates them last, so components wake with their values already set. BuildMain
 * makes the camera, managers, sounds, snake, grid and UI. BuildLevel makes a level's map, element
 * pool, and generation with its bonuses. The levels array ties together the scene names, the
 * LevelsController list and the Levels page buttons.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

// The game's scenes as the editor's scene files hold them, built in code with playable inspector values.
// Every root is built inactive, so that all fields are set before Awake, as Unity's loader does.
public static class Scenes
{
    /// <summary>
    /// The order matters: LevelsController.levelsArray keeps it, so LevelManager.GetNextLevelName
    /// steps through the levels as listed here, and the Levels page gets one button per entry.
    /// </summary>
    public static readonly string[] levels = { "1", "2", "3", "FreeZone" };

    public static void Register()
    {
        // The Splash scene is a single root holding a SplashScreenHandler, with waitTimeLoad given
        // as 1 second.
        EngineHost.RegisterScene("Splash", () => Activate(Root("Splash").AddComponent<SplashScreenHandler>()).waitTimeLoad = 1f);
        EngineHost.RegisterScene("Main", BuildMain);
        // The arguments are colours, target tail length and fixed block cells. Level "1" has 1
        // colour, wins at a tail of 8 and has one block at (6, 14).
        EngineHost.RegisterScene("1", () => BuildLevel(1, 8, new Vector2(6, 14)));
        EngineHost.RegisterScene("2", () => BuildLevel(2, 12, new Vector2(14, 6), new Vector2(5, 5)));
        EngineHost.RegisterScene("3", () => BuildLevel(4, 16, new Vector2(4, 15), new Vector2(15, 12)));
        // FreeZone passes a target of 0, so GameTargetVictory skips its check (targetAmountTail <=
        // 0) and the level has no win. No blocks are passed, so it has no fixed blocks.
        EngineHost.RegisterScene("FreeZone", () => BuildLevel(4, 0));
    }

    /// <summary>
    /// A deactivated top-level object; the builder turns it on only after its components are filled
    /// in.
    /// </summary>
    static GameObject Root(string name)
    {
        GameObject go = new GameObject(name);
        go.SetActive(false);
        return go;
    }

    /// <summary>
    /// Turns on the component's object and hands the component back, so a field can be set on the
    /// same expression.
    /// </summary>
    static T Activate<T>(T component) where T : Component
    {
        component.gameObject.SetActive(true);
        return component;
    }

    /// <summary>
    /// SetParent with worldPositionStays false keeps the child's local defaults under the parent.
    /// active false is used for windows and grids that are switched on later, and for pool prefabs.
    /// </summary>
    static GameObject Child(Transform parent, string name, bool active = true)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent, false);
        go.SetActive(active);
        return go;
    }

    static Text Label(Transform parent, string name, string text = "")
    {
        Text label = Child(parent, name).AddComponent<Text>();
        label.text = text;
        return label;
    }

    /// <summary>
    /// Each listener is added in the order given, so a click runs them in that order.
    /// </summary>
    static Button Button(Transform parent, string name, params UnityAction[] onClick)
    {
        Button button = Child(parent, name).AddComponent<Button>();
        foreach (var call in onClick) { button.onClick.AddListener(call); }
        return button;
    }

    // a GUIShowPage button: opens its page (or runs GUIShowPage.OnBack)
    static Button PageButton(Transform parent, string name, string pageName, params UnityAction[] more)
    {
        // The extra listeners go on before ShowPage, so they run before the page opens. The
        // LiderBoard button uses this to call liderBoard.Init first.
        Button button = Button(parent, name, more);
        GUIShowPage show = button.gameObject.AddComponent<GUIShowPage>();
        show.pageName = pageName;
        button.onClick.AddListener(show.ShowPage);
        return button;
    }

    /// <summary>
    /// The page gets a disabled Canvas. With orientation true it also gets Portret and Landscape
    /// child canvases, and both start disabled as well.
    /// </summary>
    static T Page<T>(Transform ui, string name, bool orientation = false) where T : UIScreen
    {
        GameObject go = Child(ui, name);
        go.AddComponent<Canvas>().enabled = false;
        T page = go.AddComponent<T>();
        if (orientation)
        {
            page.portret = Child(go.transform, "Portret").AddComponent<Canvas>();
            page.lansdcape = Child(go.transform, "Landscape").AddComponent<Canvas>();
            page.portret.enabled = page.lansdcape.enabled = false;
        }
        return page;
    }

    /// <summary>
    /// Adds one AudioSource with a clip of the given name. Several sources can sit on the same
    /// object, as on Sounds.
    /// </summary>
    static AudioSource Sound(GameObject go, string clip)
    {
        AudioSource source = go.AddComponent<AudioSource>();
        source.clip = new AudioClip(clip);
        return source;
    }

    static SoundElementColision.SoundClip Clip(string name)
    {
        SoundElementColision.SoundClip clip = new SoundElementColision.SoundClip();
        clip.sound = new AudioClip(name);
        return clip;
    }

    /// <summary>
    /// One step of a stage table: the value that applies from minAmountTail tail pieces upward.
    /// </summary>
    static StageManager.StageValueOfTail Stage(int minAmountTail, float value)
    {
        StageManager.StageValueOfTail stage = new StageManager.StageValueOfTail();
        stage.minAmountTail = minAmountTail;
        stage.value = value;
        return stage;
    }

    static void BuildMain()
    {
        Material trail = new Material("SnakeTrail");
        Material grid = new Material("Grid");
        // The grid colour is set on the shared material that both CameraController and the grid
        // renderer receive below.
        grid.SetColor("_GridColour", new Color(0.3f, 0.3f, 0.3f, 1f));

        // the camera is turned so that the snake's z = 0 heads to the screen's left (GUIInputHandler.AngleToDirection)
        GameObject cameraGo = Root("Main Camera");
        // x and y match the snake's start (10, 5). The camera is set 10 units back on z.
        cameraGo.transform.position = new Vector3(10, 5, -10);
        cameraGo.transform.eulerAngles = new Vector3(0, 0, 270);
        cameraGo.AddComponent<Camera>();
        CameraController cameraController = cameraGo.AddComponent<CameraController>();
        cameraController.speedZoom = 2f;
        cameraController.maxZoomValue = 8f;
        cameraController.gridMaterial = grid;

        GameObject orientation = Root("ScreenOrientation");
        orientation.AddComponent<ScreenOrientationEvents>();

        GameObject managers = Root("GameManagers");
        managers.AddComponent<GameStateManager>();
        managers.AddComponent<GameValuesManager>();
        managers.AddComponent<CollisionEventHandler>();
        managers.AddComponent<TutorialManager>();
        managers.AddComponent<LiderBoardManager>();
        LevelsController levelsController = managers.AddComponent<LevelsController>();
        // One Level per name in levels, in the same order, with nothing but levelName set.
        levelsController.levelsArray = Array.ConvertAll(levels, name => new LevelsController.Level { levelName = name });
        StageManager stage = managers.AddComponent<StageManager>();
        stage.baseSpeedMove = 2f;
        stage.speedLimit = 5f;
        stage.decreaseSpeedBonusEffect = 0.5f;
        // Both tables step at 0, 10 and 25 tail pieces. For example, a tail of 12 falls in the
        // step that starts at 10.
        stage.speedSnakeOfTailArray = new[] { Stage(0, 0.1f), Stage(10, 0.05f), Stage(25, 0.02f) };
        stage.zoomCameraOfTailArray = new[] { Stage(0, 0.15f), Stage(10, 0.1f), Stage(25, 0.05f) };
        ColorElementManager colors = managers.AddComponent<ColorElementManager>();
        colors.yellowMaterial = new Material("Yellow");
        colors.pirpleMaterial = new Material("Pirple");
        colors.greenMaterial = new Material("Green");
        colors.blueMaterial = new Material("Blue");

        GameObject sounds = Root("Sounds");
        Sound(sounds, "ElementSound");
        Sound(sounds, "BonusSound");
        SoundElementColision collisionSounds = sounds.AddComponent<SoundElementColision>();
        // Reflection over SoundElementColision's public fields: each field of type SoundClip gets
        // a clip named after the field itself. A new SoundClip field is therefore filled without a
        // change here.
        foreach (var field in typeof(SoundElementColision).GetFields())
        {
            if (field.FieldType == typeof(SoundElementColision.SoundClip)) { field.SetValue(collisionSounds, Clip(field.Name)); }
        }
        SoundHandler music = sounds.AddComponent<SoundHandler>();
        music.baseTrack = Sound(sounds, "MusicBase");
        music.freeZoneTrack = Sound(sounds, "MusicFreeZone");
        music.moveSound = Sound(sounds, "SnakeMove");
        // All three sources loop.
        music.baseTrack.loop = music.freeZoneTrack.loop = music.moveSound.loop = true;

        GameObject snakeGo = Root("Snake");
        snakeGo.transform.position = new Vector3(10, 5, 0);
        snakeGo.AddComponent<SpriteRenderer>().sprite = new Sprite("SnakeHead");
        MoveSnake snake = snakeGo.AddComponent<MoveSnake>();
        snake.baseSpeedMove = 2f;
        snake.speedSchangeMoveSpeed = 1f;
        snake.speedLimit = 5f;
        snake.decreaseSpeedBonusEffect = 0.5f;
        HeroControllerColor hero = snakeGo.AddComponent<HeroControllerColor>();
        hero.yellowColor = new Color(1f, 0.85f, 0.1f, 1f);
        hero.pirpleColor = new Color(0.6f, 0.2f, 0.8f, 1f);
        hero.greenColor = new Color(0.2f, 0.8f, 0.3f, 1f);
        hero.blueColor = new Color(0.2f, 0.4f, 1f, 1f);
        hero.dieColor = new Color(0.3f, 0.3f, 0.3f, 1f);
        hero.materialTrail = trail;
        hero.speedDieFx = 3f;
        hero.cof_whiteBlink = 0.5f;
        hero.cof_grayBlink = 0.3f;
        SnakeDie snakeDie = snakeGo.AddComponent<SnakeDie>();
        snakeDie.animSnakeDie = snakeGo.AddComponent<AnimSnakeDie>();
        snakeGo.AddComponent<CollisionHandler>();
        // The tail controller is its own root. It is linked both ways: the snake holds tailC, and
        // tailC.snake points back to the snake.
        GameObject tailGo = Root("TailController");
        snake.tailC = tailGo.AddComponent<TailController>();
        snake.tailC.snake = snake;

        GameObject gridGo = Root("Grid");
        // The centre 9.5, 9.5 is the midpoint of cells 0 to 19, matching the 20-cell grid that
        // BuildLevel sets up.
        gridGo.transform.position = new Vector3(9.5f, 9.5f, 1f);
        gridGo.transform.localScale = new Vector3(20, 20, 1);
        gridGo.AddComponent<MeshRenderer>().sharedMaterial = grid;
        GridHandler gridHandler = gridGo.AddComponent<GridHandler>();
        gridHandler.snakeTailMat = trail;
        gridHandler.sizeCircle = 0.02f;
        gridHandler.borderSize = 2f;
        gridHandler.cofCamera = 0.5f;

        GameObject ui = Root("UI");
        ui.AddComponent<UIHandler>();
        BuildPages(ui.transform);

        // Every root is switched on only here, after the whole UI has been built, in this listed
        // order.
        foreach (var root in new[] { cameraGo, orientation, managers, sounds, snakeGo, tailGo, gridGo, ui })
        {
            root.SetActive(true);
        }
    }

    /// <summary>
    /// The page names here must equal the pageName strings passed to PageButton ("MainMenu",
    /// "Levels", "Settings", "LiderBoard"), or those buttons open nothing of theirs.
    /// </summary>
    static void BuildPages(Transform ui)
    {
        // The managers root already exists when BuildPages is called, and every game button below
        // is bound to this instance at build time.
        GameStateManager game = Find<GameStateManager>();
        Page<UIPage>(ui, "Loading");
        Page<UIPage>(ui, "Empty");

        Transform menu = Page<UIPage>(ui, "MainMenu").transform;
        Label(menu, "Title", "Color Snake");
        Button(menu, "Play", game.StartGame);
        PageButton(menu, "Levels", "Levels");
        PageButton(menu, "Settings", "Settings");
        Button(menu, "Premium", PurchaseController.BuyPremium);

        Transform liderBoardPage = Page<UIPage>(ui, "LiderBoard").transform;
        GUILiderBoard liderBoard = Child(liderBoardPage, "Board").AddComponent<GUILiderBoard>();
        // Six rows, each with Rank, Name and Score labels, stored in guiLbArray in creation order.
        liderBoard.guiLbArray = new GUILBItem[6];
        for (int i = 0; i < liderBoard.guiLbArray.Length; i++)
        {
            GUILBItem item = Child(liderBoard.transform, "Item" + i).AddComponent<GUILBItem>();
            item.rank = Label(item.transform, "Rank");
            item.name = Label(item.transform, "Name");
            item.score = Label(item.transform, "Score");
            liderBoard.guiLbArray[i] = item;
        }
        Button(liderBoardPage, "Back", liderBoard.Back);

        UIPage startPage = Page<UIPage>(ui, "StartGame", true);
        Button(startPage.transform, "Play", game.StartGame);
        PageButton(startPage.transform, "Menu", "MainMenu");
        // Each orientation canvas gets its own checker. Its level grid and FreeZone grid are both
        // built inactive.
        foreach (var canvas in new[] { startPage.portret, startPage.lansdcape })
        {
            ChekerFreeZone cheker = canvas.gameObject.AddComponent<ChekerFreeZone>();
            cheker.isNewUi = true;
            cheker.baseGrid = Child(canvas.transform, "LevelGrid", false);
            Label(cheker.baseGrid.transform, "Goal", "Eat your color, grow to the target");
            cheker.freeZoneGrid = Child(canvas.transform, "FreeZoneGrid", false);
            Label(cheker.freeZoneGrid.transform, "Goal", "Endless level: beat the leaderboard");
            GUIFreeZoneRating rating = Child(cheker.freeZoneGrid.transform, "Rating", true).AddComponent<GUIFreeZoneRating>();
            rating.topUser = RatingItem(rating.transform, "First");
            rating.secondUser = RatingItem(rating.transform, "Second");
            rating.your = RatingItem(rating.transform, "You");
            // Clicking calls liderBoard.Init and then opens the LiderBoard page.
            PageButton(cheker.freeZoneGrid.transform, "LiderBoard", "LiderBoard", liderBoard.Init);
        }

        Transform tutorial = Page<UIPage>(ui, "Tutorial").transform;
        Label(tutorial, "Hint", "Swipe or press the arrows to turn; eat your color");
        // TutorialManager.Inst is read when the button is clicked, not while the page is built.
        Button(tutorial, "Close", () => TutorialManager.Inst.CloseTutorial());

        // The gameplay page is itself the input handler. It gets a button panel and a stick panel
        // for each orientation.
        GUIInputHandler baseGame = Page<GUIInputHandler>(ui, "BaseGame", true);
        Button(baseGame.transform, "Pause", game.PausedGame);
        baseGame.buttonInputPanelPortret = DirectionPanel(baseGame.portret.transform, "ButtonPanel");
        baseGame.stickInputPanelPortret = DirectionPanel(baseGame.portret.transform, "StickPanel");
        baseGame.buttonInputPanelLandscape = DirectionPanel(baseGame.lansdcape.transform, "ButtonPanel");
        baseGame.stickInputPanelLandscape = DirectionPanel(baseGame.lansdcape.transform, "StickPanel");
        GUIInGamePanel panel = Child(baseGame.transform, "InGamePanel").AddComponent<GUIInGamePanel>();
        panel.scoreText = Label(panel.transform, "Score");
        panel.tailText = Label(panel.transform, "Tail");
        panel.lifeText = Label(panel.transform, "Lives");
        panel.bonus2XEffect = Child(panel.transform, "Bonus2X");
        Label(panel.bonus2XEffect.transform, "X2", "x2");

        Transform pause = Page<UIPage>(ui, "Pause").transform;
        // Pause and DeadPlayer both set isShowBluerEffect.
        pause.GetComponent<UIPage>().isShowBluerEffect = true;
        Button(pause, "Resume", game.ReturnGameOfWin);
        Button(pause, "Restart", game.RestartLevelGame);
        PageButton(pause, "Levels", "Levels");

        GUIDeadWindow dead = Page<GUIDeadWindow>(ui, "DeadPlayer", true);
        dead.isShowBluerEffect = true;
        // One dead window per orientation canvas. GUIDeadWindow.Show then puts both into the same
        // state.
        dead.orientationWindows = new[] { DeadWindow(dead, dead.portret.transform, game), DeadWindow(dead, dead.lansdcape.transform, game) };

        Transform levelContinue = Page<UIPage>(ui, "LevelContinue").transform;
        Label(levelContinue, "Title", "Level done! Play on or go to the next level");
        Button(levelContinue, "Continue", game.ReturnGameOfWin);
        Button(levelContinue, "NextLevel", game.LoadNextLevel);

        Transform win = Page<UIPage>(ui, "GameWin").transform;
        Label(win, "Title", "You win!");
        Button(win, "Continue", game.ReturnGameOfWin);
        Button(win, "NextLevel", game.LoadNextLevel);

        Transform list = Page<UIPage>(ui, "Levels").transform;
        foreach (var level in levels)
        {
            string levelName = level;
            // A click first calls UseLevelLoadelOnList, then ChangeLevel with this button's own
            // name, which is copied into levelName for the lambda.
            Button(list, levelName, game.UseLevelLoadelOnList, () => game.ChangeLevel(levelName));
        }
        PageButton(list, "Back", "MainMenu");

        Transform settings = Page<UIPage>(ui, "Settings").transform;
        // GUIInputHandler.Inst is looked up on each click, so these buttons work with whatever
        // instance is current then.
        Button(settings, "Swipe", () => GUIInputHandler.Inst.ChangeInput(InputType.Swipe));
        Button(settings, "Buttons", () => GUIInputHandler.Inst.ChangeInput(InputType.Button));
        Button(settings, "Stick", () => GUIInputHandler.Inst.ChangeInput(InputType.Stick));
        PageButton(settings, "Back", "MainMenu");
        GUIDebugHandler debug = Child(settings, "Debug").AddComponent<GUIDebugHandler>();
        debug.txtPoint = Label(debug.transform, "Score");
        debug.textTailCount = Label(debug.transform, "Tail");
        debug.textTailSpeedSnake = Label(debug.transform, "Speed");
        debug.textTailCameraSize = Label(debug.transform, "Camera");
        Button(debug.transform, "DeleteSave", debug.DalateSave);
    }

    /// <summary>
    /// Returns the first object in EngineHost.objects that has a T, or null if none has one.
    /// </summary>
    static T Find<T>() where T : Component
    {
        foreach (var go in EngineHost.objects)
        {
            T component = go.GetComponent<T>();
            if (component != null) { return component; }
        }
        return null;
    }

    static GUIRatingItem RatingItem(Transform parent, string name)
    {
        GUIRatingItem item = Child(parent, name).AddComponent<GUIRatingItem>();
        item.name = Label(item.transform, "Name");
        item.score = Label(item.transform, "Score");
        return item;
    }

    static GameObject DirectionPanel(Transform parent, string name)
    {
        GameObject panel = Child(parent, name);
        // One button per SnakeDirection value, named after that value. Each button passes its own
        // direction, copied into pressed, to SetInputControllButton.
        foreach (SnakeDirection direction in Enum.GetValues(typeof(SnakeDirection)))
        {
            SnakeDirection pressed = direction;
            Button(panel.transform, direction.ToString(), () => GUIInputHandler.Inst.SetInputControllButton(pressed));
        }
        return panel;
    }

    /// <summary>
    /// Builds the three states that GUIDeadWindow.Show chooses between (base, revive offer, next
    /// level), all built inactive. timeOfOffer is 5 seconds.
    /// </summary>
    static UIDeadOrientatinWindow DeadWindow(GUIDeadWindow page, Transform canvas, GameStateManager game)
    {
        UIDeadOrientatinWindow window = Child(canvas, "Window").AddComponent<UIDeadOrientatinWindow>();
        window.timeOfOffer = 5f;

        window.BaseWindow = Child(window.transform, "BaseWindow", false);
        Button(window.BaseWindow.transform, "Restart", game.RestartLevelGame);
        PageButton(window.BaseWindow.transform, "Levels", "Levels");
        // The checker gets a goal label as its base set and a FreeZone rating as its free-zone
        // set, with grid spacing of 20 or 10 to match.
        GUIChekingFreeZone cheking = Child(window.BaseWindow.transform, "Items").AddComponent<GUIChekingFreeZone>();
        cheking.grid = cheking.gameObject.AddComponent<GridLayoutGroup>();
        cheking.baseSpacingGrid = new Vector2(20, 20);
        cheking.freeZoneSpacingGrid = new Vector2(10, 10);
        cheking.baseGoArray = new[] { Label(cheking.transform, "Goal", "Grow to the level's target to win").gameObject };
        GUIFreeZoneRating rating = Child(cheking.transform, "Rating").AddComponent<GUIFreeZoneRating>();
        rating.topUser = RatingItem(rating.transform, "First");
        rating.secondUser = RatingItem(rating.transform, "Second");
        rating.your = RatingItem(rating.transform, "You");
        cheking.freeZoneGoArray = new[] { rating.gameObject };

        window.ReviveWorAdWindow = Child(window.transform, "ReviveWindow", false);
        window.timeOfferView = Label(window.ReviveWorAdWindow.transform, "Timer");
        Button(window.ReviveWorAdWindow.transform, "ReviveLife", page.ReviveForLife);
        Button(window.ReviveWorAdWindow.transform, "ReviveAd", page.ReviveForAd);
        // Skip is wired to window.DecreaseTimer instead of a page change.
        Button(window.ReviveWorAdWindow.transform, "Skip", window.DecreaseTimer);

        window.NextlevelWindow = Child(window.transform, "NextLevelWindow", false);
        Button(window.NextlevelWindow.transform, "NextLevel", game.LoadNextLevel).gameObject.AddComponent<GUIFirstWindLevel>();
        Button(window.NextlevelWindow.transform, "Restart", game.RestartLevelGame);
        return window;
    }

    /// <summary>
    /// Values shared by every bonus. chanceSpawn 2 passes BonusManager's Random.Range(0, 10) &lt; 2
    /// test on 2 of the 10 outcomes. takeLimit 3 caps how often it can be taken.
    /// </summary>
    static Bonus Bonus(int indexEffect, Bonus.BorderType borderType, float borderSpawn)
    {
        Bonus bonus = new Bonus();
        bonus.name = "Bonus" + indexEffect;
        bonus.indexEffect = indexEffect;
        bonus.chanceSpawn = 2;
        bonus.lifeTime = 30;
        bonus.borderType = borderType;
        bonus.borderSpawn = borderSpawn;
        bonus.reductionColision = 20;
        bonus.reductionRespawn = 10;
        bonus.takeLimit = 3;
        bonus.image = new Sprite(bonus.name);
        return bonus;
    }

    /// <summary>
    /// Tail gets a LineRenderer and a Tail with no Element. Other types get an Element with one
    /// sprite per colour, named type plus colour; for the Bonus type these are BonusPirple,
    /// BonusYellow, BonusBlue and BonusGreen.
    /// </summary>
    static GameObject ElementPrefab(Transform pool, Element.TypeAObject type)
    {
        GameObject go = Child(pool, type.ToString(), false);
        go.AddComponent<SpriteRenderer>();
        if (type == Element.TypeAObject.Tail)
        {
            go.AddComponent<LineRenderer>();
            go.AddComponent<Tail>();
            return go;
        }
        Element element = go.AddComponent<Element>();
        element.typeObject = type;
        element.distanceColision = 0.5f;
        element.baseScale = Vector3.one;
        element.minimumScale = new Vector3(0.1f, 0.1f, 1f);
        element.baseAnimationSpeed = 3f;
        element.destroyAnimationSpeed = 4f;
        element.decreaseSpeed = 0.2f;
        element.sprites = Array.ConvertAll(new[] { "Pirple", "Yellow", "Blue", "Green" }, color => new Sprite(type + color));
        return go;
    }

    // a level: 20 x 20 cells from the map's origin; target = tail length that wins (0: none); blocks = fixed blocks
    static void BuildLevel(int amountColors, int target, params Vector2[] blocks)
    {
        GameObject map = Root("Map");
        MapHandler mapHandler = map.AddComponent<MapHandler>();
        mapHandler.mapContent = Child(map.transform, "MapContent").transform;

        GameObject pool = Root("Pool");
        PoolHandler poolHandler = pool.AddComponent<PoolHandler>();
        // One pool entry per Element.TypeAObject value, each built from its own inactive prefab,
        // with a startAmount of 5.
        poolHandler.poolItems = Array.ConvertAll((Element.TypeAObject[])Enum.GetValues(typeof(Element.TypeAObject)), type =>
            new PoolHandler.PoolItem { type = type, prefab = ElementPrefab(pool.transform, type), startAmount = 5 });

        GameObject generation = Root("GenerationHandler");
        GenerationHandler generationHandler = generation.AddComponent<GenerationHandler>();
        // 20 matches the 20 x 20 cell map described above.
        generationHandler.SizeArrayValue = 20;
        generationHandler.timeDelayForTick = 0.5f;
        generationHandler.amountSpawnTailOnStart = 2;
        generationHandler.coordBlocksArray.AddRange(blocks);
        // These flags are keyed on the target: only target 12 (level "2") shows an interstitial at
        // start. Target 16 (level "3") shows the offer and hides the banner and the revive button.
        generationHandler.isShowInterstitialOnStartLevel = target == 12;
        generationHandler.isShowOffer = target == 16;
        generationHandler.isDontShowAdBanner = target == 16;
        generationHandler.isDontShowReviveButton = target == 16;
        GenerationHandler.ElementsAttribute attribute = generationHandler.elementAttribute;
        attribute.massBlock = 6;
        attribute.LifeTimeBlock = 40;
        attribute.countSpawnOnTickBlock = 1;
        // Fixed blocks plus 3. For example, level "3" has 2 blocks, so it allows up to 5.
        attribute.maxCountBlock = blocks.Length + 3;
        attribute.massColor = 3;
        attribute.LifeTimeColor = 30;
        attribute.countSpawnOnTickColor = 2;
        attribute.maxCountColor = 6;
        attribute.massChangeColor = 5;
        attribute.LifeTimeChangeColor = 30;
        attribute.countSpawnOnTickChangeColor = 1;
        // Colour-change elements appear only with more than one colour, so level "1", which has 1
        // colour, gets none.
        attribute.maxCountChangeColor = amountColors > 1 ? 2 : 0;
        attribute.maxMassPoint = 8;
        attribute.amountColors = amountColors;
        BonusManager bonusManager = generation.AddComponent<BonusManager>();
        // Inside Scenes the name Bonus means the Bonus method, so global:: is needed to reach the
        // Bonus type and its BorderType.
        bonusManager.bonusList.Add(Bonus(1, global::Bonus.BorderType.Tail, 6));
        bonusManager.bonusList.Add(Bonus(2, global::Bonus.BorderType.Tail, 3));
        bonusManager.bonusList.Add(Bonus(3, global::Bonus.BorderType.Tail, 4));
        // Bonus 4 is the only bonus tied to snake speed (2.5) rather than tail length.
        bonusManager.bonusList.Add(Bonus(4, global::Bonus.BorderType.SnakeSpeed, 2.5f));
        bonusManager.bonusList.Add(Bonus(5, global::Bonus.BorderType.Tail, 2));
        generation.AddComponent<GameTargetVictory>().targetAmountTail = target;

        // Map first, then pool, then generation, so generation is activated last.
        map.SetActive(true);
        pool.SetActive(true);
        generation.SetActive(true);
    }
}
