/// <summary>
/// The four directions the snake can head in, as passed to UIInput.
/// </summary>
public enum SnakeDirection
{
    Left, Top, Right, Down
}
