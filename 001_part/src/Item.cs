/*
 * Wraps one game item: it spawns the item's visual prefab from its data, tracks which ItemLocation
 * holds it and where it came from, and writes those placements into the current save. Start builds
 * the rest of the item once: an optional thaumic field, first ownership in the save, placement
 * into a parent location, and a small in-scene label plus a large hover label on the canvas. A
 * finished drag goes through OnStoppedDragging, which either adds the item to the location under
 * it or sends it back through ReturnToWhereItWas. Locations report back through OnAddedToLocation
 * and OnRemovedFromLocation, and nothing is written to the save until MarkReadyToSave has run.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class Item : MonoBehaviour
{
    /// <summary>
    /// Gap in world units kept between the item's edge and the large label in ConstrainLabel.
    /// </summary>
    private const float itemVerticalLabelGap = 0.1f;

    [SerializeField] private ThaumicFieldPrefabs thaumicFieldPrefabs;

    [SerializeField] private GameObject verticalLabelContainerPrefab;
    [SerializeField] private Label labelPrefab;
    private Label smallLabel;
    private Label largeLabel;

    [SerializeField] private ItemData _itemData;
    private ItemData loadedItemData;
    public ItemData itemData { get => _itemData; }
    /// <summary>
    /// Serialized so the spawned visual stays linked to this wrapper; itemTransform dereferences
    /// it, so it needs SetItemData or a stored reference first.
    /// </summary>
    [SerializeField, HideInInspector] private GameObject itemObj;
    public Transform itemTransform { get => itemObj.transform; }
    /// <summary>
    /// Only the first assignment takes effect: once item data exists the call returns, so the
    /// prefab is never spawned twice. The prefab is spawned as a child at this position, and the
    /// visuals updater is wired before the item is registered in the list.
    /// </summary>
    public void SetItemData(ItemData newItemData)
    {
        if (itemData != null) return;
        _itemData = newItemData;
        itemObj = Instantiate(newItemData.prefab, this.transform.position, Quaternion.identity, this.transform);
        name = "ItemWrapper_" + itemData.name;
        FindVisualsUpdater();
        ItemListHandler.AddItemToList(this);
    }

    public RectTransform footprint;
    public ItemMover itemMover;
    public ItemDragger itemDragger;
    public ItemInspector itemInspector;
    [SerializeField] private ItemClickDetector itemClickDetector;
    [SerializeField] private ItemHoverOver itemHoverOver;

    /// <summary>
    /// Location history: prevLocation and prevSlot are recorded on removal, tempPrevLocation is set
    /// from outside and used up on return, and the returnable pair ignores FlatSurface locations.
    /// </summary>
    public ItemLocation currentLocation { get; private set; }
    public ItemLocation prevLocation { get; private set; }
    public ItemSlot prevSlot { get; private set; }
    public Vector3 prevPos { get; private set; }
    public ItemLocation tempPrevLocation { get; private set; }
    public Vector3 tempPrevPos { get; private set; }

    public ItemLocation returnablePrevLocation { get; private set; }
    public Vector3 returnablePrevPos { get; private set; }

    public ItemVisualsUpdater visualsUpdater { get; private set; }
    /// <summary>
    /// True from ReturnToLocation until the item arrives; it is cleared on drag start, on arrival
    /// and when any move finishes.
    /// </summary>
    public bool beingReturned { get; private set; } = false;

    private LabelContainer labelContainer;
    private TargetFollower labelTargetFollower;

    public event Action<float> onLocationDarknessChanged;
    public static event Action<Item> onFoundItemBook;

    /// <summary>
    /// Gate for UpdateSaveData, opened by first ownership in Start or by LoadSaveData.
    /// </summary>
    private bool isReadyToSave = false;
    /// <summary>
    /// Destination of the latest ReturnToLocation, matched in OnReachedPrevPos.
    /// </summary>
    private ItemLocation returnedToLocation;

    /// <summary>
    /// Looked up lazily in GetWeight; while none is found, the lookup repeats on every call.
    /// </summary>
    private WeightGainer weightGainer;


    // Portal
    private GameObject portalMovementContainer;


    private void Awake() 
    {
        Init();
    }

    /// <summary>
    /// Does nothing until itemObj exists, so Awake only wires visuals for wrappers that already
    /// hold a spawned prefab.
    /// </summary>
    public void Init()
    {
        FindVisualsUpdater();
    }

    /// <summary>
    /// The ItemVisualsUpdater must sit on the prefab's root object, because GetComponent does not
    /// search children.
    /// </summary>
    private void FindVisualsUpdater()
    {
        if (itemObj != null)
        {
            visualsUpdater = itemObj.GetComponent<ItemVisualsUpdater>();
            visualsUpdater.Init();
            visualsUpdater.SetItemData(this, itemData);
        }
    }

    /// <summary>
    /// Subscriptions here are undone one for one in OnDisable, so a disabled item gets no clicks,
    /// hovers or move callbacks.
    /// </summary>
    private void OnEnable()
    {
        ItemListHandler.AddItemToList(this);
        itemMover.onFinishedMoving += OnFinishedMoving;
        itemClickDetector.onMouseDown += BringToFront;
        itemInspector.onExitInspect += OnExitInspect;
        itemHoverOver.onMouseOver += OnHoverOver;
        itemHoverOver.onMouseExit += OnHoverExit;
    }

    private void OnDisable()
    {
        ItemListHandler.RemoveItemFromList(this);
        itemMover.onFinishedMoving -= OnFinishedMoving;
        itemClickDetector.onMouseDown -= BringToFront;
        itemInspector.onExitInspect -= OnExitInspect;
        itemHoverOver.onMouseOver -= OnHoverOver;
        itemHoverOver.onMouseExit -= OnHoverExit;
    }

    private void Start()
    {
        // Spawns the field under visualsUpdater.thaumicFieldPosition when that anchor exists, and
        // under the item otherwise.
        if (itemData.thaumicField != ThaumicFieldType.None)
        {
            Transform thaumicFieldTransform = transform;
            if (visualsUpdater.thaumicFieldPosition != null) thaumicFieldTransform = visualsUpdater.thaumicFieldPosition;
            ThaumicField thaumicField = Instantiate(thaumicFieldPrefabs.GetThaumicFieldPrefab(itemData.thaumicField), thaumicFieldTransform);
            // Instantiate with a parent keeps the prefab's local offset, so the offset is zeroed
            // only when a dedicated anchor is used.
            if (visualsUpdater.thaumicFieldPosition != null) thaumicField.transform.localPosition = Vector3.zero;
            thaumicField.Play();
            thaumicField.SetRotation(itemData.thaumicFieldRotation);
            thaumicField.SetIntensity(itemData.thaumicFieldIntensity);
        }



        // First assignment of Item data
        if (!PlayerData.currentSave.ItemIsOwned(itemData) && !PlayerData.currentSave.ItemHasBeenUsed(itemData))
        {
            PlayerData.currentSave.AddItem(itemData.ID, transform.localPosition);
            MarkReadyToSave();
        }



        // Place into assigned Item location in scene, if any 
        if (currentLocation == null)
        {
            // Finds a location the item was placed under in the scene; this runs only if nothing
            // has assigned a location yet.
            ItemLocation itemLocation = GetComponentInParent<ItemLocation>();
            if (itemLocation != null)
            {
                // An item placed under an occupied slot goes to the central shelf instead.
                if (itemLocation != null && LocationIsOccupiedSlot(itemLocation)) FindObjectOfType<ItemGiver>().AddToCentralShelf(this);
                else
                {
                    itemLocation.AddItem(this, true, true, true);
                    // Any darkness other than exactly 1 marks the item as found, the same rule
                    // OnDarknessChanged uses.
                    if (itemLocation.GetDarkness() != 1) PlayerData.currentSave.FindItem(itemData.ID);
                }
            }
        }



        // The small label lives in the item's hierarchy and the large one on the canvas; hovering
        // swaps between them.
        if (itemData.canHaveLabel)
        {
            AnimationGroup labelAnimGroup = null;
            Transform labelTransform = transform;
            bool shouldReplaceLabelTransform = false;
           
            labelContainer = GetComponentInChildren<LabelContainer>(true);

            // When no container exists, one is spawned under the visual, and the visuals updater
            // is told to reposition it.
            if (labelContainer == null) // Clean item setup, no label container included
            {
                Instantiate(verticalLabelContainerPrefab, itemObj.transform);
                labelContainer = GetComponentInChildren<LabelContainer>(true);
                shouldReplaceLabelTransform = true;
            }

            if (labelContainer != null)
            {
                labelAnimGroup = labelContainer.GetComponent<AnimationGroup>();
                labelTransform = labelContainer.actualContainer.transform;
            }

            smallLabel = Instantiate(labelPrefab, labelTransform);
            smallLabel.name = "SmallLabel_" + itemData.name;
            // The small label is drawn at 0.4 scale; OnHoverOver copies this scale to the large
            // label before enlarging it.
            smallLabel.transform.localScale = Vector3.one * 0.4f;
            smallLabel.SetItemData(itemData);
            if (labelAnimGroup != null) smallLabel.SetExtraEnlargeAnimations(labelAnimGroup);
            visualsUpdater.SetLabel(smallLabel, labelContainer, shouldReplaceLabelTransform, currentLocation);

            // The label is parented to the Canvas above the item's parent, so the item needs a
            // parent with a Canvas ancestor.
            largeLabel = Instantiate(labelPrefab, transform.parent.GetComponentInParent<Canvas>().transform);
            largeLabel.name = "LargeLabel_" + itemData.name;
            largeLabel.SetItemData(itemData);
            largeLabel.DisplayOnTop();
            labelTargetFollower = largeLabel.gameObject.AddComponent<TargetFollower>();
            labelTargetFollower.smoothMovement = true;
            // This starting offset sits below the item by half its height plus 0.2, and
            // ConstrainLabel replaces it every frame.
            labelTargetFollower.SetTarget(this.transform, new Vector2(0, -visualsUpdater.worldHeight * 0.5f - 0.2f));
            largeLabel.gameObject.SetActive(false);
        }

        ItemDataSetup();
    }

    /// <summary>
    /// A letter needs a Letter on the prefab root, and a map gets this item set and registers
    /// itself. A book also raises the static onFoundItemBook, but only if an ItemBook component
    /// exists somewhere below.
    /// </summary>
    private void ItemDataSetup()
    {
        if (itemData is LetterItemData)
        {
            itemObj.GetComponent<Letter>().Init(itemData as LetterItemData);
        }
        else if (itemData is MapItemData)
        {
            Map map = itemObj.GetComponentInChildren<Map>(true);
            map.SetItem(this);
            map.RegisterSelf();
        }

        if (itemData.itemType == ItemType.Book && GetComponentInChildren<ItemBook>(true) != null) onFoundItemBook?.Invoke(this);
    }

    /// <summary>
    /// Darkness exactly 1 leaves the found state unchanged, but listeners are told about every
    /// change.
    /// </summary>
    public void OnDarknessChanged(float darkness)
    {
        if (darkness != 1) PlayerData.currentSave.FindItem(itemData.ID);
        onLocationDarknessChanged?.Invoke(darkness);
    }

    private void OnExitInspect() => ApplyLabelUpdates();
    /// <summary>
    /// Checks only smallLabel, since Start creates both labels together.
    /// </summary>
    public void ApplyLabelUpdates()
    {
        if (smallLabel != null)
        {
            smallLabel.UpdateVisuals();
            largeLabel.UpdateVisuals();
        }
    }

    private void Update()
    {
        ConstrainLabel();
    }

    /// <summary>
    /// Places the large label above or below the item and keeps it inside the camera view. The two
    /// default offsets measure how far the label's pivot sits from its visual centre, and
    /// defaultVerticalOffset is the centre-to-centre distance at which the label just clears the
    /// item.
    /// </summary>
    private void ConstrainLabel()
    {
        if (largeLabel != null)
        {
            Rect largeLabelRect = largeLabel.visualWorldRect;
            Vector3 rightEdge = Camera.main.ViewportToWorldPoint(Vector3.one);
            Vector3 leftEdge = Camera.main.ViewportToWorldPoint(Vector3.zero);

            float xOffset = 0;
            // Runs every frame so the label follows viewport changes and item moves.
            float defaultYOffset = largeLabel.transform.position.y - (largeLabelRect.yMin + (largeLabelRect.height * 0.5f));
            float defaultVerticalOffset = (visualsUpdater.worldHeight + largeLabelRect.height) * 0.5f + itemVerticalLabelGap;
            float defaultHorizontalOffset = largeLabel.transform.position.x - (largeLabelRect.xMin + (largeLabelRect.width * 0.5f));

            Vector2 newDisplacement = new Vector2(defaultHorizontalOffset, defaultVerticalOffset + defaultYOffset);

            Vector3 posWithDefaultOffset = transform.position - (Vector3)newDisplacement;

            // This works out to the item's x minus half the label width: the label's left edge
            // when centred on the item. Example: item x -9, width 4, view left edge -10 gives -11,
            // so x shifts right by 1.
            float leftEdgeDistance = posWithDefaultOffset.x + defaultHorizontalOffset - largeLabelRect.width * 0.5f;
            if (leftEdgeDistance < leftEdge.x)
            {
                newDisplacement.x = defaultHorizontalOffset + (leftEdge.x - leftEdgeDistance);
            }
            else
            {
                float rightEdgeDistance = posWithDefaultOffset.x + defaultHorizontalOffset + largeLabelRect.width * 0.5f;
                if (rightEdgeDistance > rightEdge.x)
                {
                    newDisplacement.x = defaultHorizontalOffset + (rightEdge.x - rightEdgeDistance);
                }
            }

            // Bottom of the label if placed below: item y minus defaultVerticalOffset minus half
            // its height. Example: item height 2 and label height 1 give an offset of 1.6, so at
            // item y -4 with the view bottom at -5 this is -6.1, and the label flips above.
            float bottomEdgeDistance = posWithDefaultOffset.y + defaultYOffset - largeLabelRect.height * 0.5f;

            if (bottomEdgeDistance < leftEdge.y)
            {
                newDisplacement.y = defaultYOffset + defaultVerticalOffset;
                labelTargetFollower.SetTarget(transform, newDisplacement);
            }
            else
            {
                newDisplacement.y = defaultYOffset - defaultVerticalOffset;
                labelTargetFollower.SetTarget(transform, newDisplacement);
            }
        }
    }

    /// <summary>
    /// Swaps the small label for the large one in the same pose, so Enlarge animates from where the
    /// small label was. It only fires when the label has data and the large label is not already
    /// showing.
    /// </summary>
    private void OnHoverOver()
    {
        if (smallLabel != null && smallLabel.labelHasData && !largeLabel.gameObject.activeInHierarchy)
        {
            smallLabel.gameObject.SetActive(false);

            largeLabel.transform.position = smallLabel.transform.position;
            largeLabel.transform.localScale = smallLabel.transform.localScale;
            largeLabel.transform.localRotation = smallLabel.transform.localRotation;

            largeLabel.gameObject.SetActive(true);
            largeLabel.Enlarge();
        }
    }

    /// <summary>
    /// Skipped while dragging so the label stays enlarged; OnStoppedDragging calls this again if
    /// the pointer has left by then.
    /// </summary>
    private void OnHoverExit()
    {
        if (smallLabel != null && !itemDragger.isDragging && largeLabel.gameObject.activeInHierarchy)
        {
            smallLabel.transform.position = largeLabel.transform.position;
            smallLabel.transform.localScale = largeLabel.transform.localScale;
            smallLabel.transform.localRotation = largeLabel.transform.localRotation;

            smallLabel.gameObject.SetActive(true);
            largeLabel.gameObject.SetActive(false);
            smallLabel.Shrink();
        }
    }

    /// <summary>
    /// Swaps back without the shrink animation and does nothing for items without labels.
    /// </summary>
    public void HideLargeLabel()
    {
        if (largeLabel == null) return;
        smallLabel.gameObject.SetActive(true);
        largeLabel.gameObject.SetActive(false);
    }


    /// <summary>
    /// Moves to the lowest sibling index held by any Item under the current location, so the item
    /// goes behind other items but not behind non-item children. Example: background 0, items at 1
    /// and 2, this at 3, so it moves to 1.
    /// </summary>
    public void SendToBack()
    {
        if (itemInspector.beingInspected) return;
        if (currentLocation == null) return;

        int siblingIndex = transform.GetSiblingIndex();
        foreach (Transform t in currentLocation.transform)
        {
            Item item = t.GetComponent<Item>();
            if (item != null)
            {
                int otherSiblingIndex = t.GetSiblingIndex();
                if (otherSiblingIndex < siblingIndex) siblingIndex = otherSiblingIndex;
            }
        }
        transform.SetSiblingIndex(siblingIndex);
    }

    /// <summary>
    /// Last sibling draws on top. Items being inspected, and maps in Explore mode, keep their
    /// order.
    /// </summary>
    public void BringToFront()
    {
        if (itemInspector.beingInspected) return;
        if (itemData.itemType == ItemType.Map && ModeTracker.currentMode == Mode.Explore) return;
        transform.SetAsLastSibling();
    }

    public void OnStartedDragging()
    {
        beingReturned = false;
    }

    public void OnStoppedDragging(ItemLocation overItemLocation)
    {
        Debug.Log("On stopped dragging " + gameObject.name + ", item location: " + overItemLocation);
        // A location that refuses this item's data counts the same as no location: the item goes
        // back with immediate visuals and scale and an animated move.
        if (overItemLocation != null && overItemLocation.CanAddItem(itemData))
        {
            overItemLocation.AddItem(this);
            // Saves as soon as the item is added; OnFinishedMoving saves again once the move
            // settles.
            UpdateSaveData();
        }
        else ReturnToWhereItWas(true, true, false);

        if (!itemHoverOver.mouseIsOver) OnHoverExit();
    }

    public void RemoveFromCurrentLocation()
    {
        RemoveFromCurrentLocation(true, true);
    }

    /// <summary>
    /// Removal goes through the location's own RemoveItem when the item has one. Otherwise the
    /// current location is simply cleared and the visuals refreshed.
    /// </summary>
    public void RemoveFromCurrentLocation(bool updateVisualsImmediately, bool updateScaleImmediately, bool bypassSavingCurrentLocationAsPrevLocation = false)
    {
        if (currentLocation != null)
        {
            currentLocation.RemoveItem(this, updateVisualsImmediately, updateScaleImmediately, bypassSavingCurrentLocationAsPrevLocation);
        }
        else SetCurrentLocation(null, updateVisualsImmediately, updateScaleImmediately);
    }

    public void OnAddedToLocation(ItemLocation itemLocation)
    {
        SetCurrentLocation(itemLocation, true, true);
    }

    /// <summary>
    /// History is kept only when the caller allows it and the location allows it. prevSlot is
    /// cleared for other locations so an old slot is not reused, then the location is cleared and
    /// the rotation reset.
    /// </summary>
    public void OnRemovedFromLocation(ItemLocation itemLocation, bool updateVisualsImmediately, bool updateScaleImmediately, bool bypassSavingCurrentLocationAsPrevLocation)
    {
        if (!bypassSavingCurrentLocationAsPrevLocation)
        {
            if (itemLocation is ItemSlot && itemLocation.CanSaveAsPrevLocation()) SetPrevSlot(itemLocation as ItemSlot);
            else prevSlot = null;

            if (itemLocation.CanSaveAsPrevLocation()) SetPrevLocation(itemLocation, transform.localPosition);
        }
        SetCurrentLocation(null, updateVisualsImmediately, updateScaleImmediately, true);
        transform.rotation = Quaternion.identity;
    }

    public void SetPrevSlot(ItemSlot itemSlot)
    {
        prevSlot = itemSlot;
    }

    /// <summary>
    /// A FlatSurface updates only prevLocation, so the returnable pair keeps the last location that
    /// was not a FlatSurface.
    /// </summary>
    public void SetPrevLocation(ItemLocation itemLocation, Vector3 localPosition)
    {
        prevLocation = itemLocation;
        prevPos = localPosition;
        
        if (itemLocation is FlatSurface) return;

        returnablePrevLocation = itemLocation;
        returnablePrevPos = localPosition;
    }

    public void SetTempPrevLocation(ItemLocation itemLocation, Vector3 localPosition)
    {
        tempPrevLocation = itemLocation;
        tempPrevPos = localPosition;
    }

    private void SetCurrentLocation(ItemLocation itemLocation, bool updateVisualsImmediately, bool updateScaleImmediately, bool beforeAddingToLocation = false)
    {
        currentLocation = itemLocation;
        if (updateVisualsImmediately) visualsUpdater.UpdateVisualBasedOnLocation(currentLocation, updateScaleImmediately, beforeAddingToLocation);
    }

    /// <summary>
    /// Fallback order: a free prevSlot, then tempPrevLocation, then the returnable location (only
    /// for button presses), then prevLocation. Example: an occupied prevSlot, no temp location and
    /// no button press send the item to prevLocation.
    /// </summary>
    public void ReturnToWhereItWas(bool updateVisualsImmediately, bool updateScaleImmediately, bool moveInstantly, bool returningWithButtonPress = false)
    {
        if (prevSlot != null && !prevSlot.isOccupied)
        {
            ReturnToLocation(prevSlot, prevSlot.GetItemRestingLocalPos(this), updateVisualsImmediately, updateScaleImmediately, moveInstantly);
            return;
        }
        else if (tempPrevLocation != null)
        {
            ReturnToLocation(tempPrevLocation, tempPrevPos, updateVisualsImmediately, updateScaleImmediately, moveInstantly);
            return;
        }
        else if (returnablePrevLocation != null & returningWithButtonPress)
        {
            ReturnToLocation(returnablePrevLocation, returnablePrevPos, updateVisualsImmediately, updateScaleImmediately, moveInstantly);
            return;
        }

        if (prevLocation != null) ReturnToLocation(prevLocation, prevPos, updateVisualsImmediately, updateScaleImmediately, moveInstantly);
    }

    /// <summary>
    /// An occupied slot or an inactive location sends the item to the central shelf, and no arrival
    /// callback happens. Otherwise the item is reparented at once and moved to its old local
    /// position, and OnReachedPrevPos adds it on arrival.
    /// </summary>
    private void ReturnToLocation(ItemLocation itemLocation, Vector3 itemPos, bool updateVisualsImmediately, bool updateScaleImmediately, bool moveInstantly = false)
    {
        if (LocationIsOccupiedSlot(itemLocation) || !itemLocation.isActiveAndEnabled)
        {
            FindObjectOfType<ItemGiver>().AddToCentralShelf(this);
            return;
        }

        returnedToLocation = itemLocation;
        beingReturned = true;



        itemLocation.ReparentToThisLocation(this);
        if (updateVisualsImmediately) visualsUpdater.UpdateVisualBasedOnLocation(itemLocation, updateScaleImmediately, true);
        itemMover.MoveLocal(itemPos, true, OnReachedPrevPos, moveInstantly, MovementType.Standard);
    }

    /// <summary>
    /// Adds the item to the location it was returning to and clears the history that was used, so a
    /// later return does not target it again.
    /// </summary>
    private void OnReachedPrevPos()
    {
        if (prevSlot != null && returnedToLocation == prevSlot)
        {
            prevSlot.AddItem(this);
            prevSlot = null;
            tempPrevLocation = null;
        }
        else if (tempPrevLocation != null)
        {
            tempPrevLocation.AddItem(this);
            tempPrevLocation = null;
        }
        else if (returnedToLocation != null) returnedToLocation.AddItem(this);

        beingReturned = false;
    }

    /// <summary>
    /// Reparents and saves only when the move ends in a location; a move without one only clears
    /// beingReturned.
    /// </summary>
    public void OnFinishedMoving(MovementType movementType)
    {
        if (currentLocation != null)
        {
            currentLocation.ReparentToThisLocation(this);
            visualsUpdater.OnFinishedMoving(currentLocation);
            UpdateSaveData();

            PlayPutDownSFX(movementType);
        }

        beingReturned = false;
    }

    /// <summary>
    /// Two independent choices: the item type can pick a sound, then the location type can add
    /// another. Example: a Plant put on a Shelf plays both putDown_Plant and putDown_HardObject.
    /// </summary>
    public void PlayPutDownSFX(MovementType movementType)
    {
        if (movementType == MovementType.NoSound) return;
        if (movementType == MovementType.Reshuffle) return;

        if (itemData.itemType == ItemType.Paper || itemData.itemType == ItemType.Map)
        {
            SoundManager.PlayRandomWithPitch(SoundManager.Instance.sfx.putDown_Paper, 1, UnityEngine.Random.Range(0.9f, 1.1f));
        }
        else if (itemData.itemType == ItemType.Candle)
        {
            SoundManager.PlayRandomWithPitch(SoundManager.Instance.sfx.putDown_SoftObject, 1, UnityEngine.Random.Range(0.9f, 1.1f));
        }
        else if (itemData.itemType == ItemType.Plant)
        {
            SoundManager.PlayRandomWithPitch(SoundManager.Instance.sfx.putDown_Plant, 1, UnityEngine.Random.Range(0.9f, 1.1f));
        }

        // Drawers play heavier sounds at a lower pitch of 0.4 to 0.6; Portal locations are
        // excluded from this branch.
        if (currentLocation is Drawer && !(currentLocation is Portal))
        {
            if (itemData.itemType == ItemType.Book)
            {
                SoundManager.PlaySingleWithPitch(SoundManager.Instance.sfx.bookDrop_OnDesk, 0.6f, UnityEngine.Random.Range(0.4f, 0.6f));
                return;
            }

            if (itemData.itemType == ItemType.Normal || itemData.itemType == ItemType.Pendant)
            {
                SoundManager.PlayRandomWithPitch(SoundManager.Instance.sfx.putDown_HardObject, 0.5f, UnityEngine.Random.Range(0.4f, 0.6f));
                return;
            }
        }
        else if (currentLocation is Shelf)
        {
            if (itemData.itemType == ItemType.Book)
            {
                SoundManager.PlaySingleWithPitch(SoundManager.Instance.sfx.bookDrop_OnShelf, 1, UnityEngine.Random.Range(0.9f, 1.1f));
                return;
            }

            if (itemData.itemType == ItemType.Normal || itemData.itemType == ItemType.Plant)
            {
                SoundManager.PlayRandomWithPitch(SoundManager.Instance.sfx.putDown_HardObject, 0.5f, UnityEngine.Random.Range(0.9f, 1.1f));
                return;
            }

            if (itemData.itemType == ItemType.Pendant)
            {
                // matters for ItemHolders that are a copy of shelf
                if (currentLocation is Counter)
                {
                    SoundManager.PlayRandomWithPitch(SoundManager.Instance.sfx.putDown_SoftObject, 1, UnityEngine.Random.Range(0.9f, 1.1f));
                }
                else
                {
                    SoundManager.PlayRandomWithPitch(SoundManager.Instance.sfx.putDown_Pendant, 1, UnityEngine.Random.Range(0.9f, 1.1f));
                }

                return;
            }
        }
        else if (currentLocation is FlatSurface)
        {
            if (itemData.itemType == ItemType.Book)
            {
                SoundManager.PlaySingleWithPitch(SoundManager.Instance.sfx.bookDrop_OnDesk, 0.6f, UnityEngine.Random.Range(0.7f, 1.1f));
                return;
            }

            if (itemData.itemType == ItemType.Normal || itemData.itemType == ItemType.Pendant || itemData.itemType == ItemType.Plant)
            {
                SoundManager.PlayRandomWithPitch(SoundManager.Instance.sfx.putDown_HardObject, 0.5f, UnityEngine.Random.Range(0.9f, 1.1f));
                return;
            }
        }
    }

    public void MarkReadyToSave() => isReadyToSave = true;
    /// <summary>
    /// Restores the current and previous locations from saved IDs looked up in dict_ItemLocations;
    /// an ID missing from the dictionary throws. A blank ID keeps the location the item already
    /// has, and saving is enabled at the end.
    /// </summary>
    public void LoadSaveData(Dictionary<string, ItemLocation> dict_ItemLocations)
    {
        SavedItem savedItem = PlayerData.currentSave.GetSavedItem(itemData);

        // Current location
        string locationID = savedItem.locationID;
        ItemLocation itemLoc = currentLocation;
        if (!string.IsNullOrWhiteSpace(locationID)) itemLoc = dict_ItemLocations[locationID];
        if (itemLoc != null)
        {
            if (itemLoc != currentLocation)
            {
                RemoveFromCurrentLocation();
                // An occupied target slot redirects the item to the central shelf and resets the
                // saved position to the origin.
                if (LocationIsOccupiedSlot(itemLoc))
                {
                    FindObjectOfType<ItemGiver>().AddToCentralShelf(this);
                    savedItem.localPos = new MyVec2(0, 0);
                }
                else itemLoc.AddItem(this, true, false, false);
            }
            // Moves without sound so loading does not play put-down effects; storage areas then
            // reshuffle to settle their contents.
            itemMover.MoveLocal(new Vector2(savedItem.localPos.x, savedItem.localPos.y), false, true, MovementType.NoSound);
            if (currentLocation is StorageArea)
            {
                (currentLocation as StorageArea).ReshufflePositions(true);
            }
        }


        // Prev location
        if (savedItem.prevLocalPos != null)
        {
            locationID = savedItem.prevLocationID;
            itemLoc = prevLocation;
            if (!string.IsNullOrWhiteSpace(locationID)) itemLoc = dict_ItemLocations[locationID];
            if (itemLoc != null)
            {
                prevLocation = itemLoc;
                prevPos = new Vector2(savedItem.prevLocalPos.x, savedItem.prevLocalPos.y);
            }
        }

        MarkReadyToSave();
    }

    public bool LocationIsOccupiedSlot(ItemLocation location)
    {
        if (location is ItemSlot && (location as ItemSlot).isOccupied) return true;
        return false;
    }

    /// <summary>
    /// Only locations with canSaveLocationHere are written, so an unsaveable one leaves the last
    /// saved values in place.
    /// </summary>
    public void UpdateSaveData()
    {
        if (!isReadyToSave) return;

        SavedItem savedItem = PlayerData.currentSave.GetSavedItem(itemData);
        if (savedItem == null) return;

        if (currentLocation != null && currentLocation.canSaveLocationHere)
        {
            savedItem.locationID = currentLocation.ID;
            savedItem.SetLocalPos(transform.localPosition);
        }

        if (prevLocation != null && prevLocation.canSaveLocationHere)
        {
            savedItem.prevLocationID = prevLocation.ID;
            savedItem.SetPrevLocalPos(prevPos);
        }
    }

    /// <summary>
    /// Own weight plus, recursively, the weight of each item in an occupied child slot, minus any
    /// weight gain. Example: 2 plus a held item of 1, minus a gain of 0.5, gives 2.5.
    /// </summary>
    public float GetWeight()
    {
        if (weightGainer == null) weightGainer = GetComponentInChildren<WeightGainer>();

        float result = _itemData.weight;

        ItemSlot[] slots = GetComponentsInChildren<ItemSlot>();
        for (int i = 0; i < slots.Length; i++)
        {
            result += slots[i].isOccupied ? slots[i].currentItem.GetWeight() : 0;
        }

        if (weightGainer != null) result -= weightGainer.weightGain;

        return result;
    }


























    /// <summary>
    /// Inserts a container between the item and its visuals and runs four endless ping-pong tweens
    /// with random ranges and durations, so items drift out of step with each other.
    /// </summary>
    public void StartPortalMovement()
    {
        portalMovementContainer = new GameObject("PortalMovement");
        portalMovementContainer.transform.SetParent(transform);
        ResetPortalMovementContainer();
        visualsUpdater.transform.SetParent(portalMovementContainer.transform);

        LeanTween.moveLocalX(portalMovementContainer, UnityEngine.Random.Range(25f, 35f), UnityEngine.Random.Range(1.8f, 2.2f)).setEase(LeanTweenType.easeInOutSine).setLoopPingPong();
        LeanTween.moveLocalY(portalMovementContainer, UnityEngine.Random.Range(15f, 25f), UnityEngine.Random.Range(2.8f, 3.2f)).setEase(LeanTweenType.easeInOutSine).setLoopPingPong();
        LeanTween.rotateZ(portalMovementContainer, UnityEngine.Random.Range(3.5f, 5.5f), UnityEngine.Random.Range(3.8f, 4.2f)).setEase(LeanTweenType.easeInOutSine).setLoopPingPong();
        LeanTween.scale(portalMovementContainer, Vector3.one * UnityEngine.Random.Range(1.1f, 1.3f), UnityEngine.Random.Range(2.8f, 3.2f)).setEase(LeanTweenType.easeInOutSine).setLoopPingPong();
    }

    private void ResetPortalMovementContainer()
    {
        portalMovementContainer.transform.localPosition = Vector3.zero;
        portalMovementContainer.transform.eulerAngles = Vector3.zero;
        portalMovementContainer.transform.localScale = Vector3.one;
    }

    /// <summary>
    /// The container is reset before the visuals leave it, so the default world-position-keeping
    /// SetParent returns them to their resting pose.
    /// </summary>
    public void StopPortalMovement()
    {
        ResetPortalMovementContainer();
        visualsUpdater.transform.SetParent(transform);
        Destroy(portalMovementContainer);
    }
}
