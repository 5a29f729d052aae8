/*
 * Switches an item between alternative visual child objects according to the storage location it
 * is in or over, or while it is inspected, and sets the item's scale and rotation to match. Init
 * maps storage types to visuals, deactivates every registered visual and caches each one's
 * starting Z rotation. SetVisualObject then activates one visual at a time and tweens its rotation
 * from the outgoing visual's angle. The size getters measure whichever registered visual is
 * active, falling back to rectTransform, which SetVisualObject points at the active visual.
 * Location and inspect updates read item and itemData, so SetItemData must come first.
 */
using System.Collections.Generic;
using UnityEngine;

public class ItemVisualsUpdater : MonoBehaviour
{
    [SerializeField] private RectTransform footprint;
    public Transform thaumicFieldPosition;
    [SerializeField] private GameObject defaultObject;
    [SerializeField] private GameObject inspectObject;
    [SerializeField] private List<StorageObject> storageObjects;
    [SerializeField] private GameObject[] toActivateOnInspect;
    /// <summary>
    /// RectTransforms of all registered visuals in registration order; the size getters return the
    /// first active one, so this order decides which is measured if several are active.
    /// </summary>
    List<RectTransform> visualRectTransforms;
    /// <summary>
    /// Each visual's Z rotation as authored, captured in Init before anything rotates it; it is the
    /// target angle whenever that visual is shown.
    /// </summary>
    Dictionary<GameObject, float> cachedZRotations;
    /// <summary>
    /// None and Inspect are always keys, possibly mapped to null; serialized storage objects add
    /// the rest, and a duplicate type among them, including None or Inspect, makes Add throw.
    /// </summary>
    Dictionary<StorageType, GameObject> objectDictionary;
    protected ItemData itemData;
    Item item;

    public RectTransform rectTransform { get; private set; }
    GameObject currentVisualObject;
    /// <summary>
    /// Returns the first active registered visual, or the current rectTransform when none is
    /// active.
    /// </summary>
    public RectTransform visualRectTransform
    {
        get
        {
            for (int i = 0; i < visualRectTransforms.Count; i++)
            {
                if (visualRectTransforms[i].gameObject.activeInHierarchy)
                    return visualRectTransforms[i];
            }
            return rectTransform;
        }
    }
    public float worldWidth
    {
        get
        {
            return rectTransform.GetWorldRect().width;
        }
    }
    public float worldHeight
    {
        get
        {
            return rectTransform.GetWorldRect().height;
        }
    }
    /// <summary>
    /// Scaled width of the active visual. Example: a visual 100 wide with local scale 0.5 at item
    /// scale 2 gives 100 × 0.5 × 2 = 100.
    /// </summary>
    public virtual float width
    {
        get
        {
            for (int i = 0; i < visualRectTransforms.Count; i++)
            {
                if (visualRectTransforms[i].gameObject.activeInHierarchy)
                    return visualRectTransforms[i].rect.width * visualRectTransforms[i].localScale.x * currentItemScale;
            }
            return rectTransform.rect.width * currentItemScale;
        }
    }
    /// <summary>
    /// Like width but without currentItemScale, so it stays the same while the item is scaled up or
    /// down.
    /// </summary>
    public float localWidth
    {
        get
        {
            for (int i = 0; i < visualRectTransforms.Count; i++)
            {
                if (visualRectTransforms[i].gameObject.activeInHierarchy)
                    return visualRectTransforms[i].rect.width * visualRectTransforms[i].localScale.x;
            }
            return rectTransform.rect.width * rectTransform.localScale.x;
        }
    }
    public virtual float height
    {
        get
        {
            for (int i = 0; i < visualRectTransforms.Count; i++)
            {
                if (visualRectTransforms[i].gameObject.activeInHierarchy)
                    return visualRectTransforms[i].rect.height * visualRectTransforms[i].localScale.y * currentItemScale;
            }
            return rectTransform.rect.height * currentItemScale;
        }
    }
    /// <summary>
    /// Local Y of the footprint's bottom edge, scaled by the item scale; with no footprint it is
    /// half the scaled height below the pivot. Example: footprint at y -40 with rect yMin -10 at
    /// scale 1.5 gives (-40 - 10) × 1.5 = -75.
    /// </summary>
    public float footYPos
    {
        get
        {
            if (footprint == null)
                return -0.5f * height;
            return (footprint.localPosition.y + footprint.rect.yMin) * currentItemScale;
        }
    }
    /// <summary>
    /// Same as footYPos without the item scale; the vertical label position is taken from this.
    /// </summary>
    public float unscaledFootYPos
    {
        get
        {
            if (footprint == null)
                return -0.5f * unscaledHeight;
            return footprint.localPosition.y + footprint.rect.yMin;
        }
    }
    public float localHeight
    {
        get
        {
            for (int i = 0; i < visualRectTransforms.Count; i++)
            {
                if (visualRectTransforms[i].gameObject.activeInHierarchy)
                    return visualRectTransforms[i].rect.height * visualRectTransforms[i].localScale.y;
            }
            return rectTransform.rect.height * rectTransform.localScale.y;
        }
    }
    public float unscaledHeight
    {
        get
        {
            for (int i = 0; i < visualRectTransforms.Count; i++)
            {
                if (visualRectTransforms[i].gameObject.activeInHierarchy)
                    return visualRectTransforms[i].rect.height;
            }
            return rectTransform.rect.height;
        }
    }
    /// <summary>
    /// Set by SetItemScale and TweenScale; during a tween it already holds the target value, so the
    /// size getters report the final size.
    /// </summary>
    public float currentItemScale { get; private set; } = 1;

