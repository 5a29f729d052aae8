// Stand-in for UnityEngine: Time, advanced by Engine.Step.
namespace UnityEngine
{
    public static class Time
    {
        private static float scaledDelta;
        internal static float fixedTime;
        internal static bool inFixedStep;

        public static float deltaTime { get { return inFixedStep ? fixedDeltaTime : scaledDelta; } }
        public static float unscaledDeltaTime { get; private set; }
        public static float smoothDeltaTime { get; private set; }
        public static float time { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float timeScale { get; set; } = 1f;
        /// <summary>
        /// In Unity, fixedDeltaTime is public and scripts may set it; here it is fixed at 0.02.
        /// </summary>
        internal const float fixedDeltaTime = 0.02f;
        public static int frameCount { get; private set; }

        /// <summary>
        /// Unity caps deltaTime at Time.maximumDeltaTime; here any dt is taken whole, however long
        /// the frame.
        /// </summary>
        internal static void Advance(float dt)
        {
            frameCount++;
            unscaledDeltaTime = dt;
            scaledDelta = dt * timeScale;
            smoothDeltaTime = frameCount == 1 ? scaledDelta : smoothDeltaTime + (scaledDelta - smoothDeltaTime) * 0.2f;
            time += scaledDelta;
            unscaledTime += dt;
        }

        internal static void Reset()
        {
            scaledDelta = unscaledDeltaTime = smoothDeltaTime = time = unscaledTime = fixedTime = 0f;
            frameCount = 0;
            timeScale = 1f;
        }
    }
}
