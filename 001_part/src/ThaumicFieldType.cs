/// <summary>
/// The thaumic field an item gives off, seen through the lens; None for most items.
/// </summary>
public enum ThaumicFieldType
{
    None
}
