// Stands in for part of Unity's engine: Time, advanced by Engine.Frame in fixed 1/60 s steps.
namespace UnityEngine
{
    public static class Time
    {
        private static float s_timeScale = 1f;

        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static int frameCount { get; private set; }
        public static float timeScale
        {
            get { return s_timeScale; }
            set { s_timeScale = value < 0f ? 0f : value; }
        }

        internal static void Advance()
        {
            frameCount++;
            // Here every frame lasts exactly Engine.FrameTime. In Unity, the measured length of
            // the frame sets deltaTime and unscaledDeltaTime.
            unscaledDeltaTime = Engine.FrameTime;
            unscaledTime += Engine.FrameTime;
            deltaTime = Engine.FrameTime * s_timeScale;
            time += deltaTime;
        }

        internal static void Reset()
        {
            s_timeScale = 1f;
            time = deltaTime = unscaledTime = unscaledDeltaTime = 0f;
            frameCount = 0;
        }
    }
}
