/// <summary>
/// Adds nothing to UIScreen; UIHandler finds it by object name among its child screens.
/// </summary>
public class UIPage : UIScreen
{
}
