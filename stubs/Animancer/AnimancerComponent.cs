// Stand-in for Animancer: AnimancerComponent plays AnimationClips; its Update advances the playing state by Time.deltaTime and fires the end event.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Animancer
{
    public class AnimancerComponent : MonoBehaviour
    {
        [NonSerialized] private Dictionary<AnimationClip, AnimancerState> states;

        /// <summary>Plays the clip's state (made on first use) and stops the others; the state's events are cleared.</summary>
        public AnimancerState Play(AnimationClip clip)
        {
            if (states == null) states = new Dictionary<AnimationClip, AnimancerState>();
            AnimancerState state;
            if (!states.TryGetValue(clip, out state)) states[clip] = state = new AnimancerState(clip);
            foreach (AnimancerState other in states.Values)
                if (other != state) other.Stop();
            state.IsPlaying = true;
            state.Events.OnEnd = null;
            return state;
        }

        public void Stop()
        {
            if (states == null) return;
            foreach (AnimancerState state in states.Values) state.Stop();
        }

        private void Update()
        {
            if (states == null) return;
            foreach (AnimancerState state in new List<AnimancerState>(states.Values))
                if (state.IsPlaying) state.Advance(Time.deltaTime);
        }
    }

    public class AnimancerState
    {
        public readonly AnimationClip Clip;
        public float Time, Speed = 1f;
        public bool IsPlaying;
        public readonly AnimancerEvent.Sequence Events = new AnimancerEvent.Sequence();

        public AnimancerState(AnimationClip clip) { Clip = clip; }

        public float Length { get { return Clip.length; } }

        public float NormalizedTime
        {
            get { return Length > 0f ? Time / Length : 1f; }
            set { Time = value * Length; }
        }

        public void Stop() { IsPlaying = false; Time = 0f; }

        /// <summary>Moves time by the speed; once past the end (the start when playing backwards) the end event fires every frame.</summary>
        internal void Advance(float deltaTime)
        {
            Time += deltaTime * Speed;
            bool ended = Speed < 0f ? NormalizedTime <= 0f : NormalizedTime >= 1f;
            if (ended && Events.OnEnd != null) Events.OnEnd();
        }
    }

    public class AnimancerEvent
    {
        public class Sequence
        {
            public Action OnEnd;
        }
    }
}
