using NormeRio.Localization;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Places desk items into trays or the label slot according to item type.
/// </summary>
public class StorageArea : MonoBehaviour
{
    public DeskDrawer deskDrawer;

    public DeskItemTray tray_Notes;
    public DeskItemTray tray_Letters;
    public DeskItemTray tray_Misc;

    public RectTransform slot_Labels;

    public bool archiveStorage;

    public List<DeskItemType> notPermittedItems;

    public bool CanAdd(DeskItem item)
    {
        if (notPermittedItems.Contains(item.itemType)) return false;

        return true;
    }

    /// <summary>
    /// Pass positionImmediately when restoring state: the item snaps into place and no put-away
    /// sound plays.
    /// </summary>
    public void AddDeskItem(DeskItem item, bool positionImmediately = false)
    {
        // Stops any running move first, so it cannot pull the item away from its new position.
        LeanTween.cancel(item.gameObject);

        item.RemoveFromTray();

        item.transform.SetParent(transform);
        item.SetStorageState(this);
        // Types not handled below are reparented but are placed in no tray or slot.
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

        // The book and map are returned to their closed form once stored.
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
        // A missing tray falls back to the letters tray.
        if(tray == null)
        {
            AddToTray(item, tray_Letters, positionImmediately);
            return;
        }

        tray.AddItem(item);
        // AddItem may start a move; cancel it and snap straight to prevTargetPos.
        if (positionImmediately)
        {
            LeanTween.cancel(item.gameObject);
            item.transform.localPosition = item.prevTargetPos;
        }
    }

    private void AddToSlot(DeskItem item, RectTransform slot, bool positionImmediately)
    {
        if(slot == null)
        {
            AddToTray(item, tray_Letters, positionImmediately);
            return;
        }

        if (positionImmediately)
        {
            LeanTween.cancel(item.gameObject);
            // slot.localPosition is applied in this area's space, so the slot must be a direct
            // child of this area.
            item.transform.localPosition = slot.localPosition;
        }
        else
        {
            item.SetTargetPos(slot.localPosition);
        }
    }
}
