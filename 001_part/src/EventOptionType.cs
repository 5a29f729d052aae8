/// <summary>
/// What an older visit or map option asks of the player.
/// </summary>
public enum EventOptionType
{
    None,
    PlantRequired
}
