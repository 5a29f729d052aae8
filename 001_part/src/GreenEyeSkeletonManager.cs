/*
 * Subscribes to every listed handler's enable and disable events while this component is enabled.
 * Only one snapshot is kept, so each re-enabled handler receives the state of whichever handler
 * was disabled last.
 */
using UnityEngine;
using Spine.Unity;

/// <summary>Stores the state of multiple GreenEyeAnimationHandlers when disabled and restores it when they are enabled.</summary>
public class GreenEyeSkeletonManager : MonoBehaviour {
    [SerializeField]
    GreenEyeAnimationHandler[] animHandlers;

    Vector2 prevLocalPupilBonePos;
    AnimState prevDarkState;

    void OnEnable () {
        for (int i = 0; i < animHandlers.Length; i++) {
            animHandlers[i].onEnabled += OnSkeletonEnabled;
            animHandlers[i].onDisabled += OnSkeletonDisabled;
        }
    }

    void OnDisable () {
        for (int i = 0; i < animHandlers.Length; i++) {
            animHandlers[i].onEnabled -= OnSkeletonEnabled;
            animHandlers[i].onDisabled -= OnSkeletonDisabled;
        }
    }

    void OnSkeletonDisabled (GreenEyeAnimationHandler animHandler) {
        prevDarkState = animHandler.GetDarkState();
        prevLocalPupilBonePos = animHandler.GetLocalPupilBonePos();
    }

    void OnSkeletonEnabled (GreenEyeAnimationHandler animHandler) {
        // A null dark state means track 5 was empty, so only the pupil position is restored.
        if (prevDarkState != null) {
            animHandler.ApplyState(prevDarkState);
        }
        animHandler.SetPupilBonePos(prevLocalPupilBonePos);
    }
}
