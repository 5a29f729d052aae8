/*
 * Drives an item's open and close animation with Animancer, switching between a closed-state
 * object, an animated object used only during transitions, and an open-state object. Clicks
 * reported by an ItemClickDetector in a parent toggle between Open and Close. Opening plays
 * clip_Open and finishes in OnOpened. Closing optionally runs preCloseAnims, then plays clip_Close
 * from a time mirrored from the open clip, and finishes in OnClosed, which runs the caller's
 * callback. The transition object is active only while a clip runs.
 */
using Animancer;
using System;
using UnityEngine;
using UnityEngine.UI;

public class OpenCloseAnimator : MonoBehaviour
{
    [SerializeField]
    CanvasGroup canvasGroup;
    [SerializeField]
    float openSpeed = 1.0f;
    [SerializeField]
    float closeSpeed = 1.0f;
    [SerializeField]
    AnimancerComponent openCloseAnim;
    [SerializeField]
    AnimationClip clip_Open;
    [SerializeField]
    AnimationClip clip_Close;
    [SerializeField]
    protected GameObject openState;
    [SerializeField]
    GameObject closedState;
    public bool isOpen { get; protected set; }
    ItemClickDetector itemClickDetector;
    MouseInteractionHandler mouseInteractionHandler;
    [SerializeField]
    SimpleAnimation[] simpleAnims;
    [SerializeField]
    SimpleAnimation[] preCloseAnims;
    [SerializeField]
    GameObject[] toActivateOnOpened;
    [SerializeField]
    ShowTooltipEvent[] tooltipEvents_OnOpen;
    [SerializeField]
    TooltipData tooltip_Open;
    AnimancerState anim;
    /// <summary>
    /// Starts false, so Open does nothing until EnableOpening is called; OpenInstant does not check
    /// it.
    /// </summary>
    protected bool canOpen;
    /// <summary>
    /// Public flag that outside code uses to remember whether the item was open before being
    /// closed; this class never reads or writes it.
    /// </summary>
    public bool wasOpen = false;
    private void OnEnable()
    {
        if (mouseInteractionHandler == null)
        {
            mouseInteractionHandler = GetComponentInParent<MouseInteractionHandler>();
        }
        if (itemClickDetector == null)
        {
            itemClickDetector = GetComponentInParent<ItemClickDetector>();
        }
        if (itemClickDetector != null)
        {
            itemClickDetector.onClicked += OnClicked;
        }
    }
    private void OnDisable()
    {
        if (itemClickDetector != null)
        {
            itemClickDetector.onClicked -= OnClicked;
        }
    }
    protected virtual void Awake()
    {
        // Plays clip_Open only to create the Animancer state and attach OnOpened as its end event,
        // then stops it and hides the transition object, so the item starts closed with anim
        // already set.
        anim = openCloseAnim.Play(clip_Open);
        anim.Speed = openSpeed;
        anim.Events.OnEnd = OnOpened;
        openCloseAnim.Stop();
        openState.SetActive(false);
        openCloseAnim.gameObject.SetActive(false);
        SetActiveWhenOpenObjects(false);
    }
    protected virtual void OnClicked()
    {
        if (!isOpen)
        {
            Open();
        }
        else
        {
            Close();
        }
    }
    public void DisableOpening()
    {
        canOpen = false;
    }
    public void EnableOpening()
    {
        canOpen = true;
    }
    /// <summary>
    /// Jumps straight to the open pose: simple animations go to their end and the open clip time is
    /// set to its length. OnOpened then runs directly instead of waiting for an end event.
    /// </summary>
    public virtual void OpenInstant()
    {
        closedState.SetActive(false);
        isOpen = true;
        for (int i = 0; i < simpleAnims.Length; i++)
        {
            simpleAnims[i].GoToEnd();
        }
        openCloseAnim.gameObject.SetActive(true);
        if (anim != null)
        {
            anim.Time = anim.Length;
        }
        else
        {
            anim = openCloseAnim.Play(clip_Open);
            anim.Time = anim.Length;
        }
        OnOpened();
    }
    public virtual void Open()
    {
        if (!canOpen)
        {
            return;
        }
        if (!isOpen)
        {
            canvasGroup.interactable = true;
            SetActiveWhenOpenObjects(false);
            closedState.SetActive(false);
            openCloseAnim.gameObject.SetActive(true);
            isOpen = true;
            anim = openCloseAnim.Play(clip_Open);
            anim.Speed = openSpeed;
            anim.Events.OnEnd = OnOpened;
            SimpleAnimation.AnimateGroupIn(simpleAnims);
        }

    }
    public void CloseInstant(Action onComplete = null)
    {
        openState.SetActive(false);
        isOpen = false;
        for (int i = 0; i < simpleAnims.Length; i++)
        {
            simpleAnims[i].GoToStart();
        }
        if (anim != null)
        {
            anim.Time = 0;
        }
        OnClosed(onComplete);
    }
    /// <summary>
    /// When the item is already closed, onComplete runs at once. ignoreCloseAnims matters only when
    /// ignorePreCloseAnims is also set: the pair closes instantly, while ignorePreCloseAnims alone
    /// skips straight to the close clip.
    /// </summary>
    public virtual void Close(Action onComplete = null, bool ignorePreCloseAnims = false, bool ignoreCloseAnims = false)
    {
        if (isOpen)
        {
            canvasGroup.interactable = false;
            if (ignorePreCloseAnims)
            {
                if (ignoreCloseAnims)
                {
                    CloseInstant(onComplete);
                }
                else
                {
                    OnPreCloseComplete(onComplete);
                }
            }
            else
            {
                SimpleAnimation.AnimateGroupOut(preCloseAnims, () => OnPreCloseComplete(onComplete));
            }
        }
        else
        {
            onComplete?.Invoke();
        }
    }
    private void OnPreCloseComplete(Action onComplete)
    {
        isOpen = false;
        openState.SetActive(false);
        openCloseAnim.gameObject.SetActive(true);
        // Starting time for clip_Close, in the same units as anim.Time. With a positive closeSpeed
        // it mirrors how far the open clip got: an open clip of length 1.0 s stopped at 0.3 s
        // starts the close clip at 0.7 s, and a fully played open clip starts it at 0. A speed of
        // zero or less keeps the open clip's time.
        float normalizedTime = 0;
        if (anim != null)
        {
            // Reverse if not finished opening
            if (closeSpeed > 0)
            {
                normalizedTime = anim.Length - anim.Time;
            }
            else
            {
                normalizedTime = anim.Time;
            }
        }
        anim = openCloseAnim.Play(clip_Close);
        anim.Time = normalizedTime;
        anim.Speed = closeSpeed;
        anim.Events.OnEnd = () => OnClosed(onComplete);
        SimpleAnimation.AnimateGroupOut(simpleAnims);
    }
    protected virtual void OnOpened()
    {
        SetActiveWhenOpenObjects(true);
        openState.SetActive(true);
        OnDoneAnimating();
        // Each tooltip event is narrated on every open where the current save has its required
        // triggers set.
        for (int i = 0; i < tooltipEvents_OnOpen.Length; i++)
        {
            if (PlayerData.currentSave.TriggersSet(tooltipEvents_OnOpen[i].requiredTriggers))
            {
                NarrationHandler.AddNarration(tooltipEvents_OnOpen[i].GetTooltip());
            }
        }
    }
    void OnClosed(Action onComplete = null)
    {
        canvasGroup.interactable = true;
        SetActiveWhenOpenObjects(false);
        closedState.SetActive(true);
        OnDoneAnimating();
        onComplete?.Invoke();
    }
    void OnDoneAnimating()
    {
        openCloseAnim.gameObject.SetActive(false);
    }
    void SetActiveWhenOpenObjects(bool active)
    {
        for (int i = 0; i < toActivateOnOpened.Length; i++)
        {
            toActivateOnOpened[i].SetActive(active);
        }
    }
}
