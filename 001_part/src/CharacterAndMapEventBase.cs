/*
 * Runs a scripted sequence of SequencedEvent steps for an on-screen event. DisplayEvent copies the
 * steps into a list and shows the visuals, then HandleNextEvent advances one step at a time and
 * picks a handler by the step's type. Steps that finish at once, such as triggers, dread, tooltips
 * and achievements, call HandleNextEvent themselves. Other steps wait for the OK button, an item
 * giver closing, or the item panel reporting a correct item. When the steps run out, the OK button
 * is shown if no step asked for input, and the next advance calls ExitEvent, which animates out
 * and autosaves. Opening the character bios pauses advancement and closing them resumes it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NaughtyAttributes;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public abstract class CharacterAndMapEventBase : MonoBehaviour
{
    [SerializeField] CharacterBios characterBios = null;
    [SerializeField] DreadHandler dreadHandler = null;
    [SerializeField] Shelf centralShelf = null;
    [SerializeField] Shelf rightOfBellShelf = null;

    public GameObject[] visuals;
    [SerializeField] GameObject buttonVisuals = null;

    public SimpleAnimation[] entryAnimations;

    public ItemRequiredPanel itemRequiredPanel;
    protected ItemsRequiredPanel itemsRequiredPanel;
    [SerializeField] RectTransform specialItemsRequiredContainer = null;
    [SerializeField] ItemGiver itemGiver = null;
    [SerializeField] ItemPageGiver itemPageGiver = null;
    [SerializeField] Transform overlayContainer = null;
    [SerializeField] BackgroundBlurSetter backgroundBlur = null;

    public Button button_ok;
    public SimpleAnimation[] okButtonAnims;

    [SerializeField] SoftwareCursor softwareCursor = null;
    [SerializeField] private CharacterAndMapEventBase stayHiddenIfThisEventIsActive = null;

    [SerializeField] GameEvent event_OnStartedToEnterEvent = null;
    [SerializeField] GameEvent event_OnEnteredEvent = null;

    [SerializeField] GameEvent event_OnStartedToExitEvent = null;
    [SerializeField] GameEvent event_OnExitedEvent = null;

    protected List<SequencedEvent> eventSequence;
    /// <summary>
    /// Starts at -1 so that the first HandleNextEvent lands on step 0.
    /// </summary>
    protected int currentEventIndex = -1;

    /// <summary>
    /// Set once any step waits for player input. At the end of the list this decides between
    /// showing the OK button and exiting.
    /// </summary>
    bool inputHasBeenRequired;
    /// <summary>
    /// Kept across OnDisable so that OnEnable can restore the OK listener.
    /// </summary>
    bool inputEnabled;

    bool eventIsExiting;

    public bool eventIsActive { get; private set; }
    /// <summary>
    /// True only while the event runs with its buttons visible and the item panel shown.
    /// </summary>
    public bool slotIsActive => eventIsActive && buttonVisuals.gameObject.activeSelf && itemRequiredPanel.gameObject.activeSelf;
    protected bool hasJustRequiredInput;

    protected bool hasRequiredItem = false;

    bool isPaused = false;
    /// <summary>
    /// Set when an advance was requested during a pause, so that ResumeEvent can replay it.
    /// </summary>
    bool readyForNextEvent;

    /// <summary>
    /// Records whether the current step widened the central shelf's right buffer to 600, so that
    /// ShowButtons can restore that width.
    /// </summary>
    bool currentlyResizedShelf;

    protected virtual void Awake()
    {
        // eventIsExiting is still false here, so hiding at startup raises no exit event.
        HideVisuals();
    }

    void OnEnable ()
    {
        if ( inputEnabled ) EnableInput();

        characterBios.onEnterBios += PauseEvent;
        characterBios.onExitBios += ResumeEvent;
    }

    void OnDisable()
    {
        // DisableInput clears inputEnabled. The old value is put back so that re-enabling the
        // component re-adds the OK listener.
        bool wasInputEnabled = inputEnabled;
        DisableInput();
        inputEnabled = wasInputEnabled;
        RemoveItemRequiredListeners();
        
        characterBios.onEnterBios -= PauseEvent;
        characterBios.onExitBios -= ResumeEvent;
    }

    protected virtual void EnableInput()
    {
        inputEnabled = true;

        // Removing the listener first stops it being added twice when EnableInput runs more than
        // once.
        button_ok.onClick.RemoveListener(OnClickOK);
        button_ok.onClick.AddListener(OnClickOK);
    }

    protected virtual void DisableInput()
    {
        inputEnabled = false;

        button_ok.onClick.RemoveListener(OnClickOK);
    }

    void UpdateVisuals(bool active)
    {
        Debug.Log($"Update Event Visuals {name} - {active.ToString()}");
        
        for ( int i = 0; i < visuals.Length; i++ )
        {
            visuals[i].SetActive(active);
        }
    }

    protected void ShowVisuals()
    {
        UpdateVisuals(true);
        
        SimpleAnimation.AnimateGroupIn(entryAnimations, OnEntryAnimsCompleted);
    }

    public void HideVisuals()
    {
        UpdateVisuals(false);

        // If the visuals are hidden during an exit, the exit is completed straight away instead of
        // waiting for the exit animations.
        if ( eventIsExiting )
        {
            OnExitAnimsCompleted();
        }
    }

    public void UnhideVisuals()
    {
        // Stays hidden while the linked event is running; otherwise it reshows only if this event
        // is itself active.
        if ( stayHiddenIfThisEventIsActive != null && stayHiddenIfThisEventIsActive.eventIsActive ) return;
        
        if ( eventIsActive )
        {
            UpdateVisuals(true);
        }
    }

    public void HideButtons()
    {
        buttonVisuals.SetActive(false);
    }

    public void ShowButtons()
    {
        buttonVisuals.SetActive(true);
        
        // Restores the 600 width when the current step had widened the shelf; otherwise it keeps
        // the default buffer.
        if ( currentlyResizedShelf ) centralShelf.ResizeRightBuffer(600);
        else centralShelf.ResetRightBuffer();
    }

    void OnClickOK()
    {
        hasJustRequiredInput = true;
        
        DisableInput();
        
        // The button is deactivated only after its exit animations finish.
        SimpleAnimation.AnimateGroupOut(okButtonAnims, () => button_ok.gameObject.SetActive(false) );
        
        HandleNextEvent();
    }

    protected void DisplayEvent(SequencedEvent[] _eventSequence)
    {
        Debug.Log($"DisplayEvent {name}");

        hasRequiredItem = false;

        eventIsActive = true;
        eventIsExiting = false;
        inputHasBeenRequired = false;

        // A new list is made each time, so branches that OnUsedCorrectItem inserts later never
        // change the caller's array.
        eventSequence = _eventSequence.ToList<SequencedEvent>();

        currentEventIndex = -1;

        button_ok.gameObject.SetActive(false);
        itemRequiredPanel.gameObject.SetActive(false);
        
        ShowVisuals();

        event_OnStartedToEnterEvent.Raise();
    }

    protected virtual void PauseEvent()
    {
        isPaused = true;
    }

    protected virtual void ResumeEvent()
    {
        isPaused = false;

        if ( readyForNextEvent )
        {
            readyForNextEvent = false;
            HandleNextEvent();
        }
    }

    protected void HandleNextEvent()
    {
        // While the bios are open the advance is deferred rather than dropped, and ResumeEvent
        // calls back in.
        if ( isPaused )
        {
            readyForNextEvent = true;
            return;
        }
        
        // Each step starts with the default shelf buffer, and steps that need the wider buffer set
        // it again.
        centralShelf.ResetRightBuffer();
        currentlyResizedShelf = false;
        
        currentEventIndex++;

        Debug.Log("Handle next event, index:" + currentEventIndex);
        
        if ( currentEventIndex < eventSequence.Count )
        {
            SequencedEvent event_ = eventSequence[currentEventIndex];

            // One handler runs per step. Handlers that finish at once call HandleNextEvent; the
            // others wait for input or a callback.
            if ( event_ is DialogueEvent ) HandleDialogueEvent( event_ as DialogueEvent );

            else if ( event_ is TextEvent ) HandleTextEvent( event_ as TextEvent );

            else if ( event_ is ImageEvent ) HandleImageEvent( event_ as ImageEvent );

            else if ( event_ is LocalisedImageEvent ) HandleLocalisedImageEvent( event_ as LocalisedImageEvent );

            else if ( event_ is ClockPuzzleSolutionEvent ) HandleClockPuzzleSolutionEvent( event_ as ClockPuzzleSolutionEvent );

            else if ( event_ is ItemRequiredEvent ) HandleItemRequiredEvent( event_ as ItemRequiredEvent );

            else if ( event_ is ItemChoiceEvent ) HandleItemChoiceEvent( event_ as ItemChoiceEvent );

            else if ( event_ is ItemsRequiredSpecialEvent ) HandleItemsRequiredSpecialEvent( event_ as ItemsRequiredSpecialEvent );

            else if ( event_ is ItemGiveEvent ) HandleItemGiveEvent( event_ as ItemGiveEvent );

            else if ( event_ is ItemPageGiveEvent ) HandleItemPageGiveEvent( event_ as ItemPageGiveEvent );

            else if ( event_ is SetTriggerEvent ) HandleSetTriggerEvent( event_ as SetTriggerEvent );

            else if ( event_ is UnsetTriggerEvent ) HandleUnsetTriggerEvent( event_ as UnsetTriggerEvent );

            else if ( event_ is GetDreadEvent ) HandleGetDreadEvent( event_ as GetDreadEvent );

            else if ( event_ is InputRequiredEvent ) HandleInputRequiredEvent();

            else if ( event_ is RevisitLocationEvent ) HandleRevisitLocationEvent( event_ as RevisitLocationEvent );
            
            else if ( event_ is EndingData ) HandleEndingEvent( event_ as EndingData );
            
            else if ( event_ is ShowTooltipEvent ) HandleTooltipEvent( event_ as ShowTooltipEvent );
            
            else if ( event_ is AwardAchievementEvent ) HandleAwardAchievementEvent( event_ as AwardAchievementEvent );
            
            return;
        }
        
        // Example: for [SetTriggerEvent], step 0 runs and advances to index 1, which is past the
        // end, so the OK button appears. Clicking OK advances to index 2, and because input was
        // already required the event exits.
        if ( !inputHasBeenRequired )
        {
            HandleInputRequiredEvent();
            return;
        }
        
        ExitEvent();
    }

    protected virtual void HandleDialogueEvent(DialogueEvent dialogueEvent) {}

    protected virtual void HandleTextEvent(TextEvent textEvent) {}

    protected virtual void HandleImageEvent(ImageEvent imageEvent) { }

    protected virtual void HandleLocalisedImageEvent(LocalisedImageEvent imageEvent) { }

    protected virtual void HandleRevisitLocationEvent(RevisitLocationEvent revisitLocationEvent) {}

    protected virtual void HandleClockPuzzleSolutionEvent(ClockPuzzleSolutionEvent solutionEvent) {}

    protected virtual void HandleItemRequiredEvent(ItemRequiredEvent itemRequiredEvent)
    {
        if ( ! itemRequiredEvent.item.itemName.IsEmpty ) Debug.Log($"Item required: {itemRequiredEvent.item.itemName.GetLocalizedString()}");
        
        itemRequiredPanel.Init(overlayContainer, backgroundBlur, itemRequiredEvent);
        WaitForItemUse();
    }

    protected virtual void HandleItemChoiceEvent(ItemChoiceEvent itemChoiceEvent)
    {
        itemRequiredPanel.InitChoice(overlayContainer, backgroundBlur, itemChoiceEvent);
        WaitForItemUse();
    }

    protected virtual void HandleEndingEvent(EndingData endingData) { }

    void WaitForItemUse()
    {
        EnableInput();
        
        itemRequiredPanel.onUsedCorrectItem += OnUsedCorrectItem;
        itemRequiredPanel.onUsedIncorrectItem += OnUsedIncorrectItem;

        // This step counts as the input step, so no extra OK button appears at the end of the
        // sequence.
        inputHasBeenRequired = true;
        hasRequiredItem = true;

        // Moves everything on the central shelf to the shelf right of the bell, then widens the
        // central shelf's right buffer to 600.
        MoveItemsToTheRight();
        centralShelf.ResizeRightBuffer(600);
        currentlyResizedShelf = true;
    }

    void MoveItemsToTheRight()
    {
        // Walks backwards so that lower indices stay valid if RemoveFromCurrentLocation removes
        // the item from centralShelf.items.
        for ( int i = centralShelf.items.Count - 1; i >= 0; i-- )
        {
            Item item = centralShelf.items[i];
            item.RemoveFromCurrentLocation();
            rightOfBellShelf.AddItem(item, false, true, false);
        }
    }

    public virtual void HandleItemsRequiredSpecialEvent(ItemsRequiredSpecialEvent itemsRequiredSpecialEvent)
    {
        Debug.Log("Special items required event");
        
        // The sequence is not advanced here.
        hasRequiredItem = true;
        
        // The panel is created inside specialItemsRequiredContainer and placed at its local
        // origin.
        itemsRequiredPanel = Instantiate(itemsRequiredSpecialEvent.itemsRequiredPrefab, specialItemsRequiredContainer);
        itemsRequiredPanel.transform.localPosition = Vector3.zero;
        itemsRequiredPanel.Init(itemsRequiredSpecialEvent.items);
    }

    void HandleItemGiveEvent(ItemGiveEvent itemGiveEvent)
    {
        // The callback unsubscribes itself, so each give step advances the sequence once.
        itemGiver.onExited += OnHandledItemGiveEvent;
        itemGiver.GiveItems(itemGiveEvent.items);
    }

    void OnHandledItemGiveEvent()
    {
        itemGiver.onExited -= OnHandledItemGiveEvent;
        HandleNextEvent();
    }
    
    void HandleItemPageGiveEvent(ItemPageGiveEvent itemPageGiveEvent)
    {
        itemPageGiver.onExited += OnHandledItemPageGiveEvent;
        itemPageGiver.GiveItemPages(itemPageGiveEvent.items);
    }

    void OnHandledItemPageGiveEvent()
    {
        itemPageGiver.onExited -= OnHandledItemPageGiveEvent;
        HandleNextEvent();
    }

    protected void HandleSetTriggerEvent(SetTriggerEvent setTriggerEvent)
    {
        setTriggerEvent.HandleEvent();
        HandleNextEvent();
    }

    protected void HandleUnsetTriggerEvent(UnsetTriggerEvent unsetTriggerEvent)
    {
        unsetTriggerEvent.HandleEvent();
        HandleNextEvent();
    }

    void HandleGetDreadEvent(GetDreadEvent getDreadEvent)
    {
        // The OK button's position is passed as the point the dread is earned from.
        dreadHandler.EarnDread( getDreadEvent.amount, button_ok.transform.position );
        HandleNextEvent();
    }
    
    protected virtual void HandleInputRequiredEvent()
    {
        centralShelf.ResizeRightBuffer(600);
        currentlyResizedShelf = true;
        
        Debug.Log("Input required");

        EnableInput();

        button_ok.gameObject.SetActive(true);

        inputHasBeenRequired = true;

        SoundManager.PlaySingle( SoundManager.Instance.sfx.buttonAppear, 0.3f );
    }
    
    void HandleTooltipEvent(ShowTooltipEvent tooltipEvent)
    {
        // Narration is added only when the tooltip's required triggers are set; the sequence
        // advances either way.
        if ( PlayerData.currentSave.TriggersSet(tooltipEvent.requiredTriggers) )
        {
            NarrationHandler.AddNarration( tooltipEvent.GetTooltip() );
        }
        
        HandleNextEvent();
    }
    
    void HandleAwardAchievementEvent(AwardAchievementEvent awardAchievementEvent)
    {
        AchievementHandler.AwardAchievement( awardAchievementEvent.AchievementID );
        HandleNextEvent();
    }

    void RemoveItemRequiredListeners()
    {
        itemRequiredPanel.onUsedCorrectItem -= OnUsedCorrectItem;
        itemRequiredPanel.onUsedIncorrectItem -= OnUsedIncorrectItem;
    }

    protected virtual void OnUsedCorrectItem(ItemData itemData)
    {
        // Listeners are dropped first so that a further item use cannot advance the same step
        // again.
        RemoveItemRequiredListeners();

        SequencedEvent currentEvent = eventSequence[currentEventIndex];

        // A choice splices one branch in right after the current step. Example: [choice, X] with
        // branchA [a1, a2] becomes [choice, a1, a2, X] when itemA is used with its triggers set;
        // any other correct item inserts branchB.
        if ( currentEvent is ItemChoiceEvent )
        {
            ItemChoiceEvent itemChoiceEvent = currentEvent as ItemChoiceEvent;

            if ( itemData == itemChoiceEvent.itemA.item && PlayerData.currentSave.TriggersSet(itemChoiceEvent.itemA.requiredTriggers) )
            {
                eventSequence.InsertRange(currentEventIndex + 1, itemChoiceEvent.branchA);
            }
            else
            {
                eventSequence.InsertRange(currentEventIndex + 1, itemChoiceEvent.branchB);
            }
        }

        HandleNextEvent();
    }

    protected virtual void OnUsedIncorrectItem()
    {
        // A wrong item costs dread without advancing, and the listeners stay attached so the
        // player can try again. On day index 0 or 1 the cost is a flat 8.
        if ( PlayerData.currentSave.currentDayIndex <= 1 )
        {
            dreadHandler.EarnDread(8, itemRequiredPanel.itemSlot.transform.position);
            return;
        }
        
        // Otherwise the cost is 10 minus half the game-overs, rounded down, and never below 7. For
        // example, 0 game-overs gives 10, 3 gives 9, and 6 or more gives 7.
        int dreadEarned = Mathf.Max(7, 10 - Mathf.FloorToInt(PlayerData.currentSave.totalGameOvers / 2f));
        dreadHandler.EarnDread( dreadEarned,itemRequiredPanel.itemSlot.transform.position);
    }

    protected virtual void ExitEvent()
    {
        // Input and item listeners are removed before animating out, so nothing can advance the
        // finished sequence.
        DisableInput();
        RemoveItemRequiredListeners();

        SimpleAnimation.AnimateGroupOut(entryAnimations, OnExitAnimsCompleted);
        
        eventIsExiting = true;
        eventIsActive = false;
        
        event_OnStartedToExitEvent.Raise();
        
        PlayerData.Autosave();
    }

    protected virtual void OnEntryAnimsCompleted()
    {
        event_OnEnteredEvent.Raise();
    }

    protected virtual void OnExitAnimsCompleted()
    {
        // Clearing the flag stops a later HideVisuals from completing the exit a second time.
        eventIsExiting = false;
        
        event_OnExitedEvent.Raise();
    }
}
