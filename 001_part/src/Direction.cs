/// <summary>
/// A direction on screen, for navigation buttons.
/// </summary>
public enum Direction
{
    Up,
    Down,
    Left,
    Right
}
