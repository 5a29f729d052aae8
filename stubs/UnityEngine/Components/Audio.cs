// Stand-in for UnityEngine: audio clips and sources. No sound plays; a playing source advances its time
// on the frame loop (unscaled, as audio runs on its own clock) and stops when its clip ends.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        public float length { get; private set; }

        /// <summary>
        /// Keeps only name and length and checks no argument, so a zero frequency gives an infinite
        /// or NaN length; Unity throws for non-positive samples, channels or frequency.
        /// </summary>
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
            => new AudioClip { name = name, length = (float)lengthSamples / frequency };
    }

    public sealed class AudioSource : Behaviour
    {
        private static readonly List<AudioSource> playing = new List<AudioSource>();

        [SerializeField] private float volumeValue = 1f;
        public AudioClip clip { get; set; }
        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }
        [NonSerialized] private bool playingClip;
        [NonSerialized] private float position;
        [NonSerialized] private readonly List<float> oneShotsLeft = new List<float>();

        static AudioSource() { Engine.Tick += Advance; }

        public float volume { get => volumeValue; set => volumeValue = Mathf.Clamp01(value); }
        public bool isPlaying => playingClip || oneShotsLeft.Count > 0;

        public float time
        {
            get => position;
            set => position = clip != null ? Mathf.Clamp(value, 0f, clip.length) : 0f;
        }

        public void Play()
        {
            if (clip == null) return;
            if (position >= clip.length) position = 0f;
            playingClip = true;
            Track();
        }

        public void Stop()
        {
            playingClip = false;
            position = 0f;
            oneShotsLeft.Clear();
        }

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            if (clip == null) return;
            oneShotsLeft.Add(clip.length);
            Track();
        }

        private void Track()
        {
            if (!playing.Contains(this)) playing.Add(this);
        }

        private static void Advance()
        {
            float dt = Time.unscaledDeltaTime;
            foreach (AudioSource s in playing.ToArray())
            {
                if (!Alive(s)) { playing.Remove(s); continue; }
                if (!s.isActiveAndEnabled) continue;
                float step = dt * Math.Abs(s.pitch);
                for (int i = s.oneShotsLeft.Count - 1; i >= 0; i--)
                {
                    s.oneShotsLeft[i] -= step;
                    if (s.oneShotsLeft[i] <= 0f) s.oneShotsLeft.RemoveAt(i);
                }
                if (s.playingClip)
                {
                    if (s.clip == null) s.playingClip = false;
                    else
                    {
                        s.position += step;
                        if (s.position >= s.clip.length)
                        {
                            if (s.loop && s.clip.length > 0f) s.position %= s.clip.length;
                            else { s.playingClip = false; s.position = 0f; }
                        }
                    }
                }
                if (!s.isPlaying) playing.Remove(s);
            }
        }
    }
}
