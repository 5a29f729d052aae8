/// <summary>
/// The screen corner that MyAnchor pins an object to.
/// </summary>
public enum MyAnchorPos
{
    TopLeft,
    TopRight,
    BottomLeft,
    BottomRight
}