    Label smallLabel;
    Label largeLabel;
    LabelContainer labelContainer;
    bool labelIsVerticalType;
    /// <summary>
    /// While true, SetItemScale does nothing, so a running tween is not overwritten;
    /// OnCompletedScale clears it.
    /// </summary>
    bool tweeningScale;

    protected bool initialised;

    public void SetItemData(Item item, ItemData itemData)
    {
        this.item = item;
        this.itemData = itemData;
    }
    /// <summary>
    /// Init is guarded by initialised, so it can also be called before Awake without running twice.
    /// </summary>
    protected virtual void Awake()
    {
        Init();
    }

    public virtual void Init()
    {
        // A second run would Add the None key again and throw, so the flag makes Init run only
        // once.
        if (initialised) return;

        rectTransform = GetComponent<RectTransform>();
        objectDictionary = new Dictionary<StorageType, GameObject>();
        objectDictionary.Add(StorageType.None, defaultObject);
        objectDictionary.Add(StorageType.Inspect, inspectObject);

        visualRectTransforms = new List<RectTransform>();
        cachedZRotations = new Dictionary<GameObject, float>();
        // Null visuals are skipped because InitialiseVisualObject dereferences them, but they stay
        // in the dictionary as null entries, which GetObject treats as missing.
        if (defaultObject != null)
            InitialiseVisualObject(defaultObject);
        if (inspectObject != null)
            InitialiseVisualObject(inspectObject);

        for (int i = 0; i < storageObjects.Count; i++)
        {
            objectDictionary.Add(storageObjects[i].storageType, storageObjects[i].obj);
            InitialiseVisualObject(storageObjects[i].obj);
        }

        // Activates the default visual and turns the inspect-only objects off.
        SetDefaultVisuals();

        // Includes inactive children, so each inspection area gets a distinct Z index in hierarchy
        // order.
        var areas = GetComponentsInChildren<InspectionArea>(true);
        for (int i = 0; i < areas.Length; i++)
            areas[i].SetZPos(i);

        initialised = true;
    }

    void InitialiseVisualObject(GameObject obj)
    {
        obj.SetActive(false);
        visualRectTransforms.Add(obj.GetComponent<RectTransform>());
        if (cachedZRotations.ContainsKey(obj) == false)
            cachedZRotations.Add(obj, obj.transform.localEulerAngles.z);
    }

    #region Label
    /// <summary>
    /// Stores the label and its container, then shows or hides them for the given location.
    /// </summary>
    public void SetLabel(Label label, LabelContainer labelContainer, bool labelIsVerticalType, ItemLocation location)
    {
        smallLabel = label;
        this.labelContainer = labelContainer;
        this.labelIsVerticalType = labelIsVerticalType;

        SetLabelVisibilityBasedOnLocation(location);
    }
    #endregion

