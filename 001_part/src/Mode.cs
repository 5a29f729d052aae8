/// <summary>
/// What the player is doing in the shop. Normal (older) and Gameplay name the same default mode.
/// </summary>
public enum Mode
{
    Default,
    Explore,
    Inspect,
    Normal = Default,
    Gameplay = Default
}
