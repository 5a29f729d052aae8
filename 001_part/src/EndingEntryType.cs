/// <summary>
/// The kind of one entry of an older ending sequence.
/// </summary>
public enum EndingEntryType
{
    Title,
    Text,
    Character,
    PlantRequired,
    MultiplePlantsRequired,
    PlantChoice,
    FadeIn,
    FadeOut,
    Continuation
}
