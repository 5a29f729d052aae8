/*
 * Lets the player press a gameplay input to send the item under the cursor straight into whichever
 * item slot is active, instead of dragging it there. A singleton instance subscribes to that input
 * while enabled. On each press it checks the item, picks the active slot by a fixed priority
 * across the character event, map event and ending panels, moves the item in, and jumps the
 * virtual cursor onto the slot. SlotAvailable gives other code the same slot check without moving
 * anything.
 */
using UnityEngine;
using UnityEngine.InputSystem;

public class ItemAutoSlotAdder : MonoBehaviour
{

    [SerializeField] private SoftwareCursor softwareCursor;
    [SerializeField] private CharacterEvent characterEvent;
    [SerializeField] private MapEvent mapEvent;
    [SerializeField] private ItemRequiredPanel endingItemRequiredPanel;
    [SerializeField] private EndingHandler endingHandler;
    [SerializeField] private CameraMover cameraMover;

    public static ItemAutoSlotAdder Instance { get; private set; }

    private void Awake() 
    {
        if (Instance != null && Instance != this)
        {
            // A second copy destroys only this component, not its GameObject, and leaves the
            // existing Instance in place.
            Destroy(this);
            return;
        }
        Instance = this;
    }

    private void OnEnable() 
    {
        InputManager.controls.Gameplay.AddItemToSlot.performed += OnPressedAddToSlot;
    }

    private void OnDisable() 
    {
        InputManager.controls.Gameplay.AddItemToSlot.performed -= OnPressedAddToSlot;
    }

    private void OnPressedAddToSlot(InputAction.CallbackContext context)
    {
        Item item = GetItemUnderCursor();
        if (item == null)
            return;

        if (item.itemInspector.beingInspected)
            return;

        // Items in a locked location stay where they are; items with no location pass this check.
        if (item.currentLocation != null && item.currentLocation.IsLocked)
            return;

        ItemSlot slot = GetActiveSlot();

        if (slot != null && slot.CanAddItem(item.itemData))
        {
            if (item.currentLocation != null)
                item.RemoveFromCurrentLocation();
            slot.AddItem(item, true);

            // The camera is switched instantly to Shop so the slot's world position converts to
            // the screen point it has in that mode. The original mode is then restored and
            // SetCameraMode(Shop) is called, so the cursor lands where the slot will be once that
            // change completes.
            CameraMode originalCamMode = CameraMover.currentCameraMode;
            cameraMover.SetCameraModeInstant(CameraMode.Shop);
            softwareCursor.MoveVirtualMouse(Utilities.WorldToScreenPos(slot.transform.position));
            cameraMover.SetCameraModeInstant(originalCamMode);
            cameraMover.SetCameraMode(CameraMode.Shop);
        }
    }

    private Item GetItemUnderCursor() 
    {
        return Utilities.GetFirstItemUnderMouse<Item>();
    }

    private ItemSlot GetActiveSlot()
    {
        // Order sets priority: a character event slot wins over a map event slot, then the ending
        // panel's own slot, then the next free slot from the ending handler's panel. Null is
        // returned when none of these applies.
        if (characterEvent.slotIsActive)
            return characterEvent.itemRequiredPanel.itemSlot;
        if (mapEvent.slotIsActive)
            return mapEvent.itemRequiredPanel.itemSlot;
        if (endingItemRequiredPanel.isActiveAndEnabled)
            return endingItemRequiredPanel.itemSlot;
        if (endingHandler.itemsRequiredPanel != null)
            return endingHandler.itemsRequiredPanel.GetNextFreeSlot();
        

        return null;
    }

    public bool SlotAvailable(Item item)
    {
        ItemSlot activeSlot = GetActiveSlot();

        if (activeSlot != null && activeSlot.CanAddItem(item.itemData))
            return true;

        return false;
    }
}
