/// <summary>
/// How hard it rains on a day.
/// </summary>
public enum RainType
{
    None,
    Light,
    Heavy
}
