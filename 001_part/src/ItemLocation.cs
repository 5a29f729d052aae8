/*
 * Abstract base for places that hold items. Subclasses supply the rotation, scale, darkness and
 * storage type an item takes on there, and the rules for adding, removing and reparenting items.
 * The base class adds a lock flag and an ID, which is read from the UniqueID component the
 * attribute requires.
 */
using UnityEngine;

[RequireComponent(typeof(UniqueID))]
public abstract class ItemLocation : MonoBehaviour
{
    public bool ignoreCloseAnims; //this is for bookcase slots, as the item is animating the whole bookcase to closeInspect, not just the item (like with other locations)
    /// <summary>
    /// Changed only through Lock and Unlock, and protected so that subclasses can read it.
    /// </summary>
    protected bool isLocked;
    public UniqueID uniqueID;

    public abstract float GetItemXRotation(ItemData itemData);
    public abstract float GetItemZRotation();
    public abstract float GetItemScale(ItemData itemData); 
    public abstract void AddItem(Item item, bool instant = false, bool reshuffleItems = true, bool addingFromStart = false);
    public abstract void RemoveItem(Item item, bool updateVisualsImmediately, bool updateScaleImmediately, bool bypassSavingCurrentLocationAsPrevLocation);
    public abstract void ReparentToThisLocation(Item item);
    public abstract bool CanAddItem(ItemData itemData, bool addingFromStart = false);
    public abstract bool CanSaveAsPrevLocation();
    public abstract StorageType GetStorageType();
    public abstract float GetDarkness();
    
    public string ID
    {
        get
        {
            return uniqueID.ID;
        }
    }

    /// <summary>
    /// Defaults to true.
    /// </summary>
    public bool canSaveLocationHere = true;

    public void Lock()
    {
        isLocked = true;
    }

    public void Unlock()
    {
        isLocked = false;
    }

    public bool IsLocked { get => isLocked; }
}
