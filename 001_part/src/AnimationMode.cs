/// <summary>
/// Whether a scale animation goes from its start scale or from the current scale.
/// </summary>
public enum AnimationMode
{
    FromStart,
    FromCurrent
}
