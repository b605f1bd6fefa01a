// Stand-in for UnityEngine's Camera, Material, PlayerPrefs, Time, Debug, Input and Application: not
// Unity, only the members that the project and the example call.
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour { }

    public class Material : Object
    {
        public Color color;
    }

    // Keeps its ints in a plain file in the working directory: read once, written at each change.
    public static class PlayerPrefs
    {
        const string path = "PlayerPrefs.txt";
        static Dictionary<string, int> all;

        static Dictionary<string, int> Load()
        {
            if (all == null)
                all = File.Exists(path) ? File.ReadAllLines(path).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1])) : new Dictionary<string, int>();
            return all;
        }

        public static int GetInt(string key, int defaultValue)
        {
            int value;
            return Load().TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Load()[key] = value;
            File.WriteAllLines(path, all.Select(p => p.Key + "=" + p.Value));
        }

        public static void DeleteAll()
        {
            all = new Dictionary<string, int>();
            File.Delete(path);
        }
    }

    public static class Time
    {
        // deltaTime is the frame's time times timeScale; time is the game time summed.
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static int frameCount { get; internal set; }
        public static float timeScale = 1;
    }

    public static class Debug
    {
        public static void Log(object message) { System.Console.WriteLine("Debug: " + message); }
    }

    public static class Input
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static float GetAxis(string axisName) { float v; return axes.TryGetValue(axisName, out v) ? v : 0; }
        // Called by the host, which plays the player's mouse.
        public static void SetAxis(string axisName, float value) { axes[axisName] = value; }
    }

    public static class Application
    {
        // Set by Quit, for the host to end its frame loop.
        public static bool quitRequested { get; internal set; }
        public static void OpenURL(string url) { System.Console.WriteLine("OpenURL " + url); }
        public static void Quit() { System.Console.WriteLine("Quit"); quitRequested = true; }
    }
}
