/*
 * Asks for one required item, or a choice of two, checks the item placed in a slot and reports the
 * result. InitChoice or Init fills in the requirements and labels, then PostInit shows the panel,
 * plays its entry and unlocks the slot. Putting an item in the slot reveals the use button.
 * Clicking it checks the first requirement, then the second. On success the panel records the
 * identification and shows an ItemIdentified overlay or skips it; on failure it narrates a hint
 * and empties the slot. A success clears both requirements so the panel deactivates after
 * animating out, and callers are told through onUsedCorrectItem or onUsedIncorrectItem.
 */
using System;
using UnityEngine;
using UnityEngine.Localization;
using UnityEngine.UI;

public class ItemRequiredPanel : MonoBehaviour
{
    public ItemSlot itemSlot;

    public Button button_UseItem;
    public ItemRequiredLabel label1;
    public ItemRequiredLabel label2;
    public AnimationGroup mainEnterAnims;
    public AnimationGroup buttonEnterAnims;
    
    ItemRequiredEvent itemRequired1;
    ItemRequiredEvent itemRequired2;
    
    [SerializeField] private LocalizedString narration_WrongItem;
    
    public Action<ItemData> onUsedCorrectItem;
    public Action onUsedIncorrectItem;
    
    Transform overlayContainer;
    BackgroundBlurSetter backgroundBlur;

    ItemData itemUsed;

    public void InitChoice(Transform _overlayContainer, BackgroundBlurSetter _backgroundBlur, ItemChoiceEvent itemChoice)
    {
        itemRequired1 = itemChoice.itemA;
        itemRequired2 = itemChoice.itemB;
        
        // SetLabel reads nameGiven and the item name, so both requirements must be non-null here;
        // a name not yet given shows as ???.
        SetLabel(label1, itemRequired1);
        SetLabel(label2, itemRequired2);
        
        PostInit(_overlayContainer, _backgroundBlur);
    }
    
    public void Init(Transform _overlayContainer, BackgroundBlurSetter _backgroundBlur, ItemRequiredEvent itemRequiredEvent)
    {
        itemRequired1 = itemRequiredEvent;
        itemRequired2 = null;
        
        SetLabel(label1, itemRequired1);
        
        PostInit(_overlayContainer, _backgroundBlur);
    }

    void PostInit(Transform _overlayContainer, BackgroundBlurSetter _backgroundBlur)
    {
        // A second requirement whose name has not been given stays hidden, even though it still
        // counts in the choice.
        label1.gameObject.SetActive(itemRequired1 != null);
        label2.gameObject.SetActive(itemRequired2 != null);

        if (itemRequired2 != null && !itemRequired2.nameGiven)
        {
            label2.gameObject.SetActive(false);
        }
        
        backgroundBlur = _backgroundBlur;
        overlayContainer = _overlayContainer;
        
        button_UseItem.gameObject.SetActive(false);
        
        gameObject.SetActive(true);
        
        // Cancelling first lets the entry animation start over each time the panel is set up.
        mainEnterAnims.Cancel();
        mainEnterAnims.AnimateIn();
        
        itemSlot.Unlock();
    }

    /// <summary>
    /// This is true only when both requirements exist and name different items; the else branch is
    /// reached with one of them null and so returns false.
    /// </summary>
    public bool IsChoice()
    {
        if (itemRequired1 != null && itemRequired2 != null)
        {
            if (itemRequired1.item == itemRequired2.item)
            {
                return false;
            }
            
            return true;
        }
        else
        {
            return itemRequired1 != null && itemRequired2 != null;
        }
    }

    public ItemRequiredEvent GetItemRequired1()
    {
        return itemRequired1;
    }
    
    public ItemRequiredEvent GetItemRequired2()
    {
        return itemRequired2;
    }

    void SetLabel(ItemRequiredLabel label, ItemRequiredEvent itemRequired)
    {
        label.SetText(itemRequired.nameGiven ? itemRequired.item.itemName.GetLocalizedString() : "???");
    }
    
    void OnEnable()
    {
        itemSlot.onAddedItem += OnItemAddedToSlot;
        itemSlot.onRemovedItem += OnItemRemovedFromSlot;
        
        button_UseItem.onClick.AddListener(OnClickUseItem);
        
        // The appear sound plays whenever the panel is enabled with a requirement set, and
        // PostInit sets one before activating the panel.
        if (itemRequired1 != null)
        {
            SoundManager.PlaySingle(SoundManager.Instance.sfx.itemRequiredAppear, 1f);
        }
    }
    
    
    void OnDisable()
    {
        itemSlot.onAddedItem -= OnItemAddedToSlot;
        itemSlot.onRemovedItem -= OnItemRemovedFromSlot;
        
        button_UseItem.onClick.RemoveListener(OnClickUseItem);
    }

