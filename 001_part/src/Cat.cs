/*
 * Drives one cat's Spine rig: it plays one-shot petting reactions, picks a random start spot, and
 * turns the head toward the mouse pointer. Start loops four look poses on tracks 5 to 8 at zero
 * alpha. CatController calls UpdateLookTowards every frame with the current state; it computes a
 * weight for each direction, and GetDisplacement eases each track's Alpha toward that weight.
 * CatController reads the public animation names, touch areas and walk end points and drives them.
 */
using System;
using UnityEngine;
using Spine.Unity;
using Spine;
using UnityEngine.InputSystem;

public class Cat : MonoBehaviour {

    /// <summary>
    /// Candidate spawn points. RandomiseStartPos picks one uniformly, and an empty array leaves the
    /// cat where it is.
    /// </summary>
    public Transform[] catPositions;

    /// <summary>
    /// Click targets for the sleeping and sitting poses. CatController enables only the one that
    /// matches the state and mirrors both with the facing direction.
    /// </summary>
    public GameObject touchArea_Sleeping;
    public GameObject touchArea_Sitting;

    /// <summary>
    /// CatController tests the pointer against this rect's local bounds to trigger a swat while the
    /// cat sits.
    /// </summary>
    public RectTransform swatAreaBounds;

    public SkeletonGraphic skeleton;

    [SpineBone]
    public string faceBone;
    Bone bone;

    Vector3 lookTargetPos;

    [SpineAnimation]
    public string move_Sit;

    [SpineAnimation]
    public string move_LayDown;
    [SpineAnimation]
    public string anim_Sitting;

    [SpineAnimation]
    public string anim_SittingPurr;

    [SpineAnimation]
    public string anim_SittingSwat;

    [SpineAnimation]
    public string[] anims_SittingStartled;

    [SpineAnimation]
    public string anim_SittingScared;

    [SpineAnimation]
    public string anim_PawLick;

    [SpineAnimation]
    public string anim_Sleeping;
    [SpineAnimation]
    public string anim_SleepingPurr;
    [SpineAnimation]
    public string anim_SleepingPaw;

    [SpineAnimation]
    public string anim_SleepyWake;

    [SpineAnimation]
    public string[] anims_SleepingStartled;

    [SpineAnimation]
    public string anim_Walk;



    [SpineAnimation]
    public string[] anims_Tail_Sitting;
    [SpineAnimation]
    public string[] anims_Tail_Sleeping;

    [SpineAnimation]
    public string anim_Blink;


    [SpineAnimation]
    public string pose_LookLeft;

    [SpineAnimation]
    public string pose_LookRight;

    [SpineAnimation]
    public string pose_LookStraight;

    [SpineAnimation]
    public string pose_LookUp;

    [SpineAnimation]
    public string pose_LookDown;

    [SpineAnimation]
    public string pose_Standing;

    public CatPurrAnim purrAnim;

    public Transform pos_Left;
    public Transform pos_Right;

    float lookSpeed = 4;

    /// <summary>
    /// Entries for the four looping look poses on tracks 5 to 8. Their Alpha values act as blend
    /// weights.
    /// </summary>
    TrackEntry track_LookLeft;
    TrackEntry track_LookRight;
    TrackEntry track_LookUp;
    TrackEntry track_LookDown;

    /// <summary>
    /// All four look poses start at once with zero alpha, so head direction can be blended purely
    /// by weight without restarting animations.
    /// </summary>
    void Start() {
        bone = skeleton.Skeleton.FindBone(faceBone);

        track_LookRight = skeleton.AnimationState.SetAnimation(5, pose_LookRight, true);
        track_LookLeft = skeleton.AnimationState.SetAnimation(6, pose_LookLeft, true);
        track_LookUp = skeleton.AnimationState.SetAnimation(7, pose_LookUp, true);
        track_LookDown = skeleton.AnimationState.SetAnimation(8, pose_LookDown, true);

        track_LookRight.Alpha = 0;
        track_LookLeft.Alpha = 0;
        track_LookUp.Alpha = 0;
        track_LookDown.Alpha = 0;
    }

    /// <summary>
    /// Only Standing is handled; any other pose leaves track 0 unchanged.
    /// </summary>
    public void SetPose(CatPose pose) {
        if (pose == CatPose.Standing) {
            skeleton.AnimationState.SetAnimation(0, pose_Standing, true);
        }
    }

