/*
 * Matches the items placed in the scene to the current save when the scene loads. Awake records
 * the starting book pages and indexes every ItemLocation by ID; Start needs that index. Start
 * first goes through each scene item: owned ones load their saved state, used ones are destroyed
 * and new ones are registered. It then spawns any owned and found items the scene lacks, and
 * finally grants the items unlocked for the coming day. Outside a visit, a paper item whose
 * trigger is set is moved into the first archive drawer.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[System.Serializable]
public class ItemUnlockOnDay
{
    public ItemData itemData;
    public StorageArea location;
    public int day;
}

public class StartingDataSetter : MonoBehaviour
{
    [SerializeField] private AllItems allItems;
    [SerializeField] private StartingData startingData;
    [SerializeField] private ItemUnlockOnDay[] itemsToUnlock;
    [SerializeField] private ItemGiver itemGiver;
    [SerializeField] private StorageArea deskArea;
    [SerializeField] private List<Drawer> archives;

    private ItemLocation[] itemLocations;
    private Dictionary<string, ItemLocation> dict_ItemLocations;

    private void Awake()
    {
        for (int i = 0; i < startingData.itemBookPagesOwned.Length; i++)
        {
            Debug.Log("Add starting book page: " + LocalizationHandler.GetLocalizedString(startingData.itemBookPagesOwned[i].itemName));
            PlayerData.currentSave.OnItemBookPageCollected(startingData.itemBookPagesOwned[i].ID, allItems);
        }

        // The true flag includes inactive objects, so locations under hidden objects are indexed
        // too. A duplicate ID makes Dictionary.Add throw.
        itemLocations = FindObjectsOfType<ItemLocation>(true);

        dict_ItemLocations = new Dictionary<string, ItemLocation>();

        for (int i = 0; i < itemLocations.Length; i++)
        {
            dict_ItemLocations.Add(itemLocations[i].ID, itemLocations[i]);
        }

        SoundManager.PlayRandomMainThemeIfNonePlaying();
    }

    private void Start()
    {
        //Setting initilal items
        List<string> itemsAdded = new List<string>();
        Item[] initItems = FindObjectsOfType<Item>(true);

        for (int i = 0; i < initItems.Length; i++)
        {
            if (!initItems[i].gameObject.activeInHierarchy)
            {
                initItems[i].Init();
            }

            if (initItems[i].itemData != null)
            {
                // Records the IDs already in the scene, so the save loop below does not spawn them
                // a second time.
                itemsAdded.Add(initItems[i].itemData.ID);

                if (PlayerData.currentSave.ItemIsOwned(initItems[i].itemData))
                {
                    initItems[i].LoadSaveData(dict_ItemLocations);
                    AddToArchiveIfAlreadyDealtWith(initItems[i]);
                }
                else if (PlayerData.currentSave.ItemHasBeenUsed(initItems[i].itemData))
                {
                    initItems[i].RemoveFromCurrentLocation();
                    Destroy(initItems[i].gameObject);
                }
                else
                {
                    PlayerData.currentSave.AddItem(initItems[i].itemData.ID);
                    initItems[i].MarkReadyToSave();
                    initItems[i].UpdateSaveData();
                }
            }
            else
            {
                Debug.LogWarning("Item has no data!");
            }
        }

        // Only items that are owned, already found and missing from the scene are spawned from the
        // save.
        for (int i = 0; i < PlayerData.currentSave.itemsOwned.Count; i++)
        {
            if (!itemsAdded.Contains(PlayerData.currentSave.itemsOwned[i].ID) && PlayerData.currentSave.ItemHasBeenFound(PlayerData.currentSave.itemsOwned[i].ID))
            {
                AddItemFromSave(PlayerData.currentSave.itemsOwned[i]);
            }
        }

        for (int i = 0; i < itemsToUnlock.Length; i++)
        {
            // day is compared with currentDayIndex + 1, so it counts days from 1.
            if (itemsToUnlock[i].day == PlayerData.currentSave.currentDayIndex + 1)
            {
                // An item is granted if it is not owned or not yet found, and has never been used.
                if (!PlayerData.currentSave.ItemIsOwned(itemsToUnlock[i].itemData) || !PlayerData.currentSave.ItemHasBeenFound(itemsToUnlock[i].itemData))
                {
                    if (!PlayerData.currentSave.ItemHasBeenUsed(itemsToUnlock[i].itemData))
                    {
                        PlayerData.currentSave.AddItem(itemsToUnlock[i].itemData.ID);
                        itemGiver.AddItemObject(itemsToUnlock[i].itemData, itemsToUnlock[i].location, 0, 1, false).UpdateSaveData();
                        // The item is marked found at once unless its location reports full
                        // darkness (1), so items given into a fully dark place must still be
                        // discovered.
                        if (itemsToUnlock[i].location.GetDarkness() != 1) PlayerData.currentSave.FindItem(itemsToUnlock[i].itemData.ID);
                    }
                }
            }
        }
    }

    public void AddItemFromSave(SavedItem savedItem)
    {
        // An empty location ID puts the item on the desk at a random spot: x in [-500, 500] and y
        // in [-100, 100]. The same position is stored as the previous location too.
        if (string.IsNullOrWhiteSpace(savedItem.locationID))  //For first day items added
        {
            savedItem.locationID = deskArea.ID;
            savedItem.prevLocationID = deskArea.ID;

            float maxX = 500f;
            float x = Random.Range(-maxX, maxX);
            float y = Random.Range(-maxX, maxX) * 0.2f;
            savedItem.localPos = new MyVec2(x, y);
            savedItem.prevLocalPos = new MyVec2(x, y);
        }

        Debug.Log("Add item from save, ID: " + savedItem.ID);
        ItemData itemData = allItems.GetItemByID(savedItem.ID);
        Item item = itemGiver.AddItemObject(itemData);
        item.LoadSaveData(dict_ItemLocations);

        AddToArchiveIfAlreadyDealtWith(item);
    }

    /// <summary>
    /// Moves a paper item into archives[0] at once when its trigger is set and it is not already in
    /// one of the archives. This needs at least one archive. Non-paper items and paper without a
    /// trigger stay where they are.
    /// </summary>
    private void AddToArchiveIfAlreadyDealtWith(Item item)
    {
        //If we're in a visit, dont add to archives!
        if (PlayerData.currentSave.currentVisitIndex >= 0)
            return;

        if (item.itemData.itemType == ItemType.Paper)
        {
            if (item.itemData.doneOnceThisTriggerIsSet == null)
                return;

            if (item.itemData.doneOnceThisTriggerIsSet.IsSet() && !archives.Contains(item.currentLocation))
            {
                item.RemoveFromCurrentLocation();
                (archives[0]).AddItem(item, true);
            }
        }
    }
}
