// Stand-in for the game engine: its static services (time, random numbers, resources, saved
// settings, input, log). Gizmos draw nothing here: there is no renderer.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float unscaledTime { get; internal set; }
        public static float timeScale { get; set; } = 1f;
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        /// <summary>
        /// The float overload can never return max, since NextDouble stays below 1; Unity's float
        /// Range includes max.
        /// </summary>
        public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
        public static int Range(int min, int max) { return random.Next(min, max); }
    }

    /// <summary>
    /// Loads from the Resources folder beside the assembly: a .prefab file gives a GameObject asset,
    /// one line a GameObject indented two spaces a level ("Name: Component, Component"); another file
    /// gives a TextAsset.
    /// </summary>
    public static class Resources
    {
        public static Object Load(string path)
        {
            string file = Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "Resources"), path + ".*").FirstOrDefault();
            if (file == null)
                return null;
            if (Path.GetExtension(file) != ".prefab")
                return new TextAsset { name = path, text = File.ReadAllText(file) };

            var levels = new List<GameObject>();
            foreach (string line in File.ReadAllLines(file).Where(l => l.Trim() != ""))
            {
                int depth = (line.Length - line.TrimStart().Length) / 2;
                string[] parts = line.Trim().Split(':');
                var g = new GameObject(parts[0]);
                if (depth == 0)
                    g.asset = true;
                else
                    g.transform.SetParent(levels[depth - 1].transform);
                levels.RemoveRange(depth, levels.Count - depth);
                levels.Add(g);
                foreach (string component in parts[1].Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries))
                    g.AddComponent(Engine.ComponentType(component));
            }
            return levels[0];
        }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in this dictionary for the run and are never written to disk, unlike
        /// Unity, which keeps them between sessions.
        /// </summary>
        internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static int GetInt(string key, int defaultValue = 0)
        {
            object value;
            return values.TryGetValue(key, out value) ? (int)value : defaultValue;
        }

        public static void SetInt(string key, int value) { values[key] = value; }

        public static string GetString(string key, string defaultValue = "")
        {
            object value;
            return values.TryGetValue(key, out value) ? (string)value : defaultValue;
        }
    }

    public static class Input
    {
        internal static bool mouseDown;

        /// <summary>
        /// Only button 0 can read true, from one shared flag; Unity reports each mouse button on
        /// its own.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
    }

    public static class Gizmos
    {
        public static Color color { get; set; }
        public static void DrawWireSphere(Vector3 center, float radius) { }
    }
}
