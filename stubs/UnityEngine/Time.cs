// Stands in for the Unity engine (UnityEngine.Time): frame time advanced by the PlayerLoop
// stand-in, scaled by timeScale.
namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }

        public static float deltaTime { get; internal set; }

        public static float timeScale { get; set; } = 1f;
    }
}
