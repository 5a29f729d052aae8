/*
 * Lets items rest wherever they are dropped, so reshuffling does nothing. When an item is added
 * normally, and not instantly or while loading the starting layout, a put-down sound is chosen by
 * item type. Constraining only pushes an item back inside the surface's world rect. The surface
 * always reports a darkness of 0.
 */
using UnityEngine;

/// <summary>
/// Items can be freely dragged around on a flat surface, and placed wherever they please
/// </summary>
public class FlatSurface : StorageArea
{
    public override void AddItem(Item item, bool instant = false, bool reshuffleItems = true, bool addingFromStart = false)
    {
        base.AddItem(item, instant, reshuffleItems, addingFromStart);

        // Instant adds and adds made while loading the scene make no sound.
        if (instant)
            return;

        if (addingFromStart)
            return;

        if (item.itemData.itemType == ItemType.Book)
        {
            SoundManager.PlaySingleWithPitch(SoundManager.Instance.sfx.bookDrop_OnDesk, 0.6f, UnityEngine.Random.Range(0.7f, 1.1f));
        }
        else if (item.itemData.itemType == ItemType.Candle || item.itemData.itemType == ItemType.Pendant)
        {
            SoundManager.PlayRandomWithPitch(SoundManager.Instance.sfx.putDown_HardObject, 0.5f, UnityEngine.Random.Range(0.9f, 1.1f));
        }
        else if (item.itemData.itemType == ItemType.Paper || item.itemData.itemType == ItemType.Map)
        {
            SoundManager.PlayRandomWithPitch(SoundManager.Instance.sfx.putDown_Paper, 1f, UnityEngine.Random.Range(0.9f, 1.1f));
        }
    }

    public override void ReshufflePositions(bool instant)
    {
        ReshufflePositions(null, instant);
    }

    /// <summary>
    /// The body is empty, so items keep the positions they were dropped at.
    /// </summary>
    public override void ReshufflePositions(Item itemThatWasJustAdded, bool instant)
    {
    }

    protected override void ConstrainWithinBounds(Item item, bool instant)
    {
        item.itemMover.MoveTo(GetConstrainedPos(item), instant, MovementType.Reshuffle);
    }

    /// <summary>
    /// Horizontal checks use the item's pivot position against the surface edges. Vertical checks
    /// use the edges of the item's visual rect, so an item is moved up or down by exactly how far
    /// its visuals overhang. Example: floor yMin 0 and item rect yMin -30 shift dest.y up by 30.
    /// </summary>
    private Vector2 GetConstrainedPos(Item item)
    {
        Vector2 dest = item.transform.position;
        Rect itemRect = item.visualsUpdater.visualRectTransform.GetWorldRect();
        Rect floorRect = rectTransform.GetWorldRect();

        if (dest.x < floorRect.xMin)
            dest.x += (floorRect.xMin - dest.x);
        if (itemRect.yMin < floorRect.yMin)
            dest.y += (floorRect.yMin - itemRect.yMin);

        if (dest.x > floorRect.xMax)
            dest.x += (floorRect.xMax - dest.x);
        if (itemRect.yMax > floorRect.yMax)
            dest.y += (floorRect.yMax - itemRect.yMax);

        return dest;
    }

    public override StorageType GetStorageType()
    {
        return StorageType.FlatSurface;
    }

    public override float GetDarkness()
    {
        return 0f;
    }
}
