/// <summary>
/// The input schemes that the settings page switches between through ChangeInput.
/// </summary>
public enum InputType
{
    Swipe, Button, Stick
}
