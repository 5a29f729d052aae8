/// <summary>
/// How a character ends up in the end-of-game summary.
/// </summary>
public enum CharacterStatus
{
    Alive,
    Cursed,
    Deceased,
    Insane,
    Missing,
    Rescued
}
