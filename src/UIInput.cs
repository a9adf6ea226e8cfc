/// <summary>
/// Direction input contract: Init takes left and right callbacks, and the other members take or
/// clear a SnakeDirection.
/// </summary>
public interface UIInput
{
    void Init(System.Action OnLeft, System.Action OnRight);
    void Update(SnakeDirection direction);
    void ClearInput();
    void SetInputButton(SnakeDirection direction);
}
