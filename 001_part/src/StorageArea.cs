/*
 * Items are placed with AddItem, which records membership, reparents the item, notifies it, and
 * optionally asks subclass hooks to lay out and bound it. RemoveItem reverses the membership and
 * re-lays the remaining items. The desk side is separate: AddDeskItem cancels the item's tweens,
 * moves it here, and routes it by type to the labels slot or a tray, with a missing slot or tray
 * falling back to the letters tray. It then plays a put-away sound when animated and closes the
 * book or folds the map.
 */
using NormeRio.Localization;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A location holding any number of items, which subclasses lay out in ReshufflePositions. The
/// older desk storage also places desk items into trays or the label slot according to item type.
/// </summary>
public class StorageArea : ItemLocation
{
    /// <summary>
    /// Membership record. AddItem never adds the same item twice, but it still reparents and
    /// notifies the item on a repeat add.
    /// </summary>
    public List<Item> items = new List<Item>();
    /// <summary>
    /// Added to every laid-out position.
    /// </summary>
    [SerializeField] protected Vector2 offset;

    public RectTransform rectTransform => (RectTransform)transform;

    /// <summary>
    /// Steps run in order: add to list, reparent, notify the item, then lay out and constrain.
    /// Passing reshuffleItems false leaves the item at its current world position.
    /// </summary>
    public override void AddItem(Item item, bool instant = false, bool reshuffleItems = true, bool addingFromStart = false)
    {
        if (!items.Contains(item))
        {
            AddItemToArray(item);
        }
        ReparentToThisLocation(item);
        item.OnAddedToLocation(this);

        if (reshuffleItems)
        {
            ReshufflePositions(item, instant);
            ConstrainWithinBounds(item, instant);
        }
    }

    public override void RemoveItem(Item item, bool updateVisualsImmediately, bool updateScaleImmediately, bool bypassSavingCurrentLocationAsPrevLocation)
    {
        // The item is notified even if it was not in the list. The remaining items are then
        // re-laid with animation, since instant is false.
        items.Remove(item);
        item.OnRemovedFromLocation(this, updateVisualsImmediately, updateScaleImmediately, bypassSavingCurrentLocationAsPrevLocation);
        ReshufflePositions(false);
    }

    /// <summary>
    /// Subclasses can override this to control how the item enters the list.
    /// </summary>
    protected virtual void AddItemToArray(Item item)
    {
        items.Add(item);
    }

    public virtual void ReshufflePositions(bool instant)
    {
        // Passes null as the just-added item, so layout treats no item specially.
        ReshufflePositions(null, instant);
    }

    /// <summary>
    /// Lays the items out; the plain area leaves them where they are.
    /// </summary>
    public virtual void ReshufflePositions(Item itemThatWasJustAdded, bool instant)
    {
    }

    /// <summary>
    /// Keeps a newly added item inside the area; the plain area lets it be.
    /// </summary>
    protected virtual void ConstrainWithinBounds(Item item, bool instant)
    {
    }

    public override void ReparentToThisLocation(Item item)
    {
        // worldPositionStays true keeps the item where it appears on screen until layout moves it.
        item.transform.SetParent(transform, true);
    }

    public override bool CanAddItem(ItemData itemData, bool addingFromStart = false)
    {
        // A locked area refuses items, except that addingFromStart bypasses the lock.
        return addingFromStart || !isLocked;
    }

    /// <summary>
    /// A temporary area (one that is not saved as a place, like the explore tray) is never a place to return to.
    /// </summary>
    public override bool CanSaveAsPrevLocation()
    {
        return canSaveLocationHere;
    }

    public override float GetItemXRotation(ItemData itemData)
    {
        return 0f;
    }

    public override float GetItemZRotation()
    {
        return 0f;
    }

    public override float GetItemScale(ItemData itemData)
    {
        // Items here use their small scale, with no rotation and no darkening.
        return itemData.smallScale;
    }

    public override StorageType GetStorageType()
    {
        return StorageType.None;
    }

    public override float GetDarkness()
    {
        return 0f;
    }

    public DeskDrawer deskDrawer;

    public DeskItemTray tray_Notes;
    public DeskItemTray tray_Letters;
    public DeskItemTray tray_Misc;

    public RectTransform slot_Labels;

    public bool archiveStorage;

    public List<DeskItemType> notPermittedItems;

    public bool CanAdd(DeskItem item)
    {
        // An item whose type is listed in notPermittedItems is rejected.
        if (notPermittedItems.Contains(item.itemType)) return false;

        return true;
    }

    public void AddDeskItem(DeskItem item, bool positionImmediately = false)
    {
        // Cancelling the item's running tweens first keeps an old move from fighting the new
        // placement.
        LeanTween.cancel(item.gameObject);

        item.RemoveFromTray();

        item.transform.SetParent(transform);
        item.SetStorageState(this);
        // A type matched by none of these branches is still reparented and given this storage
        // state, but it is not placed in any tray or slot.
        if(item.itemType == DeskItemType.Labels)
        {
            AddToSlot(item, slot_Labels, positionImmediately);
        }
        else if(item.itemType == DeskItemType.Misc)
        {
            AddToTray(item, tray_Misc, positionImmediately);
        }
        else if(item.itemType == DeskItemType.Letter || item.itemType == DeskItemType.Page || item.itemType == DeskItemType.Note)
        {
            AddToTray(item, tray_Letters, positionImmediately);
        }
        else if(item.itemType == DeskItemType.Clue)
        {
            AddToTray(item, tray_Notes, positionImmediately);
        }
        else if(item.itemType == DeskItemType.Viewer || item.itemType == DeskItemType.PlantBook || item.itemType == DeskItemType.Map)
        {
            AddToTray(item, tray_Misc, positionImmediately);
        }

        // Sound plays only for animated puts. Misc and Viewer items use the solid sound at half
        // volume.
        if (!positionImmediately)
        {
            if (item.itemType == DeskItemType.Misc || item.itemType == DeskItemType.Viewer)
            {
                SoundManager.Instance.PlaySingle(SoundManager.Instance.sfx.putItemAway_Solid, volume: 0.5f);
            }
            else
            {
                SoundManager.Instance.PlaySingle(SoundManager.Instance.sfx.putItemAway, volume: 1f);
            }
        }

        // The book is closed and the map folded after they are stored.
        if(item.itemType == DeskItemType.PlantBook)
        {
            item.GetComponent<PlantBook>().Close();
        }
        else if(item.itemType == DeskItemType.Map)
        {
            item.GetComponent<MapOnDesk>().Fold();
        }
    }

    private void AddToTray(DeskItem item, DeskItemTray tray, bool positionImmediately)
    {
        // An unassigned tray redirects the item to the letters tray.
        if(tray == null)
        {
            AddToTray(item, tray_Letters, positionImmediately);
            return;
        }

        tray.AddItem(item);
        // With an immediate put, the tray's tween is cancelled and the item snaps to its
        // prevTargetPos.
        if (positionImmediately)
        {
            LeanTween.cancel(item.gameObject);
            item.transform.localPosition = item.prevTargetPos;
        }
    }

    private void AddToSlot(DeskItem item, RectTransform slot, bool positionImmediately)
    {
        // An unassigned slot falls back to the letters tray. Otherwise the item snaps to the
        // slot's local position, or targets it for animation.
        if(slot == null)
        {
            AddToTray(item, tray_Letters, positionImmediately);
            return;
        }

        if (positionImmediately)
        {
            LeanTween.cancel(item.gameObject);
            item.transform.localPosition = slot.localPosition;
        }
        else
        {
            item.SetTargetPos(slot.localPosition);
        }
    }
}
