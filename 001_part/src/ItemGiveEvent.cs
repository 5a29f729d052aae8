/*
 * Sequenced event carrying an array of item assets.
 */
using UnityEngine;

[CreateAssetMenu(menuName = ("Data/SequencedEvent/ItemGive"))]
public class ItemGiveEvent : SequencedEvent
{
    public ItemData[] items;
}
