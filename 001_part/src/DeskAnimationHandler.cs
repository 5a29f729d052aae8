/*
 * Drives the desk's Spine skeleton through a locked button press, the first opening with its token
 * merge and glow, later reopenings, and closing by dragging a radial button. DeskSlotPuzzle
 * reports tokens being placed or removed through OnTokensInPlace and OnTokensNoLongerInPlace,
 * which set puzzleIsSolved and loop or clear the ready animation on track 0. OnPressedButton opens
 * the desk when the puzzle is solved or deskOpenedTrigger is already set, consuming the tokens and
 * setting the trigger so later sessions skip the merge. Closing scrubs lensCloseAnim on track 10
 * by the drag value and, past a threshold, plays it out and restores the closed state.
 */
using Spine;
using Spine.Unity;
using UnityEngine;



public class DeskAnimationHandler : MonoBehaviour
{
    public DeskSlotPuzzle deskSlotPuzzle;
    public GameObject buttonObject;
    public GameObject deskLineGlow;
    public SimpleAnimation deskGlowAnim;

    [SerializeField] private DraggableButtonRadial closeKnobButton;
    [SerializeField] private DraggableButtonRadial[] knobButtons;
    [SerializeField] private GameObject knobButtonsContainer;
    [SerializeField] private AnimationGroup lensRevealAnims;
    [SerializeField] private GameObject thaumicFieldViewer;
    [SerializeField] private DraggableButtonRadial closeDeskButton;

    private SkeletonGraphic skeletonGraphic_Desk;
    [SerializeField][SpineAnimation] private string pressButtonAnim;
    [SerializeField][SpineAnimation] private string pressButtonLensReveal;
    [SerializeField][SpineAnimation] private string pressButtonTokenMerge;
    [SerializeField][SpineAnimation] private string pressButtonLensRevealNoGlow;
    [SerializeField][SpineAnimation] private string buttonActivated;
    [SerializeField][SpineAnimation] private string revealLensAnim;
    [SerializeField][SpineAnimation] private string lensCloseAnim;
    [SerializeField] private NamedTrigger deskOpenedTrigger;

    private TrackEntry closeAnim;
    private float totalCloseTime;

    private bool puzzleIsSolved;
    private bool tokensMerged;

    private void Awake()
    {
        skeletonGraphic_Desk = GetComponent<SkeletonGraphic>();

        // The close drag maps onto 0..totalCloseTime, so scrubbing stops at the "revealTrigger"
        // event in lensCloseAnim rather than at the animation's end.
        totalCloseTime = skeletonGraphic_Desk.GetEventTime(lensCloseAnim, "revealTrigger");
    }

    private void Start()
    {
        for (int i = 0; i < knobButtons.Length; i++)
        {
            knobButtons[i].GotoStart();
        }
        knobButtonsContainer.SetActive(false);
        deskLineGlow.SetActive(false);
        thaumicFieldViewer.SetActive(false);
        // A desk opened in an earlier session jumps straight to the merged pose, so a later press
        // takes the branch with no glow and no merge.
        if (deskOpenedTrigger.IsSet())
        {
            SetTokensMerged();
        }
    }

    private void OnEnable()
    {
        closeDeskButton.onStartDragging += OnBeginClosing;
        closeDeskButton.onStopDragging += OnStopClosing;
        closeDeskButton.onValueChange += OnCloseDeskButtonValueChanged;
    }

    private void OnDisable()
    {
        closeDeskButton.onStartDragging -= OnBeginClosing;
        closeDeskButton.onStopDragging -= OnStopClosing;
        closeDeskButton.onValueChange -= OnCloseDeskButtonValueChanged;
    }

    public void OnPressedButton()
    {
        SoundManager.PlaySingle(SoundManager.Instance.sfx.deskButtonPress);

        // The trigger lets the desk reopen after RemoveAllTokens has emptied the slots and
        // puzzleIsSolved can no longer become true.
        if (deskOpenedTrigger.IsSet() || puzzleIsSolved)
        {
            deskSlotPuzzle.RemoveAllTokens();
            skeletonGraphic_Desk.Skeleton.SetSkin("postSolve");
            // tokensMerged is also set by SetTokensMerged in Start, so the merge, glow and
            // celebration sounds play at most once per handler.
            if (!tokensMerged)
            {
                TrackEntry trackEntry = skeletonGraphic_Desk.AnimationState.SetAnimation(1, pressButtonLensReveal, false);
                skeletonGraphic_Desk.AnimationState.SetAnimation(2, pressButtonTokenMerge, false);

                // A zero mix starts the reveal at once instead of blending from whatever pose
                // track 1 held.
                trackEntry.MixDuration = 0f;
                // OnLensRevealComplete unsubscribes itself, so only this entry's completion shows
                // the knobs.
                trackEntry.Complete += OnLensRevealComplete;
                tokensMerged = true;

                deskLineGlow.SetActive(true);
                // Do anim when token glow finishes
                deskGlowAnim.AnimateIn(OnDeskGlowAnimInDone);

                SoundManager.PlaySingle(SoundManager.Instance.sfx.deskOpen_GoldGlimmer);
                SoundManager.PlaySingle(SoundManager.Instance.sfx.plinthSuccess);
                SoundManager.PlaySingle(SoundManager.Instance.sfx.archwayLightUp);
                SoundManager.PlaySingle(SoundManager.Instance.sfx.archwayLightUp2);
            }
            else
            {
                TrackEntry trackEntry = skeletonGraphic_Desk.AnimationState.SetAnimation(1, pressButtonLensRevealNoGlow, false);
                trackEntry.MixDuration = 0f;
                trackEntry.Complete += OnLensRevealComplete;
            }

            // Clearing track 0 stops the looping buttonActivated animation queued by
            // OnTokensInPlace.
            skeletonGraphic_Desk.AnimationState.ClearTrack(0);
            buttonObject.SetActive(false);
            thaumicFieldViewer.SetActive(true);
            lensRevealAnims.AnimateIn();

            // Set after the branch above has read it, so the next press or Start takes the reopen
            // path.
            deskOpenedTrigger.Set();

            SoundManager.PlaySingle(SoundManager.Instance.sfx.deskOpen);

            AchievementHandler.AwardAchievement(AchievementHandler.achievementID_SecondSight);
        }
        else
        {
            skeletonGraphic_Desk.AnimationState.SetAnimation(1, pressButtonAnim, false);
        }
    }

