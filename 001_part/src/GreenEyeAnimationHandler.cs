/*
 * Drives an eye skeleton's pupil bone and a darkness fade. Each frame the pupil follows the input
 * position when it is within lookRadius; otherwise the pupil rests at centre and now and then
 * glances at a random nearby point. LookAt clamps and smooths the target and stores it in
 * prevLookPos. Darkness is read from the item's location every frame and on the item's event, with
 * separate thresholds for entering and leaving. The enable and disable events, the getters and the
 * setters let another component save this state when the eye is disabled and put it back when it
 * is enabled again.
 */
using System;
using Spine;
using Spine.Unity;
using UnityEngine;

public class GreenEyeAnimationHandler : MonoBehaviour
{
    public event Action<GreenEyeAnimationHandler> onEnabled;
    public event Action<GreenEyeAnimationHandler> onDisabled;
    
    [SerializeField][SpineAnimation] string anim_DarkFadeOut;
    
    SkeletonGraphic skeletonGraphic;
    Bone bone_Pupil;
    
    float lookRadius = 5f;
    float boneRadiusLimit = 0.3f;
    
    float smoothTime = 0.2f;
    Vector2 eyeVelocity = Vector2.zero;

    /// <summary>
    /// waitTime counts down the pause before the next random glance, and lookingAtRandomWaitTime
    /// counts down how long the current glance lasts.
    /// </summary>
    float waitTime;
    float lookingAtRandomWaitTime;
    bool lookingAtRandom;
    int lookCount;
    
    Vector2 randomPos;
    Vector2 prevLookPos;
    
    Item item;

    bool isInDarkness;

    void Awake()
    {
        item = GetComponentInParent<Item>();
        skeletonGraphic = GetComponent<SkeletonGraphic>();
        bone_Pupil = skeletonGraphic.Skeleton.FindBone("Pupil");
        
        prevLookPos = Vector2.zero;
        lookCount = 0;
        // lookingAtRandom is still false here, so this leaves waitTime at zero, and the first
        // frame with no nearby pointer starts a glance at once.
        StopLookingAtRandom();
    }

    void OnEnable()
    {
        item.onLocationDarknessChanged += OnDarknessChanged;
        
        CheckForDarkness();
        
        onEnabled?.Invoke(this);
    }

    void OnDisable()
    {
        item.onLocationDarknessChanged -= OnDarknessChanged;
        
        onDisabled?.Invoke(this);
    }

    void Update()
    {
        LookAtStuff();
        
        CheckForDarkness();
    }

    void LookAtStuff()
    {
        Vector2 pos = Utilities.InputPos();
        
        if (Vector2.Distance(pos, transform.position) < lookRadius)
        {
            StopLookingAtRandom();
            
            LookAt(pos);
        }
        else
        {
            if (lookingAtRandom)
            {
                lookingAtRandomWaitTime -= Time.deltaTime;

                if (lookingAtRandomWaitTime <= 0)
                {
                    StopLookingAtRandom();
                    
                    lookCount++;
                    
                    // Range with ints excludes its maximum, so another glance follows at once with
                    // chance 1/(lookCount+1): one half after one glance, one third after two.
                    // Otherwise the count resets and the 3 to 10 second pause set by
                    // StopLookingAtRandom applies.
                    if (UnityEngine.Random.Range(0, lookCount + 1) == 0)
                    {
                        waitTime = 0;
                    }
                    else
                    {
                        lookCount = 0;
                    }
                }
            }

            waitTime -= Time.deltaTime;

            if (waitTime <= 0)
            {
                if (!lookingAtRandom)
                {
                    SetNewRandomPos();
                }
                
                LookAt(randomPos);
            }
            else
            {
                // The skeleton graphic sits on this same object, so its own position maps to the
                // local origin and the pupil eases back to centre.
                LookAt(transform.position);
            }
        }
    }

    void StopLookingAtRandom()
    {
        if (lookingAtRandom)
        {
            lookingAtRandom = false;
            waitTime = UnityEngine.Random.Range(3f, 10f);
        }
    }

