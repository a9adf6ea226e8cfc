using UnityEngine;
using System.Collections;

public class GUIInputHandler : UIScreen {

    private MoveSnake snake;
    public static bool isActive;

    private UIInput currentInput;

    // Различные инпуты
    private UIInput swipe;
    private UIInput button;
    private UIInput stick;

    public static GUIInputHandler Inst;
    public static System.Action<InputType> OnChangeInput;

    public static InputType currentInputType { get; private set; }
    public GameObject buttonInputPanelPortret;
    public GameObject buttonInputPanelLandscape;
    public GameObject stickInputPanelPortret;
    public GameObject stickInputPanelLandscape;

    private const string SAVE_INPUT_KEY = "SAVE_INPUT_KEY";

    private void Awake(){
        // для обращение из других скриптов
        GUIInputHandler.Inst = this;
    }

    private void Start(){
        snake = MoveSnake.GetSinglton;
        Init();
    }

    /// <summary>
    /// Runs from Start after snake is fetched. Both inputs receive the snake's turn methods before
    /// ChangeInput picks the saved one.
    /// </summary>
    private void Init(){
        // инициализация событий для swipe инпута
        swipe = new InputSwipe();
        button = new InputButton();

        // передача в инпут действий для поворотов
        swipe.Init(snake.Left, snake.Right);
        button.Init(snake.Left, snake.Right);

        // устанавливаем сохраненный инпут
        ChangeInput( GetSaveInputType() );
    }

    // Если обновление этого инпута низя было вынести в swipeinput.cs то обновления
    // остальных инпутов мы вынесли сюда.
    public void UpdateInput(){
        currentInput.Update( AngleToDirection( snake.transform.eulerAngles.z ) );
    }

    // пришлос сделать эту ужаснуюю функцию, для того так делего пришлось сделать этот ужас
    // что бы swaipinput мог изменить __direction__ а не как определить как обновить?
    // ну это на самом деле как-то рулим(на скорость отклика) сколько раз за кадр обновлять свайп инпут.
    // вобщем есть над чем подумать. но пока что мы за это не сядем думать еще ни один год.
    public void SetInputControllButton(SnakeDirection direction){
        // Needs Init to have run, because currentInput is null until ChangeInput.
        currentInput.SetInputButton(direction);
    }

    protected override void Show()
    {
        // начало игры
        StartCoroutine(WaitInput(true));
    }

    protected override void Hide()
    {
        // конец игры
        currentInput.ClearInput();
        // isActive stays false until the next Show finishes its two-frame wait.
        isActive = false;
    }


    /// <summary>
    /// Input turns on only after two frames. Anything collected during those frames is then
    /// cleared.
    /// </summary>
    private IEnumerator WaitInput(bool active)
    {
        // стоим в тени,
        yield return null;
        // показываемся
        yield return null;
        // и только тогда включаем input
        isActive = active;
        // бля, очиожаем это чудо нахер 
        currentInput.ClearInput();
    }

    /// <summary>
    /// z in [0,360). Below 20 or above 340 gives Left, 240–280 gives Top, 160–200 gives Right, and
    /// everything else gives Down. For example, z = 90, or exactly 20, returns Down.
    /// </summary>
    private SnakeDirection AngleToDirection(float angle)
    {
        if (angle > -20 && angle < 20 || angle > 340){ return SnakeDirection.Left;}
        if (angle > 240 && angle < 280){ return SnakeDirection.Top;}
        if (angle > 160 && angle < 200){ return SnakeDirection.Right;}
                                        return SnakeDirection.Down;
    }

    public void ChangeInput(InputType type){
        // просто задаем глобальную переменную с текущим инпутом игры. чтоб потом 
        // высчитывать правильно 
        currentInputType = type;

        // save
        PlayerPrefs.SetInt(SAVE_INPUT_KEY, (int)type);
        // Writes the choice to disk now rather than waiting for PlayerPrefs' usual save.
        PlayerPrefs.Save();

        AppendChangeInput(type);


        // эвент необходим для информирования остальных элементов в сцене (что бы поменяли ввод) и все. он никак не задействовал в логике
        // непосредственно инпута и необходим только для UI.
        if (OnChangeInput != null) { OnChangeInput(type); }
    }

    public InputType GetSaveInputType(){
        // Пробуем проверить был ли такой кооф сохранен, если нет, то возвращаем 1
        int result = PlayerPrefs.GetInt(SAVE_INPUT_KEY, 1);
        return (InputType)result;
    }


    private void AppendChangeInput(InputType type){
        // switch \ board
        if(type == InputType.Swipe){ currentInput = swipe; }
        // Stick uses the same button input object, and only the panels differ. Any other type
        // leaves currentInput as it was.
        if(type == InputType.Button || type == InputType.Stick){ currentInput = button; }

        // включаем соответсвующую панель
        buttonInputPanelPortret.SetActive(type == InputType.Button);
        buttonInputPanelLandscape.SetActive(type == InputType.Button);

        // try stick
        stickInputPanelPortret.SetActive(type == InputType.Stick);
        stickInputPanelLandscape.SetActive(type == InputType.Stick);
    }
}
