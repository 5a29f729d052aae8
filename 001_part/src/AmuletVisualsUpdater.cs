/*
 * Moves an amulet's shelf visual between a hanging pendulum and its resting pose. Init
 * instantiates the pendulum prefab, records onShelf's local rest pose, hangs onShelf under the
 * pendulum's secondary container and hides the pendulum. Each location update puts onShelf back at
 * the rest pose under this transform and hides the pendulum. OnFinishedMoving hangs it again only
 * when the final location's storage type is Shelf, sizing the string from that shelf. Secondary
 * PendulumMotion components are enabled everywhere except drawers and flat surfaces.
 */
using UnityEngine;

public class AmuletVisualsUpdater : ItemVisualsUpdater
{
    public GameObject onShelf;
    public RectTransform stringAttachPoint;
    public GameObject pendulumPrefab;
    GameObject pendulum;
    PendulumLengthHandler pendulumLengthHandler;
    PendulumMotion[] secondaryPendulums;
    
    Quaternion initialOnShelfRotation;
    Vector3 initialOnShelfPos;

    public override void Init()
    {
        // Init can be called more than once, and this guard stops a later call from instantiating
        // a second pendulum or recording an already moved pose as the rest pose.
        if (initialised)
        {
            return;
        }

        base.Init();
        
        // These are collected before the pendulum is instantiated, so any PendulumMotion on the
        // new pendulum is not among them.
        secondaryPendulums = GetComponentsInChildren<PendulumMotion>();
        
        pendulum = Instantiate(pendulumPrefab, transform);
        pendulumLengthHandler = pendulum.GetComponent<PendulumLengthHandler>();
        
        // The rest pose is recorded before reparenting, so it is local to this transform, where
        // onShelf returns whenever the item leaves a shelf.
        initialOnShelfRotation = onShelf.transform.localRotation;
        initialOnShelfPos = onShelf.transform.localPosition;
        
        onShelf.transform.SetParent(pendulumLengthHandler.secondaryPendulumContainer);

        // Negating the attach point's offset puts the string attach point on the container's
        // origin.
        onShelf.transform.localPosition = -stringAttachPoint.localPosition;
        
        pendulum.SetActive(false);
    }

    void Start()
    {
        if (itemData != null)
        {
            pendulumLengthHandler.UpdateKnotVisibility(itemData as PendantItemData);
        }
    }

    public override void UpdateVisualBasedOnLocation(ItemLocation location, bool updateScaleImmediately, bool beforeAddingToLocation)
    {
        base.UpdateVisualBasedOnLocation(location, updateScaleImmediately, beforeAddingToLocation);
        
            if (!beforeAddingToLocation && location != null)
            {
                StorageType storageType = location.GetStorageType();
            }
            
            pendulum.SetActive(false); //should really be false regardless
            onShelf.transform.SetParent(transform);
            
            onShelf.transform.localRotation = initialOnShelfRotation;
            onShelf.transform.localPosition = initialOnShelfPos;
        
        SetSecondaryPendulumsActiveBasedOnLocation(location);
    }

    void SetSecondaryPendulumsActiveBasedOnLocation(ItemLocation location)
    {
        for (int i = 0; i < secondaryPendulums.Length; i++)
        {
            secondaryPendulums[i].enabled = LocationAllowsSecondaryPendulums(location);
        }
    }

    bool LocationAllowsSecondaryPendulums(ItemLocation location)
    {
        // Casting with as gives null for other location types, so only drawers and flat surfaces
        // switch the secondary swing off; a null location keeps it on.
        if (location as Drawer || location as FlatSurface)
        {
            return false;
        }

        return true;
    }

    public override void OnFinishedMoving(ItemLocation location)
    {
        base.OnFinishedMoving(location);
        
        if (location != null)
        {
            if (location.GetStorageType() == StorageType.Shelf)
            {
                onShelf.transform.SetParent(pendulumLengthHandler.secondaryPendulumContainer);

                onShelf.transform.localRotation = initialOnShelfRotation;
                onShelf.transform.localPosition = -stringAttachPoint.localPosition;

                pendulum.SetActive(true);

                Shelf shelf = location as Shelf;
            
                // The string length is in local units: half the local height, minus the attach
                // point's height, plus the shelf's string length divided by the y scale. For
                // example, 200, 40, 60 and a scale of 2 give 100 - 40 + 30 = 90.
                float length = localHeight * 0.5f - stringAttachPoint.localPosition.y + (shelf.GetStringLength(height) / transform.localScale.y);
                pendulumLengthHandler.SetLength(length, stringAttachPoint.rect.width);

                pendulumLengthHandler.transform.localPosition =
                    new Vector2(0, length - 144f + stringAttachPoint.localPosition.y);
            }
        }
    }
}
