/*
 * Plays the visiting character's Spine animations on separate tracks: 0 for the base pose, 1 for
 * idle or stroking, 2 for enter and exit, 3 for emotion, 4 for talking and 5 for the anti-aging
 * effect. NewCharacterEnter sets the skin and starts the entry, after which idle loops. Exit plays
 * the exit animation and raises onCharacterExited once it completes.
 */
using System;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.UI;
using Spine;
using Spine.Unity;
using NormeRio.Localization;

public class CharacterController : MonoBehaviour {

    public EntryAnimBase fadeImage;

    SkeletonGraphic skeletonGraphic;

    VisitData visitData;

    public bool characterIsPresent = false;

    TrackEntry talkTrack;

    string currentTalkState;

    public event OnCharacterExited onCharacterExited;

    public delegate void OnCharacterExited();

    void Awake() {
        skeletonGraphic = GetComponent<SkeletonGraphic>();
    }

    void Start() {

    }

    /// <summary>
    /// With animateIn false, only the visit data and the presence flag are set and nothing plays. A
    /// non-blank skin override replaces spineID in the skin name, and SetSlotsToSetupPose makes the
    /// new skin's attachments show. The starting emotion comes from the first dialogue line, so
    /// lines needs at least one entry.
    /// </summary>
    public void NewCharacterEnter(VisitData _visitData, bool animateIn = true) {

        visitData = _visitData;
        characterIsPresent = true;

        if (animateIn) {
            SoundManager.Instance.PlaySingle(SoundManager.Instance.sfx.characterEnter, 0.5f);

            String skinString = visitData.character.spineID;

            if (!string.IsNullOrWhiteSpace(visitData.characterSkinOverride)) {
                skinString = visitData.characterSkinOverride;
            }

            skeletonGraphic.Skeleton.SetSkin("skin_" + skinString);
            skeletonGraphic.Skeleton.SetSlotsToSetupPose();
            skeletonGraphic.AnimationState.SetAnimation(0, "pose_" + visitData.character.spineID, false).MixDuration = 0;
            TrackEntry enterEntry = skeletonGraphic.AnimationState.SetAnimation(2, "enter", false);
            enterEntry.Complete += OnEntryComplete;
            
            if (string.IsNullOrEmpty(visitData.visitDialogue.lines[0].emotion.ToString().ToLower()))

            {
                skeletonGraphic.AnimationState.SetAnimation(3, "emotion_normal", true);
            } else
            {
                skeletonGraphic.AnimationState.SetAnimation(3, "emotion_" + visitData.visitDialogue.lines[0].emotion.ToString().ToLower(), true);

            }
            
            fadeImage.AnimateIn();
        }
    }

    void OnEntryComplete(TrackEntry trackEntry) {
        // Unsubscribes so this handler runs only once per entry.
        trackEntry.Complete -= OnEntryComplete;
        skeletonGraphic.AnimationState.SetAnimation(1, "idle", true);
    }

    public void Talk(Emotion emotion) {

        skeletonGraphic.AnimationState.SetAnimation(3, "emotion_" + emotion.ToString().ToLower(), true);

        int randomTalkCount = 5;

        // The upper bound is excluded, so rand is 1 to 5, naming talk_01 to talk_05.
        var rand = UnityEngine.Random.Range(1, randomTalkCount + 1);

        currentTalkState = "talk_0" + rand;

        talkTrack = skeletonGraphic.AnimationState.SetAnimation(4, currentTalkState, true);


    }

    /// <summary>
    /// Replays the current talk animation without looping and jumps to its end, leaving it on the
    /// final frame. It relies on Talk having set currentTalkState.
    /// </summary>
    public void StopTalking() {
        talkTrack = skeletonGraphic.AnimationState.SetAnimation(4, currentTalkState, false);

        talkTrack.TrackTime = talkTrack.AnimationEnd;
    }

    public void PlayAntiAgingAnim(string anim) {
        skeletonGraphic.AnimationState.SetAnimation(5, anim, false).Complete += ClearAgingAnimTrack;
    }

    /// <summary>
    /// When the one-shot finishes, clears track 5 and switches to a fixed skin.
    /// </summary>
    void ClearAgingAnimTrack(TrackEntry trackEntry) {
        skeletonGraphic.AnimationState.ClearTrack(5);
        skeletonGraphic.Skeleton.SetSkin("skin_female_013c");
        skeletonGraphic.Skeleton.SetSlotsToSetupPose();
    }

    public void StrokeCat() {

        skeletonGraphic.AnimationState.SetAnimation(1, "stroke_cat", true);

    }

    public void Exit() {
        skeletonGraphic.AnimationState.SetAnimation(2, "exit", false).Complete += OnExitComplete;
        fadeImage.AnimateOut();
        SoundManager.Instance.PlaySingle(SoundManager.Instance.sfx.characterExit, 0.5f);
        characterIsPresent = false;
    }

    void OnExitComplete(TrackEntry trackEntry) {
        trackEntry.Complete -= OnExitComplete;

        if (onCharacterExited != null) {
            onCharacterExited();
        }
    }
}
