/// <summary>
/// Which canvas currently owns input; picks the action map that ActiveCanvasHandler enables.
/// </summary>
public enum CanvasType
{
    MainGame,
    ItemInspect,
    Settings,
    EndGame
}