    /// <summary>
    /// Petting: the cat purrs once with its head tilted into the hand, and the pet is counted.
    /// </summary>
    public void DoPurrWithHeadTilt() {
        skeleton.AnimationState.SetAnimation(2, purrAnim.anim_LiftHeadPurr, false);
        skeleton.AnimationState.SetAnimation(3, purrAnim.anim_LiftHeadPurr_Eyes, false);
        // Empty animations are queued after each one-shot, so tracks 2 and 3 mix out over 0.25 s
        // to the lower tracks instead of holding the last frame.
        skeleton.AnimationState.AddEmptyAnimation(2, 0.25f, 0f);
        skeleton.AnimationState.AddEmptyAnimation(3, 0.25f, 0f);
        SoundManager.PlaySingle(SoundManager.Instance.sfx.catPurr2);
        AchievementHandler.IncrementStat(AchievementHandler.statName_CatPets);
    }

    public void RandomiseStartPos() {
        if (catPositions.Length > 0) {
            transform.position = catPositions[UnityEngine.Random.Range(0, catPositions.Length)].position;
        }
    }

    /// <summary>
    /// Works out a target weight for each look pose from the pointer and eases each track toward
    /// it. States other than Sitting, Purring and Swatting keep all targets at zero, and so does a
    /// missing mouse or a pointer farther than 4 units, so the head drifts back to neutral.
    /// </summary>
    public void UpdateLookTowards(CatState catState) {
        if (bone != null) {
            float up = 0;
            float left = 0;
            float down = 0;
            float right = 0;
            switch (catState) {
                case CatState.Sitting:
                case CatState.Purring:
                case CatState.Swatting:
                {
                        if (Mouse.current != null) {
                            Vector2 screenMouse = Camera.main.ScreenToWorldPoint(Mouse.current.position.ReadValue());

                            // The bone's world position is multiplied by 100 and passed through
                            // the skeleton's transform, which puts the head in the same world
                            // space as the pointer.
                            Vector2 catHead = skeleton.transform.TransformPoint(new Vector3(bone.WorldX * 100, bone.WorldY * 100));

                            float dist = Vector2.Distance(catHead, screenMouse);

                            if (dist < 4) {

                                // Vector from the pointer to the head. Example: a pointer straight
                                // above gives direction (0, -d), ang2 -90 and ang 90, so right 0,
                                // left 0, up 1, down 0. A pointer up and to the right at 45
                                // degrees gives ang2 -135, so right 0.5 and up 0.5.
                                Vector2 direction = catHead - screenMouse;

                                float ang2 = Vector2.SignedAngle(Vector2.right, direction);

                                float ang = Mathf.Abs(ang2);

                                right = ((ang - 90) / 90);

                                right = Mathf.Clamp01(right);

                                left = ((90-ang) / 90);

                                left = Mathf.Clamp01(left);

                                // A negative ang2 means the pointer is above the head. The up
                                // weight peaks at 1 straight above and falls to 0 at pure left or
                                // right.
                                if (ang2 < 0) {
                                    if (ang > 90) {
                                        up = ((180 - ang) / 90);
                                    } else {
                                        up = ang / 90;
                                    }
                                }

                                up = Mathf.Clamp01(up);

                                if (ang2 > 0) {

                                    if (ang > 90) {
                                        down = ((180 - ang) / 90);
                                    } else {
                                        down = (ang / 90);
                                    }                                     
                                }
                                down = Mathf.Clamp01(down);
                            }
                        }

                        break;
                    }
            }



            // A negative ScaleX mirrors the art, so the left and right weights are swapped to keep
            // the head turning toward the pointer.
            if (skeleton.Skeleton.ScaleX < 0) {
                float tempLeft = right;
                right = left;
                left = tempLeft;
            }

            track_LookRight.Alpha += GetDisplacement(track_LookRight, right);
            track_LookLeft.Alpha += GetDisplacement(track_LookLeft, left);
            track_LookUp.Alpha += GetDisplacement(track_LookUp, up);
            track_LookDown.Alpha += GetDisplacement(track_LookDown, down);
        }
    }
    /// <summary>
    /// Returns a signed step that moves Alpha toward look by at most lookSpeed * deltaTime, clamped
    /// to the remaining gap so it lands exactly. Example: Alpha 0, look 1 and deltaTime 0.016 give
    /// a step of 0.064, so a full turn takes about a quarter second.
    /// </summary>
    float GetDisplacement(TrackEntry track, float look) {
        int sign = 1;
        if (track.Alpha > look) {
            sign = -1;
        }

        float curDiff = Mathf.Abs(look - track.Alpha);

        float speed = Mathf.Clamp(lookSpeed * Time.deltaTime, 0, curDiff);
        return sign * speed;
    }

}
