/*
 * Shows one Spine character out of several pre-placed SkeletonGraphic objects and drives its
 * layered animations. SetCharacter, called directly or through EnterShop, activates only the
 * skeleton whose data asset belongs to the character and stores it as the active skeleton that
 * every later call animates. Each layer has its own Spine track: 1 idle, 2 black eyes, 3 emotion,
 * 4 talking and 20 enter or exit, so higher layers are applied over lower ones. Enter and Exit
 * raise onCharacterEntered and onCharacterExited when their one-shot animation completes.
 */
using UnityEngine;
using Spine;
using Spine.Unity;

public class CharacterAnimationHandler : MonoBehaviour
{
    // The delegate
    public delegate void OnCharacterEntered();
    // Declare the event
    public event OnCharacterEntered onCharacterEntered;

    // The delegate
    public delegate void OnCharacterExited();
    // Declare the event
    public event OnCharacterExited onCharacterExited;

    public SkeletonGraphic skeletonGraphic_Character_F01;
    public SkeletonGraphic skeletonGraphic_Character_F02;
    public SkeletonGraphic skeletonGraphic_Character_F03;
    public SkeletonGraphic skeletonGraphic_Character_M01;
    public SkeletonGraphic skeletonGraphic_Character_M02;
    public SkeletonGraphic skeletonGraphic_Character_M03;
    public SkeletonGraphic skeletonGraphic_Character_Cat;
    /// <summary>
    /// Set only by CheckAndSetActive, so SetCharacter or EnterShop must run before SetEmotion,
    /// Enter, Talk, StopTalking or Exit.
    /// </summary>
    private SkeletonGraphic activeSkeleton;
    /// <summary>
    /// Entry returned by the last Talk or StopTalking call on track 4.
    /// </summary>
    private TrackEntry talkTrack;
    private string currentTalkState;

    void Start()
    {
        // Loops idle on track 1 for the F and M skeletons before any character is chosen.
        skeletonGraphic_Character_F01.AnimationState.SetAnimation(1, "idle", true);
        skeletonGraphic_Character_F02.AnimationState.SetAnimation(1, "idle", true);
        skeletonGraphic_Character_F03.AnimationState.SetAnimation(1, "idle", true);
        skeletonGraphic_Character_M01.AnimationState.SetAnimation(1, "idle", true);
        skeletonGraphic_Character_M02.AnimationState.SetAnimation(1, "idle", true);
        skeletonGraphic_Character_M03.AnimationState.SetAnimation(1, "idle", true);
    }

    private void ActivateCharacterSkeleton(SkeletonDataAsset dataAsset)
    {
        CheckAndSetActive(skeletonGraphic_Character_F01, dataAsset);
        CheckAndSetActive(skeletonGraphic_Character_F02, dataAsset);
        CheckAndSetActive(skeletonGraphic_Character_F03, dataAsset);
        CheckAndSetActive(skeletonGraphic_Character_M01, dataAsset);
        CheckAndSetActive(skeletonGraphic_Character_M02, dataAsset);
        CheckAndSetActive(skeletonGraphic_Character_M03, dataAsset);
        CheckAndSetActive(skeletonGraphic_Character_Cat, dataAsset);
    }

    private void CheckAndSetActive(SkeletonGraphic skeletonGraphic, SkeletonDataAsset dataAsset)
    {
        // A skeleton is shown only if its data asset is the character's. If several match, the
        // last one checked becomes active, and if none match, activeSkeleton keeps its earlier
        // value.
        skeletonGraphic.gameObject.SetActive(skeletonGraphic.skeletonDataAsset == dataAsset);
        if (skeletonGraphic.skeletonDataAsset == dataAsset)
        {
            activeSkeleton = skeletonGraphic;
        }
    }

    public void EnterShop(VisitData visitData)
    {
        // Order matters: SetCharacter picks the skeleton that Enter and SetEmotion then animate.
        SetCharacter(visitData.character, visitData.hasBlackEyes, visitData.GetCharacterSkin());
        this.Enter();
        SetEmotion(visitData.entryEmotion);
    }

    public void SetEmotion(Emotion emotion)
    {
        // The animation name comes from the lower-cased enum name, so a value named Happy would
        // loop emotion_happy on track 3.
        activeSkeleton.AnimationState.SetAnimation(3, "emotion_" + emotion.ToString().ToLower(), true);
    }

    /// <summary>
    /// Set the Spine Animation and activate the GameObject
    /// </summary>
    public void SetCharacter(CharacterData characterData, bool hasBlackEyes, CharacterSkin characterSkin)
    {
        // Skins b and c append that letter to the spine ID; any other skin value uses the bare ID.
        string type = "";
        if(characterSkin == CharacterSkin.b)
        {
            type = "b";
        }
        else if(characterSkin == CharacterSkin.c)
        {
            type = "c";
        }

        ActivateCharacterSkeleton(characterData.skeletonDataAsset);
        activeSkeleton.Skeleton.SetSkin(characterData.spineID + type);

        if (hasBlackEyes)
        {
            activeSkeleton.AnimationState.SetAnimation(2, "blackEyes2", true);
        }
        else
        {
            // this disables the animation, so only the base pose will be used
            activeSkeleton.AnimationState.SetEmptyAnimation(2, 0);
        }
        // After SetSkin, slots go back to the setup pose so the new skin's attachments are shown
        // in place of the old skin's.
        activeSkeleton.Skeleton.SetSlotsToSetupPose();
    }

    /// <summary>
    /// Enter the screen
    /// </summary>
    public void Enter()
    {
        // A zero mix duration starts enter at full weight instead of blending it in from what
        // track 20 held before.
        TrackEntry trackEntry = activeSkeleton.AnimationState.SetAnimation(20, "enter", false);
        trackEntry.MixDuration = 0;
        trackEntry.Complete += new AnimationState.TrackEntryDelegate(OnEntryComplete);
        // Applies the new state now rather than waiting for the component's own frame update.
        activeSkeleton.Update();
    }

    void OnEntryComplete(TrackEntry trackEntry)
    {
        // Removing with a new delegate works because delegate removal matches on target and
        // method.
        trackEntry.Complete -= new AnimationState.TrackEntryDelegate(OnEntryComplete);

        // Invoke the event if there are subscribers
        if (onCharacterEntered != null)
        {
            onCharacterEntered();
        }
    }

    public void Talk(Emotion emotion)
    {
        int max = 1;

        // Random.Range with ints excludes the upper bound, so with max at 1 the variant is always
        // 1 and the state is talking_1.
        int talkVariant = UnityEngine.Random.Range(1, max + 1);
        currentTalkState = "talking_" + talkVariant;

        talkTrack = activeSkeleton.AnimationState.SetAnimation(4, currentTalkState, true);
    }

    public void StopTalking()
    {
        // Blends track 4 out to empty over half a second instead of cutting the mouth movement
        // off.
        talkTrack = activeSkeleton.AnimationState.SetEmptyAnimation(4, 0.5f);
    }

    public void Exit()
    {
        // No mix duration is set here, unlike Enter, so exit blends in by the state's default mix.
        TrackEntry trackEntry = activeSkeleton.AnimationState.SetAnimation(20, "exit", false);
        trackEntry.Complete += new AnimationState.TrackEntryDelegate(OnExitComplete);
    }

    void OnExitComplete(TrackEntry trackEntry)
    {
        trackEntry.Complete -= new AnimationState.TrackEntryDelegate(OnExitComplete);

        // Invoke the event if there are subscribers
        if (onCharacterExited != null)
        {
            onCharacterExited();
        }
    }
}
