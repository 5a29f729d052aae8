/*
 * Shows one item up close, driven by the shared currentlyInspectedItem reference. Setting that
 * reference to a non-null item runs AddItem. AddItem returns any previous item, switches to
 * Inspect mode while remembering the mode it came from, reparents the item under inspectVisuals
 * and tweens it to the local origin. OnStartInspecting then shows the controls that suit the item
 * and plays the entry animations. ExitInspect reverses this: it returns the item, restores the
 * remembered mode, unblurs the background, animates out and clears the reference. The exiting flag
 * blocks repeated exits until the exit animations finish.
 */
using System;
using UnityEngine;

public class InspectorContainer : MonoBehaviour
{
    //Refs---------------------------------
    [SerializeField] private GameObject inspectVisuals;
    [SerializeField] private Inspect inspect;

    //Events-------------------------------
    [SerializeField] private GameEvent onStartedInspecting;

    //Data---------------------------------
    [SerializeField] private RuntimeItemReference currentlyInspectedItem;
    [SerializeField] private AnimationGroup animations; //animations to actually inspect item

    //Controls-----------------------------
    [SerializeField] private GameObject editLabelButton;
    [SerializeField] private GameObject closerInspectTools;
    [SerializeField] private GameObject dashedRing_WithLabel, dashedRing_WithoutLabel;

    //Misc---------------------------------
    [SerializeField] private BackgroundBlurSetter backgroundBlur;
    [SerializeField] private SimpleAnimation backgroundFadeAnim;
    [SerializeField] private ModeTracker modeTracker;
    [SerializeField] private Transform foreground;

    //Data
    private Item prevItem;
    /// <summary>
    /// Records the mode active before inspecting began. It is written only when entering from a
    /// non-Inspect mode, so switching items while already inspecting keeps the original mode for
    /// ExitInspect to restore.
    /// </summary>
    private Mode prevMode;
    /// <summary>
    /// True from ExitInspect until OnAnimatedOut. AddItem clears it too, so a new item can start
    /// being inspected while an exit is still animating.
    /// </summary>
    private bool exiting;

    public static event Action onEnteredOverlay;

    private void OnEnable()
    {
        currentlyInspectedItem.onValueChanged += OnInspectedItemChanged;
    }

    private void OnDisable()
    {
        currentlyInspectedItem.onValueChanged -= OnInspectedItemChanged;
    }

    private void OnInspectedItemChanged(Item item)
    {
        // A null value is expected, because ExitInspect sets the reference to null and that change
        // comes back through this handler.
        if (item == null)
        {
            Debug.Log("OnInspectedItemChanged - item set to null");
            return;
        }

        Debug.Log("OnInspectedItemChanged: " + item.itemData.name);
        AddItem(item);
    }

    //INSPECT ALL-----------------------------
    private void Start()
    {
        backgroundFadeAnim.gameObject.SetActive(false);
        closerInspectTools.SetActive(false);
        inspectVisuals.SetActive(false);
    }

    private void OnStartInspecting()
    {
        editLabelButton.SetActive(currentlyInspectedItem.data.itemData.canHaveLabel);

        // The two ring variants take opposite values from canHaveLabel, so exactly one of them is
        // shown.
        dashedRing_WithLabel.SetActive(currentlyInspectedItem.data.itemData.canHaveLabel);
        dashedRing_WithoutLabel.SetActive(!currentlyInspectedItem.data.itemData.canHaveLabel);

        closerInspectTools.SetActive(currentlyInspectedItem.data.itemData.canBeCloserInspected);

        backgroundFadeAnim.gameObject.SetActive(true);
        
        // Inspecting is disabled until the entry animations complete; their callback re-enables
        // it, so the item cannot be handled while it animates in.
        inspect.DisableInspecting();
        animations.AnimateIn(inspect.EnableInspecting);

        onStartedInspecting.Raise();

        SoundManager.PlaySingle(SoundManager.Instance.sfx.itemInspectIn, 0.5f);
        onEnteredOverlay?.Invoke();
    }

    public void ExitInspect()
    {
        ExitInspect(false);
    }

    public void ExitInspect(bool instant)
    {
        // Only one exit can run at a time, so a second back press during the exit animation does
        // nothing.
        if (exiting) return;

        ActiveUIManager.DeactivateCurrentUIArea();

        exiting = true;

        // When instant is true, the item returns without tweens and the exit sound is skipped.
        RemoveCurrentItem(instant);

        modeTracker.SetMode(prevMode);
        backgroundBlur.Unblur();
        animations.AnimateOut(OnAnimatedOut);
        
        // The reference is cleared last. Its change handler ignores null, so this does not
        // re-enter AddItem.
        currentlyInspectedItem.Set(null);

        if(!instant) SoundManager.PlaySingle(SoundManager.Instance.sfx.itemInspectOut, 0.3f);
    }

    /// <summary>
    /// Visuals are hidden only after the exit animations, which is also when a new exit becomes
    /// possible.
    /// </summary>
    private void OnAnimatedOut()
    {
        exiting = false;
        backgroundFadeAnim.gameObject.SetActive(false);
        closerInspectTools.SetActive(false);
        inspectVisuals.SetActive(false);
    }

    //ITEM BEING INSPECTED--------------------------------
    private void AddItem(Item item, bool setScaleInstantly = false)
    {
        // The previous item goes back first, so at most one item sits under inspectVisuals.
        RemoveCurrentItem(false);
        prevItem = item;
        bool wasInGame = false;

        // Entering from any other mode stores that mode and later blurs the background. When
        // switching items inside Inspect mode, the stored mode and the existing blur are left
        // untouched.
        if (ModeTracker.currentMode != Mode.Inspect)
        {
            wasInGame = true;

            prevMode = ModeTracker.currentMode;
            modeTracker.SetMode(Mode.Inspect);
        }

        // Running tweens on the item are stopped so they cannot fight the move below.
        LeanTween.cancel(item.gameObject);

        exiting = false;

        inspectVisuals.SetActive(true);

        // Passing true keeps the world position, so the next MoveLocal animates the item from
        // where it was on screen to the container's centre over 0.55 seconds.
        item.transform.SetParent(inspectVisuals.transform, true);
        
        float duration = 0.55f;

        item.itemMover.MoveLocal(Vector3.zero, false, duration, MovementType.Standard);

        // This keeps foreground as the last child of its parent, after the newly reparented item.
        foreground.SetAsLastSibling();

        if (wasInGame) backgroundBlur.Blur();

        OnStartInspecting();
    }

    private void RemoveCurrentItem(bool instant)
    {
        if (prevItem != null)
        {
            RemoveItem(prevItem, instant);
            prevItem = null;
        }
    }

    private void RemoveItem(Item item, bool instant)
    {
        LeanTween.cancel(item.gameObject);

        // The instant flag is passed as the first three options of ReturnToWhereItWas.
        item.ReturnToWhereItWas(instant, instant, instant, false);
        item.itemInspector.OnFinishedInspecting();

        if (!instant)
        {
            // A non-instant return tweens the scale to the scale of tempPrevLocation, which takes
            // priority over prevLocation. If both are null, no scale tween is started.
            if (item.tempPrevLocation != null)
            {
                item.visualsUpdater.TweenScale(item.tempPrevLocation.GetItemScale(item.itemData));
            }
            else if (item.prevLocation != null)
            {
                item.visualsUpdater.TweenScale(item.prevLocation.GetItemScale(item.itemData));
            }

            item.visualsUpdater.OnFinishInspecting();
        }
    }
}
