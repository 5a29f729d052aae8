/// <summary>
/// How an item move sounds and counts: a plain move, a silent restore, or a reshuffle by its location.
/// </summary>
public enum MovementType
{
    Standard,
    NoSound,
    Reshuffle
}
