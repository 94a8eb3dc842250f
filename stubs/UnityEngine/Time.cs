// Stand-in for UnityEngine.Time: every frame lasts frameTime seconds of real time, scaled by timeScale.
namespace UnityEngine
{
    public static class Time
    {
        public const float frameTime = 0.02f;
        internal static bool inFixed;
        public static float timeScale = 1;
        public static float time { get; private set; }
        public static float fixedDeltaTime = 0.02f;
        public static float realtimeSinceStartup { get; private set; }
        /// <summary>
        /// A fixed 0.02 s per frame times timeScale, where Unity measures real frames.
        /// </summary>
        public static float deltaTime => inFixed ? fixedDeltaTime : frameTime * timeScale;

        internal static void BeginFrame()
        {
            realtimeSinceStartup += frameTime;
            time += frameTime * timeScale;
        }
        internal static void Reset()
        {
            inFixed = false; timeScale = 1; time = 0; realtimeSinceStartup = 0;
        }
    }
}
