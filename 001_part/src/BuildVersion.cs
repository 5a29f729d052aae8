/// <summary>
/// The store version of a build.
/// </summary>
public enum BuildVersion
{
    Steam,
    GOG
}
