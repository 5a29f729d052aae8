/// <summary>
/// The older pointer state that picks the software cursor sprite.
/// </summary>
public enum MouseMode
{
    Normal,
    Button,
    PageTurnLeft,
    PageTurnRight
}
