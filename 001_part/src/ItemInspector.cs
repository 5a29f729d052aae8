/*
 * Opens an item for close inspection on right-click or a left double-click, and on a gamepad
 * middle press sends it back where it was. Starting inspection stops any drag, turns off dragging
 * and mouse interaction, and publishes the item through a shared runtime reference that
 * beingInspected compares against. A map item instead switches to Explore mode when no map event
 * is active. OnFinishedInspecting turns the components back on and raises onExitInspect.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ItemInspector : MonoBehaviour, IPointerDownHandler, IPointerClickHandler, IDragHandler
{
    [SerializeField] private RuntimeItemReference currentlyInspectedItem;
    /// <summary>
    /// True only while the shared reference holds this exact item.
    /// </summary>
    public bool beingInspected => currentlyInspectedItem.data != null && currentlyInspectedItem.data == item;

    [SerializeField] private Item item;
    [SerializeField] private ItemDragger itemDragger;
    [SerializeField] private MouseInteractionHandler mouseInteractionHandler;
    public delegate void OnExitInspect();
    public OnExitInspect onExitInspect;

    private MapEvent cached_mapEvent;
    private ModeTracker cached_modeTracker;
    private Map cached_map;

    /// <summary>
    /// wasDragging is cleared on each pointer down and set by any drag, telling OnPointerClick
    /// whether this press moved the item. lastDragEndTime starts at -1, so the first click is never
    /// blocked.
    /// </summary>
    private bool wasDragging = false;
    private float lastDragEndTime = -1f;
    private float dragCooldown = 0.4f;

    private void Start()
    {
        if (item.itemData is MapItemData) 
        { 
            if (cached_mapEvent == null)
                cached_mapEvent = FindObjectOfType<MapEvent>();
            if (cached_modeTracker == null)
                cached_modeTracker = FindObjectOfType<ModeTracker>();
            if (cached_map == null)
                cached_map = item.GetComponentInChildren<Map>(true);
        }
    }
    
    public void OnDrag(PointerEventData eventData)
    {
        wasDragging = true;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // A click that ends a drag stamps the time and then fails the cooldown check below.
        // Example: a drag released at 10.0 s blocks double-clicks until 10.4 s.
        if (wasDragging)
            lastDragEndTime = Time.unscaledTime;

        if (beingInspected || item.beingReturned)
            return;

        if (Time.unscaledTime - lastDragEndTime < dragCooldown) 
            return;  // too soon after drag, likely just a release
        
        if (eventData.button == PointerEventData.InputButton.Left && eventData.clickCount > 1) 
        {
            StartInspect();
        }
    }
    
    public void OnPointerDown(PointerEventData eventData)
    {
        wasDragging = false;

        if (beingInspected || item.beingReturned)
            return;

        if (eventData.button == PointerEventData.InputButton.Right)
        {
            StartInspect();
            return;
        }
        if (eventData.button == PointerEventData.InputButton.Middle) 
        {
            // Middle press returns the item only in Default mode with the gamepad scheme, when it
            // has a previous location, is not being dragged, and is not on a shelf or in a drawer.
            if (ModeTracker.ModeIs(Mode.Default) && InputManager.currentControlScheme == ControlScheme.gamepadScheme && item.returnablePrevLocation != null && itemDragger.isDragging == false && item.currentLocation is Shelf == false && item.currentLocation is Drawer == false)
            {
                item.RemoveFromCurrentLocation(updateVisualsImmediately: true, updateScaleImmediately: true);
                item.ReturnToWhereItWas(true, true, false, true);
            }
        }
    }

    public void StartInspect(bool setScaleInstantly = false)
    {
        if (CanInspect() == false)
            return;

        Debug.Log("Start inspecting " + this.name);

        itemDragger.StopDragging();

        if (item.itemData is MapItemData) 
        {
            if (cached_mapEvent == null)
                cached_mapEvent = FindObjectOfType<MapEvent>();
            // With no map event active, the map opens Explore mode on its Map child and skips
            // normal inspection. During a map event, the narration line is queued and the map is
            // inspected like any other item.
            if (cached_mapEvent.eventIsActive == false) 
            {
                if (cached_modeTracker == null)
                    cached_modeTracker = FindObjectOfType<ModeTracker>();
                if (cached_map == null)
                    cached_map = item.GetComponentInChildren<Map>(true);

                cached_modeTracker.SetMode(Mode.Explore, cached_map);
                return;
            }
            else 
            {
                NarrationHandler.AddNarration(LocalizationHandler.GetLocalizedString((item.itemData as MapItemData).narration_AlreadyExploring));
            }
        }

        // Recorded before RemoveFromCurrentLocation, while currentLocation still holds the item's
        // place.
        item.SetTempPrevLocation(item.currentLocation, item.transform.localPosition);
        item.RemoveFromCurrentLocation(true, false, false);
        item.visualsUpdater.OnStartInspecting(setScaleInstantly);
        itemDragger.enabled = false; 
        mouseInteractionHandler.enabled = false;
        // Setting the shared reference makes beingInspected true, which blocks further inspect or
        // return input here and auto-slotting in ItemAutoSlotAdder.
        currentlyInspectedItem.Set(item);
    }

    private bool CanInspect()
    {
        if (ModeTracker.ModeIs(Mode.Explore) && item.itemData is MapItemData) 
            return false; //can only hold one map (related stuff) at a time in explore mode
        
        return true;
    }

    public void OnFinishedInspecting()
    {
        itemDragger.enabled = true;
        mouseInteractionHandler.enabled = true;
        onExitInspect?.Invoke();
    }
}
