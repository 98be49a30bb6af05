// Stand-in for UnityEngine.Time: advanced once per frame by the player loop from the real clock.
using System.Diagnostics;

namespace UnityEngine
{
    public static class Time
    {
        private static readonly Stopwatch s_clock = Stopwatch.StartNew();
        private static double s_lastFrame;

        public static float time { get; private set; }
        /// <summary>
        /// Inside FixedUpdate Unity returns fixedDeltaTime here, but this stub always gives the
        /// frame's scaled delta.
        /// </summary>
        public static float deltaTime { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float timeScale { get; set; } = 1f;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float maximumDeltaTime { get; set; } = 1f / 3f;
        public static int frameCount { get; private set; }
        public static float realtimeSinceStartup => (float)s_clock.Elapsed.TotalSeconds;

        internal static void BeginFrame()
        {
            double now = s_clock.Elapsed.TotalSeconds;
            float unscaled = frameCount == 0 ? 0f : (float)(now - s_lastFrame);
            s_lastFrame = now;
            frameCount++;
            unscaledDeltaTime = unscaled;
            unscaledTime += unscaled;
            deltaTime = Mathf.Min(unscaled, maximumDeltaTime) * timeScale;
            time += deltaTime;
        }
    }
}
