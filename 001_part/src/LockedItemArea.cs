using UnityEngine;

[System.Serializable]
public class LockedItemArea
{
    [SerializeField]
    StorageArea[] areas;

    public ItemData itemRequiredToOpen;

    [SerializeField]
    NamedTrigger trigger_AreaOpened;

    /// <summary>
    /// Once the area's trigger is set, no item counts as locked, whatever its saved location.
    /// </summary>
    public bool ItemIsInLockedArea(ItemData itemData)
    {
        if (trigger_AreaOpened.IsSet())
            return false;

        //Check if saved as being in an area but has not been moved into said area yet.
        string id = PlayerData.currentSave.GetSavedItem(itemData).locationID;

        // A saved location id wins over the scene hierarchy, so items saved into an area count
        // even before being moved there.
        if (!string.IsNullOrWhiteSpace(id))
        {
            for(int i=0; i<areas.Length; i++)
            {
                if(id == areas[i].ID)
                    return true;
            }
        }
        else
        {
            //Check if already in an area.
            for (int i = 0; i < areas.Length; i++)
            {
                // Includes inactive children, so hidden items inside an area still count.
                Item[] foundItems = areas[i].GetComponentsInChildren<Item>(true);
                foreach (Item item in foundItems)
                {
                    if (item.itemData == itemData)
                        return true;
                }
            }
        }

        return false;
    }
}
