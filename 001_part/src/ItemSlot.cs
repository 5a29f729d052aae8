using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// A location holding at most one item, with its appearance greyed or hidden while the slot is
/// occupied.
/// </summary>
public class ItemSlot : ItemLocation
{
    public bool enlarge;
    public bool hideSlotWhenOccupied;
    public GameObject visibleElements;
    public RectTransform[] visibleElementsIndividual;
    /// <summary>
    /// A dragged item over the slot jumps to its resting place instead of following the pointer.
    /// </summary>
    public bool snapToSlot = true;
    [SerializeField] private StorageType storageType = StorageType.PlatformItemSlot;

    /// <summary>
    /// Raised with addingFromStart once an item is in the slot.
    /// </summary>
    public event Action<bool> onAddedItem;
    public event Action onRemovedItem;

    public Item currentItem
    {
        get; private set;
    }

    public bool isOccupied
    {
        get
        {
            return currentItem != null;
        }
    }

    /// <summary>
    /// Only colours are reset, and only when the slot is empty, so an occupied slot keeps its grey.
    /// </summary>
    public void ResetVisible()
    {
        if (currentItem == null)
        {
            for (int i = 0; i < visibleElementsIndividual.Length; i++)
            {
                LeanTween.cancel(visibleElementsIndividual[i]);
                LeanTween.color(visibleElementsIndividual[i], Color.white, 0.1f);
            }
        }
    }

    public override void AddItem(Item item, bool instant = false, bool reshuffleItems = true, bool addingFromStart = false)
    {
        // A slot keeps one item; the old one is released first so its visuals reset before the new
        // item is taken.
        if (currentItem != null)
        {
            ReleaseCurrentPlant();
        }

        currentItem = item;

        // reparent plant to this
        ReparentToThisLocation(item);
        item.OnAddedToLocation(this);
        item.itemMover.MoveLocal(GetItemRestingLocalPos(item), true, instant, instant ? MovementType.NoSound : MovementType.Standard);

        if (!instant)
        {
            float scale = 1.1f;
            // Scales to 110% and back once over 0.1 s each way, as feedback.
            LeanTween.scale(gameObject, new Vector3(scale, scale, scale), 0.1f).setLoopPingPong(1);
        }

        for (int i = 0; i < visibleElementsIndividual.Length; i++)
        {
            LeanTween.cancel(visibleElementsIndividual[i]);
            LeanTween.color(visibleElementsIndividual[i], Color.gray, 0.3f);
        }

        if (hideSlotWhenOccupied)
        {
            visibleElements.SetActive(false);
        }

        onAddedItem?.Invoke(addingFromStart);
    }

    public override void RemoveItem(Item item, bool updateVisualsImmediately, bool updateScaleImmediately, bool bypassSavingCurrentLocationAsPrevLocation)
    {
        if (item != currentItem) return;

        ReleaseCurrentPlant();
        item.OnRemovedFromLocation(this, updateVisualsImmediately, updateScaleImmediately, bypassSavingCurrentLocationAsPrevLocation);
        onRemovedItem?.Invoke();
    }

    /// <summary>
    /// Gives the item back: it leaves the slot, which is not kept as its place to return to, and
    /// goes back to where it was before.
    /// </summary>
    public void Empty()
    {
        Item item = currentItem;
        if (item == null) return;

        item.RemoveFromCurrentLocation(true, true, true);
        item.ReturnToWhereItWas(true, true, false);
    }

    public void ReleaseCurrentPlant()
    {
        if (currentItem != null)
        {
            if (hideSlotWhenOccupied)
            {
                visibleElements.SetActive(true);
            }


            currentItem = null;


            for (int i = 0; i < visibleElementsIndividual.Length; i++)
            {
                LeanTween.cancel(visibleElementsIndividual[i]);
                LeanTween.color(visibleElementsIndividual[i], Color.white, 0.5f);
            }
        }
    }

    /// <summary>
    /// The slot's centre; an item on a platform stands with its foot on it.
    /// </summary>
    public Vector3 GetItemRestingLocalPos(Item item)
    {
        if (storageType == StorageType.PlatformItemSlot)
        {
            return new Vector3(0f, -item.visualsUpdater.footYPos, 0f);
        }
        return Vector3.zero;
    }

    public override void ReparentToThisLocation(Item item)
    {
        item.transform.SetParent(transform, true);
    }

    public override bool CanAddItem(ItemData itemData, bool addingFromStart = false)
    {
        return !isOccupied && (addingFromStart || !isLocked);
    }

    public override bool CanSaveAsPrevLocation()
    {
        return true;
    }

    public override float GetItemXRotation(ItemData itemData)
    {
        return 0f;
    }

    public override float GetItemZRotation()
    {
        return 0f;
    }

    public override float GetItemScale(ItemData itemData)
    {
        return itemData.smallScale;
    }

    public override StorageType GetStorageType()
    {
        return storageType;
    }

    public override float GetDarkness()
    {
        return 0f;
    }
}
