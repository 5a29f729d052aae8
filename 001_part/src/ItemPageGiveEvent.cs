/*
 * Sequenced event carrying an array of item assets, kept as a separate type from ItemGiveEvent.
 */
using UnityEngine;

[CreateAssetMenu(menuName = ("Data/SequencedEvent/ItemPageGive"))]
public class ItemPageGiveEvent : SequencedEvent
{
    public ItemData[] items;
}
