/*
 * Ties an item's visual updates to its OpenCloseAnimator so the item can be open only on a
 * FlatSurface or a null location. Moving to any other location disables opening and closes the
 * item, and the base visual update waits until the close reports back. While that close runs,
 * width and height report the size of the object for the destination location rather than the
 * current one.
 */
using UnityEngine;

public class OpenableItemVisualsUpdater : ItemVisualsUpdater
{
    [SerializeField]
    OpenCloseAnimator openCloseAnimator;
    bool waitingForAnim = false;
    ItemLocation futureLocation, currentLocation;
    public override float width
    {
        get
        {
            if (waitingForAnim)
            {
                RectTransform rt = GetObjectAtLocation(futureLocation).GetComponent<RectTransform>();
                // The destination object's rect width times its own x scale times
                // currentItemScale; for example, a 200-wide rect at scale 0.5 with an item scale
                // of 2 reports 200.
                return rt.rect.width * rt.localScale.x * currentItemScale;
            }
            return base.width;
        }
    }
    public override float height
    {
        get
        {
            if (waitingForAnim)
            {
                RectTransform rt = GetObjectAtLocation(futureLocation).GetComponent<RectTransform>();
                return rt.rect.height * rt.localScale.y * currentItemScale;
            }
            return base.height;
        }
    }
    public override void UpdateVisualBasedOnLocation(ItemLocation location, bool updateScaleImmediately, bool beforeAddingToLocation)
    {
        currentLocation = location;
        if (location != null && !(location is FlatSurface))
        {
            // Location is not flat, must close item first
            openCloseAnimator.DisableOpening();
            UpdateScaleAndRotation(location, updateScaleImmediately);
            // When beforeAddingToLocation is true, no close happens and the base update is not
            // called for this non-flat location; only scale and rotation are updated.
            if (!beforeAddingToLocation)
            {
                // Close item if currently open
                waitingForAnim = true;
                futureLocation = location;
                // Store whether previously open
                // If true, after finishing closing, re-open the item once the transition completes.
                openCloseAnimator.wasOpen = openCloseAnimator.isOpen;
                // Close animation only
                openCloseAnimator.Close(
                    () =>
                    {
                        OnClosed(location, updateScaleImmediately, beforeAddingToLocation);
                    }, true, location.ignoreCloseAnims);
            }
        }
        else
        {
            // Can open item
            openCloseAnimator.EnableOpening();
            base.UpdateVisualBasedOnLocation(location, updateScaleImmediately, beforeAddingToLocation);
        }
    }
    public override void OnStartInspecting(bool setScaleInstantly)
    {
        base.OnStartInspecting(setScaleInstantly);
        if (openCloseAnimator.wasOpen)
        {
            openCloseAnimator.Open();
        }
    }
    void OnClosed(ItemLocation location, bool updateScaleImmediately, bool beforeAddingToLocation)
    {
        waitingForAnim = false;
        // Handles a newer move made while the close was running: only the most recent location
        // passed to UpdateVisualBasedOnLocation gets the base update.
        if (location == currentLocation)
        {
            base.UpdateVisualBasedOnLocation(location, updateScaleImmediately, beforeAddingToLocation);
        }
    }
}
