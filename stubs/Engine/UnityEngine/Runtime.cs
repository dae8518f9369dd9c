// Stand-in for the Unity engine's runtime services: Time, Input and Touch, PlayerPrefs (kept in a file),
// Resources, Application and AsyncOperation, QualitySettings, Debug, Random, Screen and GUI.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        internal static bool inFixedStep;
        internal static float frameDeltaTime;

        public static float timeScale = 1f;
        public static float fixedDeltaTime = 0.02f;
        public static float deltaTime { get { return inFixedStep ? fixedDeltaTime : frameDeltaTime; } }
        /// <summary>
        /// Returns the unsmoothed delta time, unlike Unity, which smooths it over recent frames.
        /// </summary>
        public static float smoothDeltaTime { get { return deltaTime; } }
        public static float timeSinceLevelLoad { get { return Host.time - Host.levelLoadTime; } }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        public static bool GetKeyDown(string name) { return Host.keysDown.Contains(name); }
        public static int touchCount { get { return Host.touches.Count; } }
        public static Touch[] touches { get { return Host.touches.ToArray(); } }
        public static Touch GetTouch(int index) { return Host.touches[index]; }
    }

    /// <summary>Saved preferences, kept in a file; Host sets where with PlayerPrefs.Open.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, string> values = new Dictionary<string, string>();
        static string file;

        public static void Open(string path)
        {
            file = path;
            values.Clear();
            if (!File.Exists(path)) return;
            foreach (string line in File.ReadAllLines(path))
            {
                int tab = line.IndexOf('\t');
                if (tab > 0) values[line.Substring(0, tab)] = line.Substring(tab + 1);
            }
        }

        static void Save()
        {
            if (file == null) return;
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, string> pair in values) lines.Add(pair.Key + "\t" + pair.Value);
            File.WriteAllLines(file, lines);
        }

        public static bool HasKey(string key) { return values.ContainsKey(key); }

        public static int GetInt(string key, int defaultValue = 0)
        {
            string value;
            int result;
            return values.TryGetValue(key, out value) && int.TryParse(value, out result) ? result : defaultValue;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            string value;
            return values.TryGetValue(key, out value) ? value : defaultValue;
        }

        /// <summary>
        /// Rewrites the whole file on every set, unlike Unity, which keeps changes in memory until
        /// PlayerPrefs.Save or quit.
        /// </summary>
        public static void SetInt(string key, int value) { values[key] = value.ToString(); Save(); }

        public static void SetString(string key, string value) { values[key] = value; Save(); }
    }

    public static class Resources
    {
        public static Object Load(string path) { return Host.LoadAsset(path); }
    }

    public class AsyncOperation
    {
        public float progress;
        public bool isDone;
    }

    public static class Application
    {
        public static int targetFrameRate = -1;

        public static AsyncOperation LoadLevelAsync(string levelName) { return Host.LoadSceneAsync(levelName); }
    }

    public static class QualitySettings
    {
        internal static int level = 1;

        /// <summary>
        /// Only stores the index and ignores applyExpensiveChanges, unlike Unity, which uses it.
        /// </summary>
        public static void SetQualityLevel(int index, bool applyExpensiveChanges) { level = index; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.Error.WriteLine(message); }
        public static void LogWarning(object message) { Console.Error.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
    }

    public static class Random
    {
        internal static System.Random generator = new System.Random();

        public static int Range(int min, int max) { return max > min ? generator.Next(min, max) : min; }

        public static float Range(float min, float max) { return min + (float)generator.NextDouble() * (max - min); }
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed width, unlike Unity, which reports the actual screen width.
        /// </summary>
        public static int width = 960;
    }

    public class GUIStyle
    {
    }

    public static class GUI
    {
        /// <summary>
        /// Draws nothing and ignores position and style, only recording the text in Host.GuiLabels,
        /// where Unity draws the label.
        /// </summary>
        public static void Label(Rect position, string text, GUIStyle style) { Host.GuiLabels.Add(text); }
    }
}
