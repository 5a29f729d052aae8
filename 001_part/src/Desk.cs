using System;
using UnityEngine;

/// <summary>
/// The older shop's desk: its item areas (area 0 is the main desk), the explore timer, the letter
/// popup that opens envelopes, and new desk items arriving as rewards or pickups.
/// </summary>
public class Desk : MonoBehaviour
{
    public EventTimer exploreTimer;
    public RectTransform[] itemAreas;
    public ItemInspect itemInspect;
    public LetterOpenPopup letterOpenPopup;

    [SerializeField] private float rewardSpreadWidth = 600f;
    [SerializeField] private AllItems allItems;

    /// <summary>
    /// Owned desk items not already in the scene are created again; each goes back to its saved place.
    /// </summary>
    private void Start()
    {
        DeskItem[] inScene = GetComponentsInChildren<DeskItem>(true);
        foreach (SavedDeskItem savedItem in PlayerData.instance.deskItemsOwned)
        {
            ItemData itemData = allItems.items.Find(x => x != null && x.itemID == savedItem.ID);
            if (itemData != null && !Array.Exists(inScene, d => d.GetItemID() == savedItem.ID))
                CreateItem(itemData, Vector3.zero);
        }
    }

    /// <summary>
    /// Several items given together are spread across the main desk by their index. An item already
    /// owned is not created again.
    /// </summary>
    public void AddItem(ItemData itemData, int totalItems = 1, int index = 0)
    {
        if (PlayerData.instance.ItemIsOwned(itemData))
            return;

        PlayerData.instance.OnItemCollected(itemData.itemID);

        float x = 0f;
        if (totalItems > 1)
            x = Mathf.Lerp(-rewardSpreadWidth * 0.5f, rewardSpreadWidth * 0.5f, index / (float)(totalItems - 1));

        CreateItem(itemData, new Vector3(x, 0, 0)).Ready();
        SoundManager.Instance.PlaySingle(SoundManager.Instance.sfx.getItemOut);
    }

    /// <summary>
    /// Items leading to the visited place show their tick once the area is ticked off.
    /// </summary>
    public void OnVisitedGridRef(string gridRef, bool tickedOff)
    {
        if (!tickedOff)
            return;

        DeskItem[] deskItems = GetComponentsInChildren<DeskItem>(true);
        for (int i = 0; i < deskItems.Length; i++)
            deskItems[i].UpdateTick();
    }

    private DeskItem CreateItem(ItemData itemData, Vector3 localPos)
    {
        GameObject obj = Instantiate(itemData.itemPrefab, itemAreas[0]);
        obj.transform.localPosition = localPos;

        DeskItem deskItem = obj.GetComponent<DeskItem>();
        deskItem.SetItemData(itemData);
        return deskItem;
    }
}
