/// <summary>
/// Where items line up within a drawer.
/// </summary>
public enum Alignment
{
    Centre,
    Top,
    Bottom
}
