using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A tray in an older storage area: stored items fan out from the tray's position, each offset a
/// little from the one before.
/// </summary>
public class DeskItemTray : MonoBehaviour
{
    [SerializeField] private Vector3 offsetPerItem = new Vector3(0, -20f, 0);

    private readonly List<DeskItem> items = new List<DeskItem>();

    public bool IsEmpty()
    {
        return items.Count == 0;
    }

    public void AddItem(DeskItem item)
    {
        if (!items.Contains(item))
            items.Add(item);

        item.SetTray(this);
        UpdatePositions();
    }

    public void RemoveItem(DeskItem item)
    {
        items.Remove(item);
        UpdatePositions();
    }

    /// <summary>
    /// Positions are in the storage area's space, so the tray must be a direct child of it.
    /// </summary>
    private void UpdatePositions()
    {
        for (int i = 0; i < items.Count; i++)
        {
            items[i].SetTargetPos(transform.localPosition + offsetPerItem * i);
            items[i].transform.SetAsLastSibling();
        }
    }
}
