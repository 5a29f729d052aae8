// Stand-in for Spine.Unity: extension helpers on skeleton parts, and the time look-ups the game calls on its skeletons.
using UnityEngine;

namespace Spine.Unity
{
    public static class SkeletonExtensions
    {
        /// <summary>Moves the bone so that its skeleton-space position is the given point.</summary>
        public static void SetPositionSkeletonSpace(this Bone bone, Vector2 skeletonSpacePosition)
        {
            bone.SetWorldPosition(skeletonSpacePosition.x, skeletonSpacePosition.y);
        }

        /// <summary>Duration of the named animation in the skeleton's data.</summary>
        public static float GetAnimationTime(this SkeletonGraphic skeletonGraphic, string animationName)
        {
            Animation a = skeletonGraphic.Skeleton.Data.FindAnimation(animationName);
            return a != null ? a.Duration : SkeletonData.DefaultDuration;
        }

        /// <summary>Time of the named event within the named animation; 0 when the animation has no such event.</summary>
        public static float GetEventTime(this SkeletonGraphic skeletonGraphic, string animationName, string eventName)
        {
            Animation a = skeletonGraphic.Skeleton.Data.FindAnimation(animationName);
            Event e = a == null ? null : a.Events.Find(x => x.Data.Name == eventName);
            return e != null ? e.Time : 0f;
        }

        public static void GoToEnd(this TrackEntry trackEntry) { trackEntry.TrackTime = trackEntry.AnimationEnd - trackEntry.AnimationStart; }

        public static void GoToStart(this TrackEntry trackEntry) { trackEntry.TrackTime = 0f; }
    }
}