    #region Scale and Rotation or Visuals management - Public
    /// <summary>
    /// The scale is set at once or tweened over 0.5 seconds; an instant set is ignored if a scale
    /// tween is still running.
    /// </summary>
    public virtual void OnStartInspecting(bool setScaleInstantly)
    {
        SetVisuals(StorageType.Inspect);
        if (setScaleInstantly)
            SetItemScale(itemData.inspectScale);
        else TweenScale(itemData.inspectScale);
    }
    public void OnFinishInspecting()
    {
        Utilities.SetObjectsActive(toActivateOnInspect, false);
    }
    public void UpdateVisualBasedOnLocation(ItemLocation location, bool updateScaleImmediately)
    {
        UpdateVisualBasedOnLocation(location, updateScaleImmediately, false);
    }

    /// <summary>
    /// Scale and rotation are applied before the visual is swapped, and the label is hidden until
    /// OnFinishedMoving re-evaluates it.
    /// </summary>
    public virtual void UpdateVisualBasedOnLocation(ItemLocation location, bool updateScaleImmediately, bool beforeAddingToLocation)
    {
        UpdateScaleAndRotation(location, updateScaleImmediately);
        SetVisualObject(GetObjectAtLocation(location), beforeAddingToLocation);
        UpdateLabelVisibility(false);
    }

    public virtual void OnFinishedMoving(ItemLocation location)
    {
        SetLabelVisibilityBasedOnLocation(location);
    }
    #endregion

    #region Scale and Rotation or Visuals management - Private
    void SetLabelVisibilityBasedOnLocation(ItemLocation location)
    {
        // A null location counts as None for the type, but the check below still hides the label
        // for it.
        StorageType storageType = location == null ? StorageType.None : location.GetStorageType();
        // The label shows only when the item is in a location whose type is None or Counter.
        bool active = location != null && (storageType == StorageType.None || storageType == StorageType.Counter);
        UpdateLabelVisibility(active);
    }

    void UpdateLabelVisibility(bool showLabel)
    {
        if (smallLabel != null)
        {
            // The container is shown only when the label also has data to display.
            labelContainer.gameObject.SetActive(showLabel && smallLabel.labelHasData);
            if (labelIsVerticalType)
            {
                var newPos = labelContainer.transform.localPosition;
                // A vertical label sits 20 units above the unscaled foot of the visual.
                newPos.y = unscaledFootYPos + 20;
                labelContainer.transform.localPosition = newPos;
            }
        }
    }

    void SetDefaultVisuals()
    {
        SetVisuals(StorageType.None);
    }

    void SetVisuals(StorageType storageType)
    {
        var chosenObject = GetObject(storageType);
        SetVisualObject(chosenObject, false);
        Utilities.SetObjectsActive(toActivateOnInspect, storageType == StorageType.Inspect);
    }
    /// <summary>
    /// The location's own visual is used only if the item can be added there or is already there;
    /// otherwise, for example when CanAddItem returns false for a location the item is not in, the
    /// default visual is used.
    /// </summary>
    protected GameObject GetObjectAtLocation(ItemLocation location)
    {
        if (location != null)
        {
            if (location.CanAddItem(itemData, false) || item.currentLocation == location)
                return GetObject(location.GetStorageType());
        }
        return defaultObject;
    }
    GameObject GetObject(StorageType storageType)
    {
        // A platform item slot shares the Counter visual.
        if (storageType == StorageType.PlatformItemSlot)
            storageType = StorageType.Counter;
        GameObject obj = null;
        if (objectDictionary.ContainsKey(storageType))
        {
            obj = objectDictionary[storageType];
            if (obj != null)
                return obj;
        }

        // Fallback chain: Counter, then Shelf, then None. Example: a PlatformItemSlot with no
        // Counter or Shelf visual resolves to the None entry, which may itself be null, and
        // SetVisualObject then does nothing.
        if (storageType == StorageType.Counter)
            return GetObject(StorageType.Shelf);
        else return objectDictionary[StorageType.None];
    }

