// Stand-in for Unity's static services: Time, Input (set by the host each frame), Screen,
// PlayerPrefs (kept in memory, written to a file in persistentDataPath on Save), Application and
// Debug (a line to standard output).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0,
        Escape = 27
    }

    public static class Time
    {
        public static float deltaTime => Engine.step;
        public static float time => (float)Engine.time;
    }

    public static class Screen
    {
        public static int width { get; set; } = 1280;
        public static int height { get; set; } = 720;
    }

    /// <summary>
    /// The host sets what is held, released and where the pointer is; releases last one frame.
    /// </summary>
    public static class Input
    {
        private static readonly HashSet<string> held = new HashSet<string>();
        private static readonly HashSet<string> released = new HashSet<string>();
        private static readonly HashSet<KeyCode> keysReleased = new HashSet<KeyCode>();

        public static Vector3 mousePosition { get; set; }

        public static bool GetButton(string buttonName) => held.Contains(buttonName);
        public static bool GetButtonUp(string buttonName) => released.Contains(buttonName);
        public static bool GetKeyUp(KeyCode key) => keysReleased.Contains(key);

        public static void Press(string buttonName) => held.Add(buttonName);

        public static void Release(string buttonName)
        {
            held.Remove(buttonName);
            released.Add(buttonName);
        }

        public static void ReleaseKey(KeyCode key) => keysReleased.Add(key);

        internal static void EndFrame()
        {
            released.Clear();
            keysReleased.Clear();
        }

        internal static void Clear()
        {
            held.Clear();
            EndFrame();
            mousePosition = Vector3.zero;
        }
    }

    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, float> floats = new Dictionary<string, float>();

        private static string FilePath => Path.Combine(Application.persistentDataPath ?? ".", "PlayerPrefs.txt");

        public static bool HasKey(string key) => floats.ContainsKey(key);
        public static float GetFloat(string key) => floats.TryGetValue(key, out float value) ? value : 0f;
        public static void SetFloat(string key, float value) => floats[key] = value;

        public static void Save()
        {
            File.WriteAllLines(FilePath, floats.Select(p => p.Key + "=" + p.Value.ToString("R", CultureInfo.InvariantCulture)));
        }

        /// <summary>
        /// Reads back what was saved in persistentDataPath, as a new start of the game does.
        /// </summary>
        internal static void Load()
        {
            floats.Clear();
            if (Application.persistentDataPath != null && File.Exists(FilePath))
            {
                foreach (string line in File.ReadAllLines(FilePath))
                {
                    int eq = line.LastIndexOf('=');
                    floats[line.Substring(0, eq)] = float.Parse(line.Substring(eq + 1), CultureInfo.InvariantCulture);
                }
            }
        }
    }

    public static class Application
    {
        /// <summary>
        /// A folder the host sets before the first scene loads.
        /// </summary>
        public static string persistentDataPath { get; set; }

        public static string loadedLevelName => Engine.activeScene;

        public static void LoadLevel(string name) => Engine.RequestLoad(name);

        public static void Quit() => Engine.quitRequested = true;
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            string line = message == null ? "Null" : message.ToString();
            Engine.log.Add(line);
            if (Engine.echo)
            {
                Console.WriteLine(line);
            }
        }
    }
}
