// Stand-in for UnityEngine's Time (no engine here): the simulated clock the Engine advances, never the wall clock.
namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float realtimeSinceStartup { get; private set; }
        internal static int frameCount { get; private set; }

        public static float fixedDeltaTime
        {
            get { return Engine.FrameTime; }
        }

        internal static void Advance(float frameTime)
        {
            frameCount++;
            deltaTime = frameTime;
            time += deltaTime;
            realtimeSinceStartup += frameTime;
        }

        internal static void Clear()
        {
            time = 0f;
            deltaTime = 0f;
            realtimeSinceStartup = 0f;
            frameCount = 0;
        }
    }
}
