// Stand-in for Spine: AnimationState, the tracks of playing animations, advanced by its skeleton component each frame and raising Start/Event/Complete/End.
using System;
using System.Collections.Generic;

namespace Spine
{
    /// <summary>
    /// Keeps track timing and raises track events but never mixes one entry into the next: a
    /// replaced entry ends at once, where Spine crossfades from it before it ends.
    /// </summary>
    public class AnimationState
    {
        public delegate void TrackEntryDelegate(TrackEntry trackEntry);
        public delegate void TrackEntryEventDelegate(TrackEntry trackEntry, Spine.Event e);

        /// <summary>
        /// Spine's AnimationState also has Interrupt and Dispose events, which this stub neither
        /// declares nor raises.
        /// </summary>
        public event TrackEntryDelegate Start, End, Complete;
        public event TrackEntryEventDelegate Event;

        public float TimeScale = 1f;

        private readonly SkeletonData data;
        private readonly List<TrackEntry> tracks = new List<TrackEntry>();

        /// <summary>
        /// Spine's constructor takes an AnimationStateData, which also gives the mix durations
        /// between animations.
        /// </summary>
        public AnimationState(SkeletonData data) { this.data = data; }

        public TrackEntry GetCurrent(int trackIndex) { return trackIndex >= 0 && trackIndex < tracks.Count ? tracks[trackIndex] : null; }

        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop) { return SetAnimation(trackIndex, Find(animationName), loop); }

        public TrackEntry SetAnimation(int trackIndex, Animation animation, bool loop)
        {
            TrackEntry entry = new TrackEntry(trackIndex, animation, loop);
            SetCurrent(trackIndex, entry);
            return entry;
        }

        /// <summary>Queues an animation after the track's last one; a delay of 0 or less is counted from that one's completion.</summary>
        public TrackEntry AddAnimation(int trackIndex, string animationName, bool loop, float delay) { return AddAnimation(trackIndex, Find(animationName), loop, delay); }

        public TrackEntry AddAnimation(int trackIndex, Animation animation, bool loop, float delay)
        {
            TrackEntry last = GetCurrent(trackIndex);
            TrackEntry entry = new TrackEntry(trackIndex, animation, loop);
            if (last == null)
            {
                SetCurrent(trackIndex, entry);
                entry.Delay = Math.Max(delay, 0f);
                return entry;
            }
            while (last.Next != null) last = last.Next;
            last.Next = entry;
            entry.Delay = delay <= 0f ? Math.Max(delay + last.TrackComplete - entry.MixDuration, 0f) : delay;
            return entry;
        }

        /// <summary>Replaces the track with an empty animation that leaves the track after the mix duration.</summary>
        public TrackEntry SetEmptyAnimation(int trackIndex, float mixDuration)
        {
            TrackEntry entry = SetAnimation(trackIndex, Empty(), false);
            entry.MixDuration = entry.TrackEnd = mixDuration;
            return entry;
        }

        public TrackEntry AddEmptyAnimation(int trackIndex, float mixDuration, float delay)
        {
            TrackEntry entry = AddAnimation(trackIndex, Empty(), false, delay);
            if (delay <= 0f && entry != GetCurrent(trackIndex)) entry.Delay = Math.Max(entry.Delay - mixDuration, 0f);
            entry.MixDuration = entry.TrackEnd = mixDuration;
            return entry;
        }

        public void SetEmptyAnimations(float mixDuration)
        {
            for (int i = 0; i < tracks.Count; i++)
                if (tracks[i] != null) SetEmptyAnimation(i, mixDuration);
        }

        public void ClearTrack(int trackIndex)
        {
            TrackEntry entry = GetCurrent(trackIndex);
            if (entry == null) return;
            tracks[trackIndex] = null;
            entry.Next = null;
            Raise(End, entry, entry.RaiseEnd);
        }

        public void ClearTracks()
        {
            for (int i = 0; i < tracks.Count; i++) ClearTrack(i);
        }

        /// <summary>Poses come from timelines, which this stand-in does not hold; reports whether any track is playing.</summary>
        public bool Apply(Skeleton skeleton) { return tracks.Exists(t => t != null); }

        public void Update(float delta)
        {
            delta *= TimeScale;
            TrackEntry[] current = tracks.ToArray();
            for (int i = 0; i < current.Length; i++)
            {
                TrackEntry entry = current[i];
                if (entry == null || tracks[i] != entry) continue;
                float d = delta;
                if (entry.Delay > 0f)
                {
                    entry.Delay -= d;
                    if (entry.Delay > 0f) continue;
                    d = -entry.Delay;
                    entry.Delay = 0f;
                }
                Advance(entry, d * entry.TimeScale);
                if (tracks[i] != entry) continue;
                TrackEntry next = entry.Next;
                if (next != null)
                {
                    if (entry.TrackTime < next.Delay) continue;
                    float over = entry.TrackTime - next.Delay;
                    next.Delay = 0f;
                    entry.Next = null;
                    SetCurrent(i, next);
                    if (tracks[i] == next) Advance(next, over * next.TimeScale);
                }
                else if (entry.TrackTime >= entry.TrackEnd) ClearTrack(i);
            }
        }

        private void Advance(TrackEntry entry, float dt)
        {
            entry.TrackTime += dt;
            float now = entry.TrackTime, last = entry.lastTime;
            entry.lastTime = now;
            if (now <= last) return;
            float duration = entry.AnimationEnd - entry.AnimationStart;
            // Timeline events and Complete fire from Update here, even if Apply is never called,
            // whereas Spine queues them in Apply.
            foreach (Spine.Event e in entry.Animation.Events)
            {
                float t = e.Time - entry.AnimationStart;
                if (t < 0f || t > duration) continue;
                int loops = entry.Loop && duration > 0f ? (int)(now / duration) : 0;
                for (int k = entry.Loop && duration > 0f ? Math.Max(0, (int)(last / duration)) : 0; k <= loops; k++)
                {
                    float at = t + k * duration;
                    if (at > last && at <= now) RaiseEvent(entry, e);
                }
            }
            bool complete = entry.Loop
                ? duration <= 0f || (int)(now / duration) > (int)(Math.Max(last, 0f) / duration)
                : last < duration && now >= duration;
            if (complete) Raise(Complete, entry, entry.RaiseComplete);
        }

        private void SetCurrent(int trackIndex, TrackEntry entry)
        {
            while (tracks.Count <= trackIndex) tracks.Add(null);
            TrackEntry old = tracks[trackIndex];
            tracks[trackIndex] = entry;
            if (old != null)
            {
                old.Next = null;
                Raise(End, old, old.RaiseEnd);
            }
            Raise(Start, entry, entry.RaiseStart);
        }

        private void Raise(TrackEntryDelegate stateHandlers, TrackEntry entry, Action entryHandlers)
        {
            entryHandlers();
            if (stateHandlers != null) stateHandlers(entry);
        }

        private void RaiseEvent(TrackEntry entry, Spine.Event e)
        {
            entry.RaiseEvent(e);
            if (Event != null) Event(entry, e);
        }

        private Animation Find(string animationName)
        {
            // An unknown name gives a fresh animation of SkeletonData.DefaultDuration, whereas
            // Spine's SetAnimation and AddAnimation throw ArgumentException instead.
            return data.FindAnimation(animationName) ?? new Animation(animationName, SkeletonData.DefaultDuration);
        }

        private static Animation Empty() { return new Animation("<empty>", 0f); }
    }
}
