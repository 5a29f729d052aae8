/*
 * Static registry of items: each item is held once in a list of all items, and also in a clue card
 * list if its data is ClueCardData. The getters return the live lists themselves, so callers see
 * later changes and can alter them. GetItem searches linearly and returns the first item with
 * matching data, or null.
 */
using System.Collections.Generic;
using UnityEngine;

public class ItemListHandler
{
    private static List<Item> allItems = new List<Item>();
    private static List<Item> cluecardItems = new List<Item>();

    public static void AddItemToList(Item item)
    {
        if (allItems.Contains(item) == false)
            allItems.Add(item);

        if (item.itemData is ClueCardData && cluecardItems.Contains(item) == false) 
            cluecardItems.Add(item);
    }

    public static void RemoveItemFromList(Item item)
    {
        if (allItems.Contains(item))
            allItems.Remove(item);

        if (cluecardItems.Contains(item))
            cluecardItems.Remove(item);
    }

    public static List<Item> GetAllActiveItems()
    {
        return allItems; 
    }

    public static List<Item> GetAllActiveCluecardItems()
    {
        return cluecardItems; // no active limitation atm
    }

    public static Item GetItem(ItemData itemData)
    {
        for (int i = 0; i < allItems.Count; i++)
        {
            if (allItems[i].itemData == itemData)
                return allItems[i];
        }
        return null;
    }
}