    private void SetTokensMerged()
    {
        skeletonGraphic_Desk.Skeleton.SetSkin("postSolve");

        // GoToEnd leaves the merge animation on its final frame without playing it.
        skeletonGraphic_Desk.AnimationState.SetAnimation(2, pressButtonTokenMerge, false).GoToEnd();

        tokensMerged = true;
    }

    private void OnDeskGlowAnimInDone()
    {
        // Clearing the material makes the Image render with Unity's default UI material during the
        // fade out.
        deskGlowAnim.GetComponent<UnityEngine.UI.Image>().material = null;
        deskGlowAnim.AnimateOut(OnDeskGlowAnimOutDone);
    }

    private void OnDeskGlowAnimOutDone()
    {
        deskLineGlow.SetActive(false);
    }

    private void OnLensRevealComplete(TrackEntry trackEntry)
    {
        trackEntry.Complete -= OnLensRevealComplete;
        knobButtonsContainer.SetActive(true);
    }

    public void OnTokensInPlace()
    {
        puzzleIsSolved = true;
        if (!deskOpenedTrigger.IsSet())
        {
            // Queues a fade to empty over 1 second, then the looping ready animation with a 0.5
            // second mix. Both are skipped once the desk has been opened, because the button is
            // hidden by then.
            skeletonGraphic_Desk.AnimationState.AddEmptyAnimation(0, 1f, 0f);
            skeletonGraphic_Desk.AnimationState.AddAnimation(0, buttonActivated, true, 0f).MixDuration = 0.5f;
        }

        SoundManager.PlaySingle(SoundManager.Instance.sfx.deskReadyToOpen);
    }

    public void OnTokensNoLongerInPlace()
    {
        puzzleIsSolved = false;
        skeletonGraphic_Desk.AnimationState.SetEmptyAnimation(0, 1f);
    }

    private void OnBeginClosing()
    {
        // TimeScale 0 freezes the entry, so only OnCloseDeskButtonValueChanged moves it by setting
        // TrackTime.
        closeAnim = skeletonGraphic_Desk.AnimationState.SetAnimation(10, lensCloseAnim, false);
        closeAnim.Reverse = false;
        closeAnim.TimeScale = 0f;
    }

    private void OnCloseDeskButtonValueChanged(float t)
    {
        // closeAnim stays null until the first drag begins.
        if (closeAnim != null)
        {
            // The first half of the drag does nothing. For example, t = 0.4 gives 0, t = 0.75
            // gives 2 × 0.25 = 0.5, which is half of totalCloseTime, and t = 1 gives the full
            // time.
            t = 2f * (Mathf.Max(0.5f, t) - 0.5f);
            float trackTime = totalCloseTime * t;
            closeAnim.TrackTime = trackTime;
        }
    }

    private void OnStopClosing(float t)
    {
        // Only a release beyond 0.75 commits. Otherwise the entry stays frozen where the drag left
        // it.
        if (t > 0.75f)
        {
            // Resumes normal playback from the scrubbed point, so the remaining events and
            // completion fire.
            closeAnim.TimeScale = 1f;
            knobButtonsContainer.SetActive(false);
            closeAnim.Complete += OnFinishedAnimatingOut;
            closeAnim.Event += OnDoorsClose;
            lensRevealAnims.AnimateOut();
            SoundManager.PlaySingle(SoundManager.Instance.sfx.deskClose);
        }        
    }

    void OnDoorsClose(TrackEntry trackEntry, Spine.Event e)
    {
        // Every event on the entry arrives here, and only the door-close event plays the impact
        // sound.
        if (e.Data.Name == "sound_doorclose")
        {
            SoundManager.PlaySingle(SoundManager.Instance.sfx.deskClose_Impact);
        }
    }

    private void OnFinishedAnimatingOut(TrackEntry trackEntry)
    {
        Debug.Log("On closed desk");
        trackEntry.Complete -= OnFinishedAnimatingOut;
        trackEntry.Event -= OnDoorsClose;
        // Clears every track with no mix, then shows the button again and resets the knob for the
        // next opening.
        skeletonGraphic_Desk.AnimationState.SetEmptyAnimations(0f);
        buttonObject.SetActive(true);
        closeKnobButton.GotoStart();
        thaumicFieldViewer.SetActive(false);
    }
}
