/// <summary>
/// A puzzle slot paired with the item that belongs in it.
/// </summary>
[System.Serializable]
public class ItemSlotWithMatchingItemData
{
    public ItemSlot itemSlot;
    public ItemData itemData;
}
