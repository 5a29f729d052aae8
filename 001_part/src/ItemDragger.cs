/*
 * Lets the player drag an item with the left mouse button and drop it onto item locations.
 * OnBeginDrag starts a drag that removes the item from its location, reparents it under the
 * scene's DragContainer, and starts the pickup and looping drag sounds. Update then moves the item
 * each frame, picking the location under the pointer, setting the grab or no-entry cursor, and
 * snapping onto slots that accept it. OnEndDrag or entering settings calls StopDragging, which
 * hands the last hovered location to the item and fades out the drag loop; the start and stop
 * events let other components follow along.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityUtils;
using Random = UnityEngine.Random;

public class ItemDragger : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler, IPointerDownHandler
{
    [SerializeField] private GameEvent onBeginDraggingItem;
    [SerializeField] private GameEvent onStopDraggingItem;
    private Item item;

    public event Action onStartedDragging;
    public event Action onStoppedDragging;

    /// <summary>
    /// Offset from the pointer to the item, captured on pointer down, so the item keeps the point
    /// where it was grabbed instead of centring on the cursor.
    /// </summary>
    private Vector2 positionOffset;

    /// <summary>
    /// Item scale when the drag began; GetPosition scales positionOffset by current/start scale so
    /// the grip point shrinks or grows with the item.
    /// </summary>
    private float startScale;

    public bool isDragging { get; private set; }

    private Vector3 prevLocalPos;
    private Transform prevParent;
    private Transform dragContainer;

    /// <summary>
    /// The hovered location this frame and the one seen when visuals were last refreshed; comparing
    /// the two avoids refreshing visuals every frame.
    /// </summary>
    private ItemLocation overItemLocation; 
    private ItemLocation prevOverItemLocation; 

    private AmbientLoopSource dragLoop;
    /// <summary>
    /// Local position at the previous frame, used to measure movement that drives the drag loop
    /// volume.
    /// </summary>
    private Vector2 lastPosForVolumeSetting;

    private void Awake()
    {
        item = GetComponent<Item>();
        DragContainer container = FindObjectOfType<DragContainer>();
        if (container != null)
            dragContainer = container.transform;
    }

    private void OnEnable()
    {
        SettingsManager.onEnterSettings += OnEnterSettings;
    }

    private void OnDisable() 
    {
        SettingsManager.onEnterSettings -= OnEnterSettings;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        // Example: an item at (2,1) and a pointer at (1.5,1) give an offset of (0.5,0).
        if (eventData.button == PointerEventData.InputButton.Left)
            positionOffset = (Vector2)transform.position - Utilities.InputPos(0);
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        if (eventData.button != PointerEventData.InputButton.Left)
            return;
        
        StartDragging();
    }  

    public void OnDrag(PointerEventData eventData)
    {

    }

    private void Update() 
    {
        Drag();
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        StopDragging();
    }

    /// <summary>
    /// Opening settings ends any drag in progress and releases the grab cursor.
    /// </summary>
    private void OnEnterSettings()
    {
        StopDragging();
        CursorManager.StopGrabbing();
    }

    private void StartDragging()
    {
        // Map items can't be picked up in Explore mode; returning here leaves isDragging false, so
        // Drag and StopDragging do nothing.
        if (item.itemData.itemType == ItemType.Map && ModeTracker.currentMode == Mode.Explore)
            return;

        prevLocalPos = transform.localPosition;
        prevParent = transform.parent;
        isDragging = true;

        // Cancels any running tweens on the item, such as an ItemMover move, so they don't pull
        // against the drag; startScale is read after that.
        LeanTween.cancel(gameObject);
        startScale = item.visualsUpdater.currentItemScale;

        overItemLocation = null;
        prevOverItemLocation = null;

        // do not play sfx when picking up off portal
        if (item.currentLocation is Portal)
            { }
        else if (item.currentLocation is Shelf && (item.currentLocation is Counter) == false && item.itemData.itemType == ItemType.Pendant)
            SoundManager.PlayRandomWithPitch(SoundManager.Instance.sfx.putDown_Pendant, 1, Random.Range(0.9f, 1.1f));
        else if (item.itemData.itemType == ItemType.Card || item.itemData.itemType == ItemType.Pendant || item.itemData.itemType == ItemType.Candle || item.itemData.itemType == ItemType.Plant) 
        {
            // Cards, pendants, candles and plants get the hard-object sound, and plants add a
            // plant sound on top; item types not listed in these branches play nothing.
            SoundManager.PlayRandomWithPitch(SoundManager.Instance.sfx.pickUp_HardObject, 1.5f, Random.Range(0.9f, 1.1f));
            if (item.itemData.itemType == ItemType.Plant)
                SoundManager.PlayRandomWithPitch(SoundManager.Instance.sfx.pickUp_Plant, 1, Random.Range(0.9f, 1.1f));
        }
        else if (item.itemData.itemType == ItemType.Paper || item.itemData.itemType == ItemType.Map)
            SoundManager.PlayRandomWithPitch(SoundManager.Instance.sfx.pickUp_Paper, 1, Random.Range(0.9f, 1.1f));

        // Removal comes after the sound choice because the branches above read currentLocation.
        item.RemoveFromCurrentLocation();
        item.OnStartedDragging();

        if (dragContainer != null) 
        {
            // worldPositionStays true keeps the item where it is on screen while it moves under
            // the container; with no container in the scene the item keeps its parent.
            transform.SetParent(dragContainer, true);
        }

        if (dragLoop == null && item.itemData.dragSFX != null) 
        {
            lastPosForVolumeSetting = transform.localPosition;
            // The loop starts at a random point in the clip so repeated drags don't begin
            // identically. Volume starts at 0.2 and is then driven by movement in Drag.
            dragLoop = SoundManager.PlayAmbientSFXLoop(item.itemData.dragSFX, defaultVolume: 0.2f, defaultTime: Random.Range(0, item.itemData.dragSFX.length));
        }

        onBeginDraggingItem.Raise();
        onStartedDragging?.Invoke();
    }
    
   
    private void Drag()
    {
        if (!isDragging)
            return;

        // Topmost location under the mouse, skipping any that LocationShouldBeIngored rejects.
        overItemLocation = Utilities.GetFirstItemUnderMouse<ItemLocation>(LocationShouldBeIngored);

        if ((overItemLocation is ItemSlot) == false) //look for a potential slot over the location that may not have raycast block, skip if it is a slot
        { 
            // GetPosition here uses the raycast result just found, so the probed point is where
            // the item would sit for that location.
            ItemLocation locationToPotentiallyReplace = Utilities.GetFirstItemAtPosition<ItemLocation>(GetPosition(), LocationShouldBeIngored);
            if (locationToPotentiallyReplace is ItemSlot)
                overItemLocation = locationToPotentiallyReplace;
        }
        
        //cursor setting
        if (overItemLocation != null && overItemLocation.CanAddItem(item.itemData))
        { 
            // Grab is called only when the cursor isn't already the full grab hand, so it is set
            // once rather than every frame.
            if (CursorManager.currentCursorType != CursorType.GrabHandFull)
                CursorManager.Grab();
        }
        else if (CursorManager.currentCursorType != CursorType.NoEntry) 
        { 
            CursorManager.SetCursor(CursorType.NoEntry);
        }

        transform.position = GetPosition();

        if (dragLoop != null) 
        {
            // Example: moving 0.3 local units in a frame targets volume 0.3, and at 60 fps the
            // lerp factor is about 0.033, so volume eases about 3% of the way there each frame.
            // Any move of 1 unit or more targets full volume, and standing still fades it toward
            // 0.
            float moveMag = Vector2.Distance(transform.localPosition, lastPosForVolumeSetting); // how much the object has been move from last frame
            float prevVolume = dragLoop.audioSource.volume;
            float newVolume = Mathf.Clamp01(moveMag); // use magnitude to determine audio target volume
            SoundManager.SetAmbientVolume(Mathf.Lerp(prevVolume, newVolume, Mathf.Clamp01(Time.deltaTime * 2f)), dragLoop);
            lastPosForVolumeSetting = transform.localPosition;
        }
    }

    private Vector3 GetPosition()
    {
        Vector3 posToReturn;

        // Snapping and visual updates apply only when over nothing or over a location that accepts
        // the item. A refusing location leaves prevOverItemLocation unchanged, and the item just
        // follows the pointer.
        if (overItemLocation == null || overItemLocation.CanAddItem(item.itemData))
        {
            if (overItemLocation != prevOverItemLocation) 
            {
                // Visuals change only when the hovered location changes, previewing the look for
                // that location (or none) with a gradual scale change.
                item.visualsUpdater.UpdateVisualBasedOnLocation(overItemLocation, updateScaleImmediately: false, beforeAddingToLocation: true);
            }
            prevOverItemLocation = overItemLocation;



            if (overItemLocation != null && overItemLocation is ItemSlot) 
            {
                ItemSlot slot = overItemLocation as ItemSlot;
                if (slot.snapToSlot) 
                {
                    // Snapping slots hold the item at the slot's resting position for it,
                    // converted to world space, regardless of where the pointer is.
                    posToReturn = slot.transform.TransformPoint(slot.GetItemRestingLocalPos(item));
                    return posToReturn;
                }
            }
        }
        // Example: offset (0.5,0), start scale 1 and current scale 0.5 place the item at the
        // pointer plus (0.25,0).
        posToReturn = Utilities.InputPos(0) + positionOffset * (item.visualsUpdater.currentItemScale / startScale);
        return posToReturn;
    }

    //likelihood that raycasters rendered before points to the location you are trying to drag to               
    private bool LocationShouldBeIngored(ItemLocation location, int index, List<RaycastResult> results)
    {
        //if any raycasters rendered before the location are not items at all (e.g. UI wall raycasters), then ignore it
        for (int i = 1; i < index; i++) // 0 is the location itself, so skip that
        {
            // Hits on the location's own children count as part of the location, not as something
            // covering it.
            if (results[i].gameObject.transform.IsChildOf(location.transform))
                continue;
            if (results[i].gameObject.GetComponentInParent<Item>() == null)
                return true;
        }

        if (location.transform.IsChildOf(this.transform)) //ignore regardless if you are over child of item you are dragging
            return true;

        return false;
    }

    public void StopDragging()
    {
        // Makes repeated calls no-ops, so OnEndDrag, entering settings and
        // ItemInspector.StartInspect can all call this.
        if (isDragging)
        {
            isDragging = false;

            // The item receives the location hovered on the last Update, which may be null or one
            // that refuses the item.
            item.OnStoppedDragging(overItemLocation);

            onStopDraggingItem.Raise();
            onStoppedDragging?.Invoke();

            if (dragLoop != null) 
            {
                // Fades out over the item's configured time and clears the field so the next drag
                // starts a fresh loop.
                SoundManager.StopSFXLoop(dragLoop, item.itemData.dragSFXFadeOutTime);
                dragLoop = null;
            }
        }
    }
}
