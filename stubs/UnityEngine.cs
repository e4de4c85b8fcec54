// Stands in for the Unity engine: only the members that Idle_game.cs calls.
namespace UnityEngine
{
    public class MonoBehaviour { }

    public static class Time
    {
        public static float deltaTime; // set by the player before each Update
    }

    public static class Mathf
    {
        public static float Ceil(float f) => (float)System.Math.Ceiling(f);
        public static float Sqrt(float f) => (float)System.Math.Sqrt(f);
    }

    public static class Application
    {
        public static bool quitAsked;
        /// <summary>
        /// This only sets a flag, unlike Unity, which closes the player.
        /// </summary>
        public static void Quit() => quitAsked = true;
    }
}

namespace UnityEngine.UI
{
    public class Text
    {
        public string text;
    }
}
