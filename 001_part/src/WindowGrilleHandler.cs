/*
 * Keeps shelves locked behind a grille until the required item is placed in its slot while all the
 * required triggers are set. On success it plays the Spine unlock animation, empties and hides the
 * slot, and sets the open trigger. The shelves unlock when the animation completes. A wrong item
 * plays the wrong-item animation in and out before the slot is emptied. If the open trigger is
 * already set at Start, the grille goes straight to its opened state.
 */
using UnityEngine;
using Spine.Unity;
using UnityEngine.UI;

public class WindowGrilleHandler : MonoBehaviour
{
    [SerializeField] private ItemSlot itemSlot;
    [SerializeField] private ItemData requiredItem;
    [SpineAnimation] [SerializeField] private string unlockAnim;
    [SerializeField] private TriggerCheck[] requiredTriggers;
    [SerializeField] private NamedTrigger triggerToSetOnOpen;
    [SerializeField] private StorageArea[] shelvesBehindGrille;
    [SerializeField] private SimpleAnimation wrongItemAnim;
    
    private SkeletonGraphic skeletonGraphic;

    private void Awake()
    {
        skeletonGraphic = GetComponent<SkeletonGraphic>();
    }

    private void OnEnable()
    {
        itemSlot.onAddedItem += OnAddedItemToSlot;
    }
    
    private void OnDisable()
    {
        itemSlot.onAddedItem -= OnAddedItemToSlot;
    }

    private void Start()
    {
        if (triggerToSetOnOpen.IsSet())
        {
            // Jumps the unlock animation to its end so an already opened grille shows as open
            // without replaying it.
            skeletonGraphic.AnimationState.SetAnimation(1, unlockAnim, false).GoToEnd();
            itemSlot.gameObject.SetActive(false);
            OnOpened();
            return;
        }
        // The shelves are locked only while the grille is still closed.
        for (int i = 0; i < shelvesBehindGrille.Length; i++)
        {
            shelvesBehindGrille[i].Lock();
        }
    }

    private void OnAddedItemToSlot(bool addingFromStart)
    {
        // The item must match and the triggers must be set; if either fails, the item is treated
        // as wrong and sent back.
        if (itemSlot.currentItem.itemData == requiredItem && PlayerData.currentSave.TriggersSet(requiredTriggers))
        {
            PlayerData.currentSave.OnItemIdentified(itemSlot.currentItem);
            // The shelves unlock only when this animation completes, through OnUnlockAnimPlayed.
            skeletonGraphic.AnimationState.SetAnimation(1, unlockAnim, false).Complete += OnUnlockAnimPlayed;
            RemoveItem();
            itemSlot.gameObject.SetActive(false);
            triggerToSetOnOpen.Set();
            SoundManager.PlaySingle(SoundManager.Instance.sfx.lockedSectionUnlock, 1f, false);
            SoundManager.PlaySingle(SoundManager.Instance.sfx.lockedSectionOpen, 0.1f, false);
        }
        else
        {
            wrongItemAnim.AnimateIn(OnWrongAnimatedIn);
            SoundManager.PlaySingle(SoundManager.Instance.sfx.cupboardLockFail, 1f, false);
        }
    }

    private void OnWrongAnimatedIn()
    {
        wrongItemAnim.AnimateOut(RemoveItem);
    }

    private void RemoveItem()
    {
        itemSlot.Empty();
    }
    
    private void OnUnlockAnimPlayed(Spine.TrackEntry trackEntry)
    {
        // Unsubscribing means the completion handler runs only once for this track entry.
        trackEntry.Complete -= OnUnlockAnimPlayed;
        OnOpened();
    }

    private void OnOpened()
    {
        // Turning off raycasting means the grille graphic no longer catches pointer events over
        // the shelves.
        skeletonGraphic.raycastTarget = false;
        for (int i = 0; i < shelvesBehindGrille.Length; i++)
        {
            shelvesBehindGrille[i].Unlock();
        }

        // This also runs on the Start path when the grille was already open.
        AchievementHandler.AwardAchievement(AchievementHandler.achievementID_BreakingIn);
    }
}
