using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Every item of the game, looked up by ID. Its order is the order of the item book's pages.
/// </summary>
[CreateAssetMenu(menuName = ("Data/AllItems"))]
public class AllItems : ScriptableObject
{
    public List<ItemData> items = new List<ItemData>();
    public EnvelopeItemData[] envelopeItems;

    /// <summary>
    /// Null when no item has that ID.
    /// </summary>
    public ItemData GetItemByID(string ID)
    {
        return items.Find(x => x != null && x.ID == ID);
    }

    /// <summary>
    /// Position of the item in the list, or -1.
    /// </summary>
    public int IndexOf(string ID)
    {
        return items.FindIndex(x => x != null && x.ID == ID);
    }
}
