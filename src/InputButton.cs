public class InputButton : UIInput
{
    private System.Action OnLeft;
    private System.Action OnRight;
    private SnakeDirection currentDirection;

    public void Init(System.Action OnLeft, System.Action OnRight)
    {
        this.OnLeft = OnLeft;
        this.OnRight = OnRight;
    }

    public void Update(SnakeDirection direction)
    {
        currentDirection = direction;
    }

    public void ClearInput()
    {
    }

    public void SetInputButton(SnakeDirection direction)
    {
        // повернуть можно только поперек текущего направления
        if (isHorizontal(direction) == isHorizontal(currentDirection)) { return; }

        // по MoveSnake.CheckRotation Left() ведет на Left или Down, Right() на Right или Top
        if (direction == SnakeDirection.Left || direction == SnakeDirection.Down) { OnLeft(); }
        else { OnRight(); }
    }

    private bool isHorizontal(SnakeDirection direction)
    {
        return direction == SnakeDirection.Left || direction == SnakeDirection.Right;
    }
}
