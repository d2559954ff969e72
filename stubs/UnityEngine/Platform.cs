// A plain stand-in for Unity, not the engine: keys and axes set by the host, time, screen,
// application and PlayerPrefs (kept in memory and written through to PlayerPrefs.txt).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Only these keys exist in this stub, so parsing any other key name throws, whereas Unity
    /// defines many more.
    /// </summary>
    public enum KeyCode { None, Space, Comma, Period, Slash, C, N, T, X, Y, Z, RightControl, LeftControl }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => up.Contains(key);
        /// <summary>
        /// An axis that was never set gives 0 here; Unity throws for an axis it has not defined.
        /// </summary>
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out var value) ? value : 0;
        public static bool anyKeyDown => down.Count > 0;

        /// <summary>Host only: the key goes down; GetKeyDown holds for this frame.</summary>
        public static void Press(KeyCode key) { if (held.Add(key)) down.Add(key); }

        /// <summary>Host only: the key goes up; GetKeyUp holds for this frame.</summary>
        public static void Release(KeyCode key) { if (held.Remove(key)) up.Add(key); }

        /// <summary>Host only.</summary>
        public static void SetAxis(string axisName, float value) => axes[axisName] = value;

        internal static void EndFrame() { down.Clear(); up.Clear(); }
    }

    public static class Time
    {
        /// <summary>
        /// Fixed at 0.02 in this stub, whereas Unity measures each frame.
        /// </summary>
        public static float deltaTime => 0.02f;
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1280;
        public static int height { get; private set; } = 1024;
        public static bool fullScreen { get; private set; }

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
            fullScreen = fullscreen;
            Console.WriteLine($"resolution: {width}x{height} {(fullscreen ? "fullscreen" : "windowed")}");
        }
    }

    public static class Application
    {
        /// <summary>Host only: set by Quit; the host ends the run after the frame.</summary>
        public static bool quitting;

        public static void Quit()
        {
            Console.WriteLine("quit");
            quitting = true;
        }
    }

    public static class PlayerPrefs
    {
        const string FileName = "PlayerPrefs.txt";
        static Dictionary<string, object> stored;

        static Dictionary<string, object> Stored
        {
            get
            {
                if (stored != null) return stored;
                stored = new Dictionary<string, object>();
                if (File.Exists(FileName))
                    foreach (var parts in File.ReadAllLines(FileName).Select(line => line.Split('\t')))
                        stored[parts[0]] = parts[1] == "int" ? int.Parse(parts[2], CultureInfo.InvariantCulture)
                            : (object)float.Parse(parts[2], CultureInfo.InvariantCulture);
                return stored;
            }
        }

        public static int GetInt(string key) => Stored.TryGetValue(key, out var value) && value is int i ? i : 0;
        public static float GetFloat(string key) => Stored.TryGetValue(key, out var value) && value is float f ? f : 0;
        public static bool HasKey(string key) => Stored.ContainsKey(key);
        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetFloat(string key, float value) => Set(key, value);

        public static void DeleteAll()
        {
            Stored.Clear();
            Save();
        }

        static void Set(string key, object value)
        {
            Stored[key] = value;
            // Every change is written to the file at once; Unity writes at Save or on quit.
            Save();
        }

        static void Save() => File.WriteAllLines(FileName, Stored.Select(p =>
            string.Format(CultureInfo.InvariantCulture, "{0}\t{1}\t{2}", p.Key, p.Value is int ? "int" : "float", p.Value)));
    }
}
