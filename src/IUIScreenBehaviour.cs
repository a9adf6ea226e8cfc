/// <summary>
/// Lets a screen be switched on and off by whoever holds it.
/// </summary>
public interface IUIScreenBehaviour
{
    void Enable();
    void Disable();
}