    void OnItemAddedToSlot(bool addingFromStart)
    {
        button_UseItem.gameObject.SetActive(true);
        
        buttonEnterAnims.AnimateIn();
        
        SoundManager.PlaySingle(SoundManager.Instance.sfx.putDown_ItemSlot);
        SoundManager.PlaySingle(SoundManager.Instance.sfx.buttonAppear, 0.3f);
    }

    void OnItemRemovedFromSlot()
    {
        // The button is deactivated only after its exit animation has finished.
        buttonEnterAnims.AnimateOut(HideButton);
    }

    void HideButton()
    {
        button_UseItem.gameObject.SetActive(false);
    }

    void OnClickUseItem()
    {
        if (!itemSlot.currentItem.itemData.itemName.IsEmpty)
        {
            Debug.Log("Attempting to use " + itemSlot.currentItem.itemData.itemName.GetLocalizedString() + ", requires " + itemRequired1.item.itemName.GetLocalizedString());
        }
        
        // The first requirement is checked first, so an item that passes both is identified as
        // itemRequired1.
        if (itemRequired1.PassesCheck(itemSlot.currentItem.itemData))
        {
            Debug.Log("Correct item used");
            OnSuccessfulIdentification(itemRequired1);
        }
        else if (itemRequired2 != null && itemRequired2.PassesCheck(itemSlot.currentItem.itemData))
        {
            Debug.Log("Correct item used (item 2)");
            OnSuccessfulIdentification(itemRequired2);
        }
        else
        {
            Debug.Log("Incorrect item");
            onUsedIncorrectItem?.Invoke();
            
            // The hint is shown before the slot is emptied, because it reads the slot's current
            // item.
            ShowWrongItemHint();
            itemSlot.Empty();
        }
    }

    void ShowWrongItemHint()
    {
        // An item that matches RightItem for either requirement can carry its own hint. That hint
        // is narrated when it is set and not blank; otherwise the generic wrong-item narration is
        // used.
        bool rightItemButWrongTriggersHint =
            itemRequired1.RightItem(itemSlot.currentItem.itemData)
                || itemRequired2 != null && itemRequired2.RightItem(itemSlot.currentItem.itemData);
        
        if (rightItemButWrongTriggersHint)
        {
            if (itemSlot.currentItem.itemData.rightItemButWrongTriggersHint != null)
            {
                string text =
                    LocalizationHandler.GetLocalizedStringWhichIsAllowedToBeEmpty(itemSlot.currentItem.itemData
                        .rightItemButWrongTriggersHint);

                if (!string.IsNullOrWhiteSpace(text))
                {
                    NarrationHandler.AddNarration(text, true);

                    return;
                }
            }
        }
        
        NarrationHandler.AddNarration(LocalizationHandler.GetLocalizedString(narration_WrongItem), true);
    }

    [SerializeField] ItemIdentified itemIdentifiedPrefab;

    void OnSuccessfulIdentification(ItemRequiredEvent itemRequiredEvent)
    {
        // With blockSavingAsIdentified set, the identification is not saved and the item's labels
        // are not updated.
        if (!itemRequiredEvent.blockSavingAsIdentified)
        {
            PlayerData.currentSave.OnItemIdentified(itemSlot.currentItem);
            itemSlot.currentItem.ApplyLabelUpdates();
        }

        // The item is kept here because the slot is emptied before onUsedCorrectItem is invoked.
        itemUsed = itemSlot.currentItem.itemData;
        
        // Clearing the requirements is what lets OnAnimatedOut deactivate the panel.
        itemRequired1 = null;
        itemRequired2 = null;

        if (itemRequiredEvent.hideSuccessPopup)
        {
            SoundManager.PlaySingle(SoundManager.Instance.sfx.itemIdentified);
            // Without the popup, the exit steps run at once; otherwise they run when the overlay
            // raises onExited.
            OnExitedItemIdentified();
        }
        else
        {
            ShowItemIdentifiedOverlay(itemSlot.currentItem.itemData);
        }
    }

    void ShowItemIdentifiedOverlay(ItemData item)
    {
        ItemIdentified itemIdentifiedOverlay = Instantiate(itemIdentifiedPrefab, overlayContainer);
        itemIdentifiedOverlay.transform.localPosition = new Vector3(0, 0, 50);
            
        itemIdentifiedOverlay.Init(backgroundBlur, item);
        itemIdentifiedOverlay.onExited += OnExitedItemIdentified;
    }

    void OnExitedItemIdentified()
    {
        // The slot is emptied, and then locked by AnimateOut, before listeners hear of the
        // success.
        itemSlot.Empty();
        AnimateOut();

        onUsedCorrectItem?.Invoke(itemUsed);
    }

    public void AnimateOut()
    {
        itemSlot.Lock();
        mainEnterAnims.AnimateOut(OnAnimatedOut);
    }

    void OnAnimatedOut()
    {
        // When AnimateOut is called from outside while a requirement is still set, the panel stays
        // active after animating out.
        if (itemRequired1 == null)
        {
            gameObject.SetActive(false);
        }
    }
}
