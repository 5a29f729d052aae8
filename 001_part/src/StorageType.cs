/// <summary>
/// The kind of place an item sits in; decides its visuals, sounds and drag rules.
/// </summary>
public enum StorageType
{
    None,
    Shelf,
    Drawer,
    FlatSurface,
    Counter,
    Portal,
    PlatformItemSlot,
    Inspect
}
