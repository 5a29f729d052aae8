// Stand-in for Spine: TrackEntry, one animation playing (or queued) on a track, with its times and listeners.
using System;

namespace Spine
{
    public class TrackEntry
    {
        public readonly Animation Animation;
        public readonly int TrackIndex;
        public bool Loop, Reverse;
        public float TrackTime, TimeScale = 1f, Alpha = 1f, MixDuration, Delay;
        public float AnimationStart, AnimationEnd;
        public float TrackEnd = float.MaxValue;
        public TrackEntry Next;

        public event AnimationState.TrackEntryDelegate Start, End, Complete;
        public event AnimationState.TrackEntryEventDelegate Event;

        internal float lastTime = -1f;

        internal TrackEntry(int trackIndex, Animation animation, bool loop)
        {
            TrackIndex = trackIndex;
            Animation = animation;
            Loop = loop;
            AnimationEnd = animation.Duration;
        }

        /// <summary>The time within the animation: wrapped for a looping entry, held at the end otherwise.</summary>
        public float AnimationTime
        {
            get
            {
                float duration = AnimationEnd - AnimationStart;
                if (Loop && duration > 0f) return AnimationStart + TrackTime % duration;
                return Math.Min(AnimationStart + TrackTime, AnimationEnd);
            }
        }

        /// <summary>The track time at which the current loop (or the whole animation) completes.</summary>
        public float TrackComplete
        {
            get
            {
                float duration = AnimationEnd - AnimationStart;
                if (duration <= 0f) return TrackTime;
                if (Loop) return duration * ((int)(TrackTime / duration) + 1);
                return TrackTime < duration ? duration : TrackTime;
            }
        }

        internal void RaiseStart() { if (Start != null) Start(this); }
        internal void RaiseEnd() { if (End != null) End(this); }
        internal void RaiseComplete() { if (Complete != null) Complete(this); }
        internal void RaiseEvent(Spine.Event e) { if (Event != null) Event(this, e); }

        public override string ToString() { return Animation.Name; }
    }
}
