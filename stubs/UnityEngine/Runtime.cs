// Stand-in for the Unity engine: time, input, logging and scene loading, written from the
// game's calls. Not the engine; see README.md.
using System;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get { return (float)(Host.frame / 60.0); } }
        public static float deltaTime { get { return 1f / 60f; } }
    }

    public static class Input
    {
        public static float GetAxis(string axisName)
        {
            float value;
            return Host.axes.TryGetValue(axisName, out value) ? value : 0f;
        }

        public static bool GetKeyDown(string name) { return Host.keysDown.Contains(name); }

        public static Vector2 mouseScrollDelta { get { return Host.scrollDelta; } }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.Error.WriteLine(message); }
        public static void LogWarning(object message, Object context) { Log("Warning: " + message); }
        public static void LogError(object message) { Log("Error: " + message); }
        public static void LogError(object message, Object context) { LogError(message); }
    }

    public static class Application
    {
        // Both load at the end of the frame.
        public static void LoadLevel(int index) { Host.pendingScene = index; }
        public static void LoadLevel(string name) { Host.pendingScene = Host.sceneNames.IndexOf(name); }
    }

    public static class Gizmos
    {
        public static Color color { get; set; }
        public static void DrawLine(Vector3 from, Vector3 to) { }
    }
}
