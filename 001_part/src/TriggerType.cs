/// <summary>
/// What an older data-driven Trigger checks in the save.
/// </summary>
public enum TriggerType
{
    NamedTrigger,
    PlantOwned,
    BookPageOwned,
    ItemOwned,
    PlantIdentified
}
