/*
 * Shows a set of item slots the player fills, and checks the placed items against the required
 * list that Init stores. Once every slot is occupied, a use button animates in. Pressing it either
 * records every slotted item as identified, empties the slots, animates the panel out and destroys
 * it, then raises onUsedCorrectItem, or plays a narration chosen by how many items are wrong and
 * raises onUsedIncorrectItem. Slot add/remove events and the button click are subscribed in
 * OnEnable and removed in OnDisable, and the correctness checks read the array Init stores.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Localization;

public class ItemsRequiredPanel : MonoBehaviour
{
    [SerializeField] LocalizedString narration_WrongItems_AllCorrectButWrongPlaces;
    [SerializeField] LocalizedString narration_WrongItems_1;
    [SerializeField] LocalizedString narration_WrongItems_2;
    [SerializeField] LocalizedString narration_WrongItems_Many;
    [Space(20)]
    [SerializeField] ItemSlot[] itemSlots;
    [Space(20)]
    [SerializeField] bool itemOrderIsImportant;
    [Space(20)]
    [SerializeField] bool specialForPitEnding;
    [Space(20)]
    [SerializeField] Button button_UseItem;

    [Space(20)]
    [SerializeField] AnimationGroup[] itemSlotAnims;
    [SerializeField] AnimationGroup buttonEnterAnims;

    ItemData[] itemsRequired;
    public Action onUsedCorrectItem;
    public Action onUsedIncorrectItem;

    public void Init(ItemData[] itemData)
    {
        // The button stays hidden until an added item fills the last empty slot.
        button_UseItem.gameObject.SetActive(false);
        this.itemsRequired = itemData;
        gameObject.SetActive(true);
        SoundManager.PlaySingle(SoundManager.Instance.sfx.itemRequiredAppear);
    }

    void OnEnable()
    {
        for(int i = 0; i < itemSlots.Length; i++)
        {
            itemSlots[i].onAddedItem += OnItemAddedToSlot;
            itemSlots[i].onRemovedItem += OnItemRemovedFromSlot;
        }
        button_UseItem.onClick.AddListener(OnClickUseItem);
    }

    void OnDisable()
    {
        for(int i = 0; i < itemSlots.Length; i++)
        {
            itemSlots[i].onAddedItem -= OnItemAddedToSlot;
            itemSlots[i].onRemovedItem -= OnItemRemovedFromSlot;
        }
        button_UseItem.onClick.RemoveListener(OnClickUseItem);
    }

    /// <summary>
    /// Mean of the slots' world positions; for example, slots at x 0, 2 and 4 give x 2.
    /// </summary>
    public Vector3 GetAverageSlotPosition()
    {
        Vector3 total = Vector3.zero;
        for(int i = 0; i < itemSlots.Length; i++)
        {
            total += itemSlots[i].transform.position;
        }
        total /= itemSlots.Length;
        return total;
    }

    void OnItemAddedToSlot(bool addingFromStart)
    {
        // The put-down sound plays on every add, but the button only appears when this add leaves
        // no slot empty.
        if (AllSlotsOccupied())
        {
            button_UseItem.gameObject.SetActive(true);
            buttonEnterAnims.AnimateIn();
            SoundManager.PlaySingle(SoundManager.Instance.sfx.buttonAppear, 0.3f);
        }
        SoundManager.PlaySingle(SoundManager.Instance.sfx.putDown_ItemSlot);
    }

    void OnItemRemovedFromSlot()
    {
        // Removing any item animates the button out, and HideButton deactivates it only when that
        // animation finishes.
        buttonEnterAnims.AnimateOut(HideButton);
    }

    void HideButton()
    {
        button_UseItem.gameObject.SetActive(false);
    }

    void OnClickUseItem()
    {
        if (AllItemsCorrect())
        {
            Debug.Log("All items are correct");
            ShowItemIdentifiedOverlay();
        }
        else
        {
            Debug.Log("Incorrect item(s)");
            // Example: 3 required items with 2 counted correct gives 1 wrong and
            // narration_WrongItems_1. Zero wrong can come from the pit-ending mode, where
            // TotalCorrect only checks presence while AllItemsCorrect also checks placement.
            int totalWrongItems = itemsRequired.Length - TotalCorrect();
            if(totalWrongItems == 0)
            {
                NarrationHandler.AddNarration(LocalizationHandler.GetLocalizedString(narration_WrongItems_AllCorrectButWrongPlaces), true);
            }
            else if(totalWrongItems == 1)
            {
                NarrationHandler.AddNarration(LocalizationHandler.GetLocalizedString(narration_WrongItems_1), true);
            }
            else if(totalWrongItems == 2)
            {
                NarrationHandler.AddNarration(LocalizationHandler.GetLocalizedString(narration_WrongItems_2), true);
            }
            else
            {
                NarrationHandler.AddNarration(LocalizationHandler.GetLocalizedString(narration_WrongItems_Many), true);
            }
            onUsedIncorrectItem?.Invoke();
        }
    }

    /// <summary>
    /// Scans slots in array order and returns the first unoccupied one, or null when all are
    /// filled.
    /// </summary>
    public ItemSlot GetNextFreeSlot()
    {
        for(int i = 0; i < itemSlots.Length; i++)
        {
            if (!itemSlots[i].isOccupied)
            {
                return itemSlots[i];
            }
        }
        return null;
    }

    bool AllSlotsOccupied()
    {
        for(int i = 0; i < itemSlots.Length; i++)
        {
            if (!itemSlots[i].isOccupied)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Reads currentItem on slots, relying on the button only being reachable when all slots are
    /// occupied.
    /// </summary>
    bool AllItemsCorrect()
    {
        // Pit mode needs at least 5 slots and 5 required items. Slot 4 must hold required[4],
        // every required item must be somewhere, and required[0] and [1] must sit in slots 0 and 2
        // or in slots 1 and 3, in either order; for example, [1] in slot 0 and [0] in slot 2
        // passes.
        if (specialForPitEnding)
        {
            if (itemSlots[4].currentItem.itemData != itemsRequired[4]) 
            {
                return false;
            }

            for(int i = 0; i < itemsRequired.Length; i++)
            {
                if (!RequiredItemIsInAnySlot(itemsRequired[i]))
                {
                    return false;
                }
            }

            if( (itemSlots[0].currentItem.itemData == itemsRequired[0] && itemSlots[2].currentItem.itemData == itemsRequired[1])
             || (itemSlots[0].currentItem.itemData == itemsRequired[1] && itemSlots[2].currentItem.itemData == itemsRequired[0]))
            {
                return true;
            }

            if( (itemSlots[1].currentItem.itemData == itemsRequired[0] && itemSlots[3].currentItem.itemData == itemsRequired[1])
             || (itemSlots[1].currentItem.itemData == itemsRequired[1] && itemSlots[3].currentItem.itemData == itemsRequired[0]))
            {
                return true;
            }

            return false;
        }
        else
        {
            // With order important, slot i must hold required i and extra slots are ignored.
            // Otherwise each required item only has to appear in some slot, so one slot can
            // satisfy two equal entries.
            for(int i = 0; i < itemsRequired.Length; i++)
            {
                if (itemOrderIsImportant)
                {
                    if (itemSlots[i].currentItem.itemData != itemsRequired[i])
                    {
                        return false;
                    }
                }
                else
                {
                    if (!RequiredItemIsInAnySlot(itemsRequired[i]))
                    {
                        return false;
                    }
                }
            }
            return true;
        }
    }

    /// <summary>
    /// Counts with the same per-item rule as the non-pit check, even when specialForPitEnding is
    /// set.
    /// </summary>
    int TotalCorrect()
    {
        int total = 0;
        for(int i = 0; i < itemsRequired.Length; i++)
        {
            if (itemOrderIsImportant)
            {
                if (itemSlots[i].currentItem.itemData == itemsRequired[i])
                {
                    total += 1;
                }
            }
            else
            {
                if (RequiredItemIsInAnySlot(itemsRequired[i]))
                {
                    total += 1;
                }
            }
        }
        return total;
    }


    /// <summary>
    /// Compares ItemData with ==, so it is a match on the same asset rather than on equal contents.
    /// </summary>
    bool RequiredItemIsInAnySlot(ItemData itemData)
    {
        for(int i = 0; i < itemSlots.Length; i++)
        {
            if(itemSlots[i].currentItem.itemData == itemData)
            {
                return true;
            }
        }
        return false;
    }

    void ShowItemIdentifiedOverlay()
    {
        // Runs before EmptyAllSlots, while each slot still holds its item.
        for(int i = 0; i < itemSlots.Length; i++)
        {
            PlayerData.currentSave.OnItemIdentified(itemSlots[i].currentItem);
            itemSlots[i].currentItem.ApplyLabelUpdates();
        }
        SoundManager.PlaySingle(SoundManager.Instance.sfx.itemIdentified);

        OnExitedItemIdentified();
    }

    void OnExitedItemIdentified()
    {
        EmptyAllSlots();
        AnimateOut();
        // AnimateOut only starts the animation, so listeners run before the object is destroyed.
        onUsedCorrectItem?.Invoke();
    }

    public void EmptyAllSlots()
    {
        for(int i = 0; i < itemSlots.Length; i++)
        {
            itemSlots[i].Empty();
        }
    }

    public void AnimateOut()
    {
        // The panel is destroyed once every slot animation has finished.
        SimpleAnimation.AnimateGroupOut(itemSlotAnims, () => 
        { 
            Destroy(gameObject);
        });
    }
}
