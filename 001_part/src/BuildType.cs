/// <summary>
/// The platform a build is made for.
/// </summary>
public enum BuildType
{
    Standalone,
    Epic,
    IOS
}
