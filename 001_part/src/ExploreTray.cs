/*
 * Shows a tray during explore mode, moves certain items into its storage area and returns them
 * afterwards. When exploring starts, it reveals the tray and animates it in only if it was hidden.
 * After 0.7 s it collects active, found items that are outside every archive and qualify: flagged
 * for explore, letters, books or paper. When exploring ends, unless Inspect mode is active, the
 * tray animates out. Each stored item then goes back to its previous location before the visuals
 * are hidden.
 */
using UnityEngine;
using System.Collections.Generic;

public class ExploreTray : MonoBehaviour
{
    [SerializeField] private GameObject visuals;

    [SerializeField] private SimpleAnimation anim;
    [SerializeField] private StorageArea storageArea;

    [SerializeField] private List<ItemLocation> archives;

    // --- UNITY METHODS --- //

    private void OnEnable()
    {
        ModeTracker.onStartExploring += OnStartExploring;
        ModeTracker.onEndExploring += OnEndExploring;
    }

    private void OnDisable()
    {
        ModeTracker.onStartExploring -= OnStartExploring;
        ModeTracker.onEndExploring -= OnEndExploring;
    }

    private void Awake()
    {
        visuals.SetActive(false);
    }

    // --- EXPLORE METHODS --- //

    public void OnStartExploring(Map map)
    {
        // The state is read before activation, so a repeated start while the tray is visible skips
        // the entrance animation.
        bool alreadyActive = visuals.activeInHierarchy;

        visuals.SetActive(true);

        if (!alreadyActive)
        {
            anim.AnimateIn();
        }

        // Wait a bit to put items away
        LeanTween.delayedCall(0.7f, MoveItemsToTray);
    }

    private void MoveItemsToTray()
    {
        List<Item> allItems = ItemListHandler.GetAllActiveItems();

        for (int i = 0; i < allItems.Count; i++)
        {
            // Items inside any archive location are left where they are.
            if (!archives.Contains(allItems[i].currentLocation))
            {
                if (allItems[i].itemData.bringToExplore || allItems[i].itemData is LetterItemData || allItems[i].itemData.itemType == ItemType.Book || allItems[i].itemData.itemType == ItemType.Paper)
                {
                    if (PlayerData.currentSave.ItemHasBeenFound(allItems[i].itemData))
                    {
                        // Each item is detached from its old location before the storage area
                        // takes it.
                        allItems[i].RemoveFromCurrentLocation();
                        storageArea.AddItem(allItems[i], true, true);
                    }
                }
            }
        }
    }

    public void OnEndExploring()
    {
        // If carrying an item in explore tray, don't perform clean up yet!
        if (ModeTracker.ModeIs(Mode.Inspect))
        {
            // In Inspect mode the tray and its items stay in place and nothing is returned.
            return;
        }

        anim.AnimateOut(OnAnimatedOut);
    }

    private void OnAnimatedOut()
    {
        // Put back items

        Item[] items = storageArea.items.ToArray();
        // The loop runs over an array snapshot, so it is unaffected if removing items changes
        // storageArea.items.
        for (int i = 0; i < items.Length; i++)
        {
            Debug.Log("Remove " + items[i].name + " from explore tray and add to " + items[i].prevLocation?.ToString());
            items[i].RemoveFromCurrentLocation();
            items[i].ReturnToWhereItWas(true, true, true);
        }

        visuals.SetActive(false);
    }
}
