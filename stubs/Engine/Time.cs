// Stand-in for Unity's Time (engine stub): game time stepped by EngineHost; inside FixedUpdate it reads the physics clock.
namespace UnityEngine
{
    public static class Time
    {
        internal static double now, unscaledNow, fixedNow;
        internal static float frameDelta;
        internal static bool inFixedStep;
        static float scale = 1f;

        internal static double Current => inFixedStep ? fixedNow : now;
        public static float time => (float)Current;
        public static float deltaTime => inFixedStep ? fixedDeltaTime : frameDelta;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static int frameCount { get; internal set; }

        public static float timeScale
        {
            get => scale;
            set => scale = value < 0f ? 0f : value;
        }

        internal static void Reset()
        {
            now = unscaledNow = fixedNow = 0;
            frameDelta = 0f;
            inFixedStep = false;
            frameCount = 0;
            scale = 1f;
            fixedDeltaTime = 0.02f;
        }
    }
}
