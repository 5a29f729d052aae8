/*
 * Sequence step that asks for an item. An offered item passes when it is the expected item, or one
 * of the alternates when alternates are allowed, and the current save reports the required
 * triggers as set.
 */
using NaughtyAttributes;
using UnityEngine;

[CreateAssetMenu(menuName = "Data/SequencedEvent/ItemRequired")]
public class ItemRequiredEvent : SequencedEvent
{
    public ItemData item;
    public TriggerCheck[] requiredTriggers;
    public bool nameGiven = true;
    public bool hideSuccessPopup;
    public bool blockSavingAsIdentified;
    public bool blockHints;
    public bool allowAlternateItems;

    [ShowIf("allowAlternateItems")]
    public ItemData[] alternateItems;

    public TriggerableHints[] triggerableHints;

    public bool PassesCheck(ItemData itemData)
    {
        if (!RightItem(itemData))
            return false;
        return PlayerData.currentSave.TriggersSet(requiredTriggers);
    }

    public bool RightItem(ItemData itemData)
    {
        // Alternates are checked only when allowed; otherwise, or when none matches, the item must
        // equal the main item.
        if (allowAlternateItems)
        {
            for (int i = 0; i < alternateItems.Length; i++)
            {
                if (alternateItems[i] == itemData)
                    return true;
            }
        }
        return item == itemData;
    }
}