    protected void UpdateScaleAndRotation(ItemLocation location, bool updateScaleImmediately)
    {
        // Unlike GetObjectAtLocation, already being at the location does not count here; only
        // CanAddItem selects the location's rotation and scale.
        if (location != null && location.CanAddItem(itemData, false))
        {
            SetItemXRotation(location.GetItemXRotation(itemData));
            SetItemZRotation(location.GetItemZRotation());
            if (updateScaleImmediately)
            {
                // While dragging, the item is shown 5% larger; for example, a location scale of
                // 0.8 becomes 0.84.
                if (item.itemDragger.isDragging)
                    SetItemScale(location.GetItemScale(itemData) * 1.05f);
                else SetItemScale(location.GetItemScale(itemData));
            }
        }
        else
        {
            // Locations that do not accept the item reset both rotations to 0 and use the item's
            // small scale.
            SetItemXRotation(0);
            SetItemZRotation(0);
            if (updateScaleImmediately)
            {
                if (item.itemDragger.isDragging)
                    SetItemScale(itemData.smallScale * 1.05f);
                else SetItemScale(itemData.smallScale);
            }
        }
    }
    /// <summary>
    /// Null means no visual is available, and the current one is left as it is.
    /// </summary>
    void SetVisualObject(GameObject obj, bool beforeAddingToLocation)
    {
        if (obj == null)
            return;

        var storageObjectVisualHandler = obj.GetComponent<StorageObjectVisualHandler>();
        if (storageObjectVisualHandler != null)
        {
            // Runs even when obj is already current, so its before- and after-adding state updates
            // on every call.
            storageObjectVisualHandler.SetVisual(beforeAddingToLocation);
        }

        // Re-showing the active visual returns here, so its rotation tween is not restarted.
        if (currentVisualObject == obj && currentVisualObject.activeInHierarchy) return;

        // The outgoing visual's angle, or 0 if none, becomes the incoming visual's starting angle.
        float localZRot = 0;
        if (currentVisualObject != null)
        {
            localZRot = currentVisualObject.transform.localEulerAngles.z;
            currentVisualObject.SetActive(false);
        }
        var localRot = obj.transform.localEulerAngles;
        // Every obj reaching here comes from the dictionary or defaultObject, and each non-null
        // one was registered in Init, so the key exists.
        var newLocalZRot = cachedZRotations[obj];
        // The new visual starts at the old angle and tweens over 0.3 seconds to its cached angle,
        // so the switch turns smoothly; with equal angles it snaps with no tween.
        if (newLocalZRot != localZRot)
        {
            localRot.z = localZRot;
            obj.transform.localEulerAngles = localRot;

            localRot.z = newLocalZRot;
            LeanTween.rotateLocal(obj, localRot, 0.3f).setEase(LeanTweenType.easeInOutCubic);
        }

        currentVisualObject = obj;
        obj.SetActive(true);
        // Repointing rectTransform makes the fallback size getters and worldWidth measure the
        // newly active visual.
        this.rectTransform = obj.GetComponent<RectTransform>();
    }
    void SetItemScale(float scale)
    {
        if (tweeningScale) return;

        currentItemScale = scale;
        transform.localScale = Vector3.one * scale;
    }
    /// <summary>
    /// Sets the target scale at once and blocks SetItemScale until the 0.5-second tween completes.
    /// </summary>
    public void TweenScale(float scale)
    {
        tweeningScale = true;
        currentItemScale = scale;
        LeanTween.scale(gameObject, Vector3.one * scale, 0.5f).
            setEase(LeanTweenType.easeOutCubic).setOnComplete(OnCompletedScale);
    }
    void OnCompletedScale()
    {
        tweeningScale = false;
    }
    /// <summary>
    /// Changes only the X Euler angle and keeps Y and Z.
    /// </summary>
    void SetItemXRotation(float rotation)
    {
        var rot = transform.localEulerAngles;
        rot.x = rotation;
        transform.localEulerAngles = rot;
    }
    void SetItemZRotation(float rotation)
    {
        var rot = transform.localEulerAngles;
        rot.z = rotation;
        transform.localEulerAngles = rot;
    }
    #endregion
}
