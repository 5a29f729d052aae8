/*
 * Trigger that counts as set when the current save reports its item as identified.
 */
using UnityEngine;

[CreateAssetMenu(menuName = ("Data/ItemIdentifiedTrigger"))]
public class ItemIdentifiedTrigger : Trigger
{
    public ItemData itemData;
    public override bool IsSet()
    {
        return PlayerData.currentSave.ItemHasBeenIdentified(itemData);
    }
}
