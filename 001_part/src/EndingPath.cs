/// <summary>
/// Which ending a diary entry belongs to.
/// </summary>
public enum EndingPath
{
    None,
    BleakStones,
    Skull
}
