/*
 * Data for a step that needs several items: the items, the panel prefab to show, and which item
 * has hints.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Data/SequencedEvent/ItemsRequiredSpecial")]
public class ItemsRequiredSpecialEvent : SequencedEvent
{
    public ItemsRequiredPanel itemsRequiredPrefab;
    public ItemData[] items;
    public ItemData itemThatHasHints;
}
