using System.Collections.Generic;

/// <summary>
/// Compares saved desk items by item ID alone, so a save's desk item lists can be asked whether
/// they hold an item.
/// </summary>
public class ItemIDComparer : IEqualityComparer<SavedDeskItem>
{
    public bool Equals(SavedDeskItem x, SavedDeskItem y)
    {
        return x.ID == y.ID;
    }

    public int GetHashCode(SavedDeskItem obj)
    {
        return obj.ID;
    }
}
