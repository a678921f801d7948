// Stand-in for UnityEngine's Time (no engine here): the simulated clock the Engine advances, never the wall clock.
namespace UnityEngine
{
    public static class Time
    {
        private static float _timeScale = 1f;

        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float realtimeSinceStartup { get; private set; }
        internal static int frameCount { get; private set; }

        public static float fixedDeltaTime
        {
            get { return Engine.FrameTime; }
        }

        public static float timeScale
        {
            get { return _timeScale; }
            set { _timeScale = value < 0f ? 0f : value; }
        }

        internal static void Advance(float frameTime)
        {
            frameCount++;
            deltaTime = frameTime * _timeScale;
            unscaledDeltaTime = frameTime;
            time += deltaTime;
            realtimeSinceStartup += frameTime;
        }

        internal static void Clear()
        {
            _timeScale = 1f;
            time = 0f;
            deltaTime = 0f;
            unscaledDeltaTime = 0f;
            realtimeSinceStartup = 0f;
            frameCount = 0;
        }
    }
}
