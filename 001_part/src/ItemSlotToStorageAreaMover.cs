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
        // Unsubscribing here means a disabled mover never moves items.
        itemSlot.onAddedItem -= OnAddedItem;
    }

    void OnAddedItem(bool addingFromStart)
    {
        Item item = itemSlot.currentItem;
        item.RemoveFromCurrentLocation();

        // Always inserts at the start, whatever addingFromStart says, and suppresses the storage
        // area's callbacks.
        storageArea.AddItem(item, addFromStart: true, true, invokeCallbacks: false);
    }
}
