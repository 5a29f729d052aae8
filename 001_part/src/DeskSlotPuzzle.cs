/*
 * Checks that every configured slot holds its matching item and reports the result to the desk
 * handler. Subscriptions are made in OnEnable and removed in OnDisable. Adding an item runs the
 * check and plays a put-down sound. Removing any item tells the handler directly that the puzzle
 * is no longer solved. RemoveAllTokens is called when the desk opens, and it hides the slots and
 * consumes their items from the save.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DeskSlotPuzzle : MonoBehaviour
{
    public List<ItemSlotWithMatchingItemData> itemSlots;
    public DeskAnimationHandler deskAnimHandler;

    private void OnEnable()
    {
        for (int i = 0; i < itemSlots.Count; i++)
        {
            itemSlots[i].itemSlot.onAddedItem += RunSuccessCheck;
            itemSlots[i].itemSlot.onRemovedItem += deskAnimHandler.OnTokensNoLongerInPlace;
        }
    }

    private void OnDisable()
    {
        for (int i = 0; i < itemSlots.Count; i++)
        {
            itemSlots[i].itemSlot.onAddedItem -= RunSuccessCheck;
            itemSlots[i].itemSlot.onRemovedItem -= deskAnimHandler.OnTokensNoLongerInPlace;
        }
    }

    private void RunSuccessCheck(bool addingFromStart)
    {
        // No put-down sound plays for items added with addingFromStart set.
        if (!addingFromStart)
        {
            SoundManager.PlayRandomWithPitch(SoundManager.Instance.sfx.putDown_HardObject, 0.5f, UnityEngine.Random.Range(0.9f, 1.1f));
        }

        if (ConditionsAreMet())
        {
            deskAnimHandler.OnTokensInPlace();
        }

    }

    private bool ConditionsAreMet()
    {
        for (int i = 0; i < itemSlots.Count; i++)
        {
            // Fails on the first empty or mismatched slot. An empty itemSlots list passes.
            if(!itemSlots[i].itemSlot.isOccupied || itemSlots[i].itemSlot.currentItem.itemData != itemSlots[i].itemData)
            {
                return false;
            }
        }

        return true;
    }

    public void RemoveAllTokens()
    {
        for (int i = 0; i < itemSlots.Count; i++)
        {
            // Every slot is hidden, but only occupied ones spend their item through the save.
            itemSlots[i].itemSlot.gameObject.SetActive(false);
            if (itemSlots[i].itemSlot.currentItem != null)
            {
                PlayerData.currentSave.UseItem(itemSlots[i].itemSlot.currentItem.itemData.ID);
            }
        }
    }
}
