/// <summary>
/// A drawer that goes fully lit (0) when enabled and fully dark (1) when disabled, instead of
/// subscribing to a toggle handler. It starts portal movement on each added item and stops it on
/// each removed one.
/// </summary>
public class Portal : Drawer
{
    protected override void OnEnable()
    {
        SetDark(0f);
    }

    protected override void OnDisable()
    {
        SetDark(1f);
    }

    public override void AddItem(Item item, bool instant = false, bool reshuffleItems = true, bool addingFromStart = false)
    {
        base.AddItem(item, instant, reshuffleItems, addingFromStart);

        item.StartPortalMovement();
    }

    public override void RemoveItem(Item item, bool updateVisualsImmediately, bool updateScaleImmediately, bool bypassSavingCurrentLocationAsPrevLocation)
    {
        base.RemoveItem(item, updateVisualsImmediately, updateScaleImmediately, bypassSavingCurrentLocationAsPrevLocation);

        item.StopPortalMovement();
    }

    public override StorageType GetStorageType()
    {
        return StorageType.Portal;
    }
}
