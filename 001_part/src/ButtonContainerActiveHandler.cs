/*
 * Polls an event's state every frame to show or hide two parts of its UI: the name display and the
 * button container. Each part has its own flag, so show and hide run once per change rather than
 * every frame. A part is shown only while the event object is active, its EventTemplate permission
 * flag is set, and hideWhenEvent is absent or inactive. Showing and hiding play animations and a
 * wood scrape sound. Hiding the buttons also disables the event's buttons and releases the plant
 * slot's current plant.
 */
using UnityEngine;

public class ButtonContainerActiveHandler : MonoBehaviour
{
    public GameObject buttonContainer;
    public GameObject nameDisplay;
    public EventTemplate associatedEvent;
    public GameObject hideWhenEvent;
    public PlantSlot plantSlot;
    
    public EntryAnimBase nameAnimation;
    public EntryAnimBase[] animations;
    public EntryAnimBase[] exitAnimations;
    
    private bool isActive;
    private bool isNameActive;

    void Awake()
    {
        // Both parts start hidden, and Update reveals them once the event's conditions hold.
        buttonContainer.SetActive(false);
        nameDisplay.SetActive(false);
    }
    
    private void Update()
    {
        if (!isNameActive)
        {
            if (associatedEvent.gameObject.activeInHierarchy &&
                associatedEvent.nameCanBeActive &&
                (hideWhenEvent == null || !hideWhenEvent.activeInHierarchy))
            {
                isNameActive = true;
                ShowName();
            }
        }
        else
        {
            // This is the exact negation of the show condition above, so the name hides as soon as
            // any one condition fails.
            if (!associatedEvent.gameObject.activeInHierarchy ||
                (hideWhenEvent != null && hideWhenEvent.activeInHierarchy)
                || !associatedEvent.nameCanBeActive)
            {
                isNameActive = false;
                HideName();
            }
        }
        
        
        
        
        if (!isActive)
        {
            if (associatedEvent.gameObject.activeInHierarchy &&
                associatedEvent.buttonsCanBeActive &&
                (hideWhenEvent == null || !hideWhenEvent.activeInHierarchy))
            {
                isActive = true;
                ShowButtons();
            }
        }
        else
        {
            if (!associatedEvent.gameObject.activeInHierarchy ||
                (hideWhenEvent != null && hideWhenEvent.activeInHierarchy)
                || !associatedEvent.buttonsCanBeActive)
            {
                isActive = false;
                HideButtons();
            }
        }
    }

    private void ShowName()
    {
        nameDisplay.gameObject.SetActive(true);
        nameAnimation.AnimateIn();
        SoundManager.Instance.PlaySingle(SoundManager.Instance.sfx.woodScrape);
    }

    private void HideName()
    {
        nameAnimation.AnimateOut();
        SoundManager.Instance.PlaySingle(SoundManager.Instance.sfx.woodScrape);
    }

    private void ShowButtons()
    {
        associatedEvent.EnableButtons();
        buttonContainer.SetActive(true);
        // The name display is activated along with the container, regardless of the name flag.
        nameDisplay.SetActive(true);
        
        for (int i = 0; i < animations.Length; i++)
        {
            animations[i].AnimateIn();
        }
        SoundManager.Instance.PlaySingle(SoundManager.Instance.sfx.woodScrape);
    }

    private void HideButtons()
    {
        associatedEvent.DisableButtons();
        for (int i = 0; i < exitAnimations.Length; i++)
        {
            exitAnimations[i].AnimateOut();
        }
        plantSlot.ReleaseCurrentPlant();
        SoundManager.Instance.PlaySingle(SoundManager.Instance.sfx.woodScrape);
    }
}
