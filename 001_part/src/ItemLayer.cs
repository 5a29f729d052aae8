/*
 * Pairs an item type with the RectTransform used as its layer.
 */
using UnityEngine;

[System.Serializable]
public class ItemLayer
{
    public ItemType itemType;
    public RectTransform layer;
}
