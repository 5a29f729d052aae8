/*
 * Reveals hidden objects when the player draws a circle gesture while dragging the parent item,
 * and records this in the save as named triggers. Gesture tracking runs only during a drag, and
 * only until those triggers are set. On Start, a save that already has the triggers shows the
 * objects and jumps the animations to their end.
 */
using UnityEngine;

public class ItemGestureTracker : MonoBehaviour
{
    [SerializeField] private CircleGestureDetector gestureDetector;
    [SerializeField] private GameObject[] objectsToActivate;
    [SerializeField] private AnimationGroup animations;
    [SerializeField] private NamedTrigger[] triggersToSet;

    private ItemDragger itemDragger;

    private void OnEnable() 
    {
        // The dragger is looked up on the first enable and reused on later ones.
        if (itemDragger == null)
            itemDragger = GetComponentInParent<ItemDragger>();
        itemDragger.onStartedDragging += OnStartedDragging;
        itemDragger.onStoppedDragging += OnStoppedDragging;
        gestureDetector.onGestureDetected += OnGestureDetected;
    }

    private void OnDisable()
    {
        itemDragger.onStartedDragging -= OnStartedDragging;
        itemDragger.onStoppedDragging -= OnStoppedDragging;
        gestureDetector.onGestureDetected -= OnGestureDetected;
    }

    private void Start()
    {
        PlayerData save = PlayerData.currentSave;
        bool gestureAlreadyPerformed = save.TriggersSet(triggersToSet);
        Utilities.SetObjectsActive(objectsToActivate, gestureAlreadyPerformed);
        if (gestureAlreadyPerformed)
            animations.GoToEnd();
    }

    private void OnStartedDragging()
    {
        // Once the triggers are saved, dragging no longer starts tracking.
        if (PlayerData.currentSave.TriggersSet(triggersToSet) == false) 
            gestureDetector.StartTracking();
    }

    private void OnStoppedDragging()
    {
        gestureDetector.StopTracking();
    }

    private void OnGestureDetected()
    {
        Utilities.SetObjectsActive(objectsToActivate, true);
        animations.AnimateIn();

        // Saving the triggers here is what makes later Starts and drags treat the gesture as done.
        PlayerData.currentSave.SetNamedTriggers(triggersToSet);

        SoundManager.PlaySingle(SoundManager.Instance.sfx.etherealKeyDing, 0.5f, false);
        SoundManager.PlaySingle(SoundManager.Instance.sfx.etherealKeyAppear, 0.5f, false);
        SoundManager.PlaySingle(SoundManager.Instance.sfx.etherealKeyAppear2, 0.5f, false);
    }
}
