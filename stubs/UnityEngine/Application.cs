// Stand-in for Unity 4's static services, not Unity itself: Application (levels, the browser),
// Screen (the window), Input (keys the host types), Time, PlayerPrefs (kept in memory), Random,
// Debug and GL, with only the members the game's scripts use.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Application
    {
        public static int loadedLevel { get; internal set; }

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void LoadLevel(int index)
        {
            if (Engine.HasLevel(index)) Engine.pendingLevel = index;
            else Console.WriteLine("Level " + index + " couldn't be loaded");
        }

        public static void LoadLevel(string name) { LoadLevel(Engine.LevelIndex(name)); }

        public static float GetStreamProgressForLevel(int index) { return Engine.HasLevel(index) ? 1 : 0; }
        public static bool CanStreamedLevelBeLoaded(int index) { return Engine.HasLevel(index); }

        /// <summary>The browser's stand-in: prints the address.</summary>
        public static void OpenURL(string url) { Console.WriteLine("OpenURL " + url); }
    }

    public struct Resolution
    {
        public int width, height, refreshRate;
    }

    /// <summary>The window's stand-in: a 1024x768 window on a 1920x1080 desktop.</summary>
    public static class Screen
    {
        public static int width { get; private set; }
        public static int height { get; private set; }
        public static bool fullScreen { get; private set; }
        public static Resolution currentResolution { get { return new Resolution { width = 1920, height = 1080, refreshRate = 60 }; } }

        static Screen() { Reset(); }

        internal static void Reset()
        {
            width = 1024;
            height = 768;
            fullScreen = false;
        }

        public static void SetResolution(int width, int height, bool fullscreen, int preferredRefreshRate)
        {
            // The size changes here at once and a line is printed, whereas Unity applies
            // SetResolution only when the current frame ends.
            Screen.width = width;
            Screen.height = height;
            fullScreen = fullscreen;
            Console.WriteLine("SetResolution " + width + "x" + height + (fullscreen ? " fullscreen" : " windowed") + " " + preferredRefreshRate + "Hz");
        }
    }

    public enum KeyCode { DownArrow, UpArrow, RightArrow, LeftArrow, Return, F, O }

    /// <summary>Keys the host puts down and releases; Unity's names ("left shift", "right") and KeyCode names mean the same key.</summary>
    public static class Input
    {
        static readonly HashSet<string> held = new HashSet<string>();
        static readonly HashSet<string> released = new HashSet<string>();

        static string Key(string name)
        {
            string key = name.ToLowerInvariant().Replace(" ", "");
            return key.EndsWith("arrow") ? key.Substring(0, key.Length - 5) : key;
        }

        public static void KeyDown(string name) { held.Add(Key(name)); }

        public static void KeyUp(string name)
        {
            if (held.Remove(Key(name))) released.Add(Key(name));
        }

        internal static void EndFrame() { released.Clear(); }

        internal static void Reset()
        {
            held.Clear();
            released.Clear();
        }

        /// <summary>
        /// An unknown key name simply reads false here, unlike Unity, which throws an
        /// ArgumentException.
        /// </summary>
        public static bool GetKey(string name) { return held.Contains(Key(name)); }
        public static bool GetKeyUp(string name) { return released.Contains(Key(name)); }
        public static bool GetKeyUp(KeyCode key) { return GetKeyUp(key.ToString()); }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static int frameCount { get; internal set; }
    }

    public static class PlayerPrefs
    {
        static readonly SortedDictionary<string, object> prefs = new SortedDictionary<string, object>();

        static T Get<T>(string key, T defaultValue) { return prefs.TryGetValue(key, out object v) && v is T t ? t : defaultValue; }

        public static int GetInt(string key, int defaultValue) { return Get(key, defaultValue); }
        public static float GetFloat(string key, float defaultValue) { return Get(key, defaultValue); }
        public static string GetString(string key, string defaultValue) { return Get(key, defaultValue); }
        public static void SetInt(string key, int value) { prefs[key] = value; }
        public static void SetFloat(string key, float value) { prefs[key] = value; }
        public static void SetString(string key, string value) { prefs[key] = value; }
        public static void DeleteAll() { prefs.Clear(); }

        /// <summary>Every saved key and value, for the host to print.</summary>
        public static IEnumerable<KeyValuePair<string, object>> All { get { return prefs; } }
    }

    public static class Random
    {
        static readonly System.Random generator = new System.Random();

        /// <summary>
        /// NextDouble never returns 1, so this value lies in [0, 1), while Unity's Random.value can
        /// also return 1.
        /// </summary>
        public static float value { get { return (float)generator.NextDouble(); } }
        public static int Range(int min, int max) { return max > min ? generator.Next(min, max) : min; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public static class GL
    {
        /// <summary>The flag the last SetRevertBackfacing set.</summary>
        public static bool revertBackfacing { get; private set; }

        public static void SetRevertBackfacing(bool revertBackFaces) { revertBackfacing = revertBackFaces; }
    }
}