    void SetNewRandomPos()
    {
        lookingAtRandom = true;
        lookingAtRandomWaitTime = UnityEngine.Random.Range(0.5f, 3f);
        
        // Integer Range gives whole-number offsets from -10 to 9 on each axis.
        randomPos = (Vector2) transform.position + new Vector2(UnityEngine.Random.Range(-10, 10), UnityEngine.Random.Range(-10, 10));
    }

    void LookAt(Vector2 lookPos)
    {
        // Convert world position to local position
        Vector2 localPointWithBoneOffset = skeletonGraphic.transform.InverseTransformPoint(lookPos) * 0.01f;

        // Apply bone limit
        if (localPointWithBoneOffset.magnitude > boneRadiusLimit)
        {
            // For example, a local point of (50, 0) scales to (0.5, 0) and is then clamped to
            // (0.3, 0).
            localPointWithBoneOffset = localPointWithBoneOffset.normalized * boneRadiusLimit;
        }

        // Smoothing starts from the last stored position and carries eyeVelocity across frames, so
        // the pupil glides over about smoothTime instead of jumping.
        Vector2 eyeTargetPos = Vector2.SmoothDamp(
            prevLookPos,
            localPointWithBoneOffset,
            ref eyeVelocity,
            smoothTime
        );
        
        bone_Pupil.SetPositionSkeletonSpace(eyeTargetPos);

        prevLookPos = eyeTargetPos;
    }

    public Vector2 GetLocalPupilBonePos()
    {
        return prevLookPos;
    }

    public void SetPupilBonePos(Vector2 localPos)
    {
        bone_Pupil.SetPositionSkeletonSpace(localPos);
        skeletonGraphic.Update();
        prevLookPos = localPos;
    }

    void CheckForDarkness()
    {
        // An item with no location counts as darkness 0, so the eye leaves the dark.
        if (item.currentLocation == null)
        {
            OnDarknessChanged(0);
        }
        else
        {
            OnDarknessChanged(item.currentLocation.GetDarkness());
        }
    }
    
    /// <summary>
    /// Entering needs a darkness of 1 or more, but leaving needs less than 0.8, so a value such as
    /// 0.9 keeps whichever state is current.
    /// </summary>
    void OnDarknessChanged(float newDarkness)
    {
        if (isInDarkness)
        {
            if (newDarkness < 0.8f)
            {
                ExitDark();
            }
        }
        else
        {
            if (newDarkness >= 1)
            {
                EnterDark();
            }
        }
    }

    void EnterDark()
    {
        isInDarkness = true;
        
        // While dark, the fade animation on track 5 is held at its start; ExitDark restarts it at
        // normal speed so it plays through.
        TrackEntry trackEntry = skeletonGraphic.AnimationState.SetAnimation(5, anim_DarkFadeOut, false);
        trackEntry.MixDuration = 0;
        trackEntry.TimeScale = 0;
    }

    void ExitDark()
    {
        isInDarkness = false;
        
        TrackEntry trackEntry = skeletonGraphic.AnimationState.SetAnimation(5, anim_DarkFadeOut, false);
        trackEntry.MixDuration = 0;
        trackEntry.TimeScale = 1;
    }

    public AnimState GetDarkState()
    {
        // Track 5 stays empty until the eye has first entered or left the dark, and until then
        // there is no state to save.
        TrackEntry trackEntry = skeletonGraphic.AnimationState.GetCurrent(5);
        if (trackEntry == null)
        {
            return null;
        }
        
        // t is the normalised progress; for example, 0.5 seconds into a 2 second animation gives
        // 0.25.
        AnimState animState = new AnimState()
        {
            animName = anim_DarkFadeOut, trackIndex = 5, t = trackEntry.AnimationTime / trackEntry.AnimationEnd, looping = false,
            timeScale = trackEntry.TimeScale
        };
        return animState;
    }

    public void ApplyState(AnimState animState)
    {
        animState.ApplyTo(skeletonGraphic);
    }
}
