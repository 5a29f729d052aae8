/*
 * Moves each item added to the item slot into the storage area, listening for additions only while
 * this component is enabled.
 */
using UnityEngine;

public class ItemSlotToStorageAreaMover : MonoBehaviour
{
    [SerializeField]
    private ItemSlot itemSlot;
    [SerializeField]
    private StorageArea storageArea;

    void OnEnable()
    {
        itemSlot.onAddedItem += OnAddedItem;
    }

    void OnDisable()
    {
        itemSlot.onAddedItem -= OnAddedItem;
    }

    void OnAddedItem(bool addingFromStart)
    {
        Item item = itemSlot.currentItem;
        // The item leaves its current location before the storage area receives it.
        item.RemoveFromCurrentLocation();

        // Always adds as from the start, whatever addingFromStart says.
        storageArea.AddItem(item, false, true, addingFromStart: true);
    }
}
