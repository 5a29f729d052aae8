/*
 * Gives items to the player. GiveItems drops items already owned, then marks each remaining one as
 * added and found in the save before any visuals appear. If any item can have a label, an
 * ItemDiscovered overlay is shown, and its exit leads to OnExitedItemDiscovered. Otherwise that
 * method runs at once. It spawns an Item object for each item onto the central counter shelf 0.1
 * seconds apart and raises onExited. The AddItemObject overloads build Item wrappers under
 * dragContainer.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ItemGiver : MonoBehaviour
{
    //Refs-------------------------------
    [SerializeField] private BackgroundBlurSetter backgroundBlur;
    [SerializeField] private Transform overlayContainer;
    [SerializeField] private DragContainer dragContainer;
    [SerializeField] private StorageArea centralCounterShelf;

    [SerializeField] private Item itemWrapperPrefab;
    [SerializeField] private ItemDiscovered itemDiscoveredPrefab;

    //Events-----------------------------
    public event Action onExited;
    public static event Action onEnteredOverlay;

    public void GiveItems(ItemData[] itemsData)
    {
        //Only give items that aren't already given.
        List<ItemData> givableItemsData = new List<ItemData>();
        for(int i=0; i<itemsData.Length; i++)
        {
            if (!PlayerData.currentSave.ItemIsOwned(itemsData[i].ID))
            {
                givableItemsData.Add(itemsData[i]);
            }
        }

        // If every item is already owned, the array is empty. Then no overlay appears, nothing is
        // spawned, and onExited still fires.
        itemsData = givableItemsData.ToArray();

        //Give all items before the item discovered overlay pops up, it's just fancy visuals now
        bool shouldShowItemDiscoveredOverlay = false;
        for(int i=0; i<itemsData.Length; i++)
        {
            PlayerData.currentSave.AddItem(itemsData[i].ID);
            PlayerData.currentSave.FindItem(itemsData[i].ID);

            // The overlay appears only if at least one given item can have a label.
            if (itemsData[i].canHaveLabel)
            {
                shouldShowItemDiscoveredOverlay = true;
            }
        }

        if (shouldShowItemDiscoveredOverlay)
        {
            ItemDiscovered itemDiscovered = Instantiate(itemDiscoveredPrefab, overlayContainer);
            itemDiscovered.transform.localPosition = new Vector3(0, 0, 50);
            // The overlay prefab must carry a Canvas, which is pointed at the main camera.
            itemDiscovered.GetComponent<Canvas>().worldCamera = Camera.main;

            itemDiscovered.Init(backgroundBlur, itemsData);
            itemDiscovered.onExited += OnExitedItemDiscovered;

            onEnteredOverlay?.Invoke();
        }
        else
        {
            OnExitedItemDiscovered(itemsData);
        }
    }

    private void OnExitedItemDiscovered(ItemData[] itemsData)
    {
        for (int i = 0; i < itemsData.Length; i++)
        {
            // Each delayed callback captures its own copy of the index rather than the shared loop
            // variable.
            int _i = i;
            // Spawns are staggered by 0.1 seconds, so three items appear at 0, 0.1 and 0.2
            // seconds.
            LeanTween.delayedCall(i * 0.1f, ()=>
            {
                AddItemObject(itemsData[_i], centralCounterShelf, _i, itemsData.Length, false);
            });
        }

        // This fires immediately, before the delayed spawns have run.
        if(onExited != null)
        {
            onExited();
        }
    }

    //---------------------
    public Item AddItemObject(ItemData itemData)
    {
        Debug.Log("Add item " + itemData.name);

        Item itemWrapper = Instantiate(itemWrapperPrefab, dragContainer.transform);
        itemWrapper.SetItemData(itemData);

        return itemWrapper;
    }

    public Item AddItemObject(ItemData itemData, ItemLocation itemLocation, Vector3 position, bool addingFromStart)
    {
        Debug.Log("Add item " + itemData.name);

        Item itemWrapper = Instantiate(itemWrapperPrefab, position, Quaternion.identity, dragContainer.transform);
        itemWrapper.SetItemData(itemData);

        // An occupied slot cannot take the item, so it goes to the central shelf instead.
        if(itemLocation is ItemSlot && (itemLocation as ItemSlot).isOccupied)
        {
            AddToCentralShelf(itemWrapper);
            return itemWrapper;
        }

        itemLocation.AddItem(itemWrapper, false, true, addingFromStart);
        return itemWrapper;
    }

    public Item AddItemObject(ItemData itemData, ItemLocation itemLocation, int index, int totalItemsBeingGiven, bool addingFromStart)
    {
        float itemSpacing = 1;
        // Items are centred on x = 0 with spacing 1. For 3 items, index 0 gives 0.5 − 1.5 = −1,
        // index 1 gives 0 and index 2 gives 1, and every item starts at y = 20.
        float offset = (0.5f + index * itemSpacing) - totalItemsBeingGiven * itemSpacing * 0.5f;
        Vector3 position = new Vector3(offset, 20, 0);

        Item itemWrapper = AddItemObject(itemData, itemLocation, position, addingFromStart);

        itemWrapper.MarkReadyToSave();

        // The pitch varies randomly between 0.9 and 1.1 so that quick successive gives do not
        // sound identical.
        SoundManager.PlaySingleWithPitch(SoundManager.Instance.sfx.itemGive, 0.2f, UnityEngine.Random.Range(0.9f, 1.1f));

        return itemWrapper;
    }

    public void AddToCentralShelf(Item item)
    {
        centralCounterShelf.AddItem(item, false);
    }
}
