/// <summary>
/// A pose the cat's skeleton can be set to.
/// </summary>
public enum CatPose
{
    Standing
}
