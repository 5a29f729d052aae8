/*
 * Trigger that counts as set while the current save reports its item as owned.
 */
using UnityEngine;

[CreateAssetMenu(menuName = ("Data/ItemRequiredTrigger"))]
public class ItemRequiredTrigger : Trigger
{
    public ItemData itemData;
    public override bool IsSet()
    {
        return PlayerData.currentSave.ItemIsOwned(itemData);
    }
}
