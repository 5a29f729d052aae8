using UnityEngine;

/// <summary>
/// Auto levels items on the shelf to form a neat, consistent line
/// </summary>
public class Counter : Shelf
{
    /// <summary>
    /// Unlike Shelf, pendants are not hung from the top; every item stands on the bottom line.
    /// </summary>
    protected override float GetYPos(Item item)
    {
        // footYPos is subtracted so the item's foot, not its centre, lands on the bottom edge.
        return bottom - item.visualsUpdater.footYPos;
    }

    public override StorageType GetStorageType()
    {
        return StorageType.Counter;
    }
}
