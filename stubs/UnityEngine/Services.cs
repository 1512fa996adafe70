// Stand-in for Unity's Time, Input, Application, PlayerPrefs and Debug: a plain stand-in, not Unity.
// EngineHost advances the time and sets the input; PlayerPrefs live in a plain text file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale { get; set; } = 1;

        /// <summary>
        /// Scaled game time since the start.
        /// </summary>
        public static float time { get; internal set; }

        public static float deltaTime => EngineHost.frameTime * timeScale;
        public static int frameCount { get; internal set; }
    }

    public enum KeyCode
    {
        Escape = 27
    }

    public static class Input
    {
        /// <summary>
        /// "Fire1" is the touch, held.
        /// </summary>
        public static bool GetButton(string buttonName) => EngineHost.buttons.Contains(buttonName);

        public static bool GetKeyDown(KeyCode key) => EngineHost.keysDown.Contains(key);
    }

    public enum RuntimePlatform
    {
        OSXPlayer = 1,
        IPhonePlayer = 8,
        LinuxPlayer = 13
    }

    public static class Application
    {
        public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;

        /// <summary>
        /// The host ends.
        /// </summary>
        public static void Quit()
        {
            EngineHost.quit = true;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    /// <summary>
    /// Values live in the file that EngineHost.prefsFile names, one "key TAB value" a line, read on
    /// first use and written by Save.
    /// </summary>
    public static class PlayerPrefs
    {
        internal static Dictionary<string, string> values;

        static Dictionary<string, string> Values
        {
            get
            {
                if (values == null)
                {
                    values = File.Exists(EngineHost.prefsFile)
                        ? File.ReadAllLines(EngineHost.prefsFile).Select(l => l.Split('\t', 2)).Where(p => p.Length == 2).ToDictionary(p => p[0], p => p[1])
                        : new Dictionary<string, string>();
                }
                return values;
            }
        }

        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out string v) && int.TryParse(v, out int i) ? i : defaultValue;

        public static void SetInt(string key, int value)
        {
            Values[key] = value.ToString();
        }

        public static string GetString(string key, string defaultValue = "") => Values.TryGetValue(key, out string v) ? v : defaultValue;

        public static void SetString(string key, string value)
        {
            Values[key] = value;
        }

        public static void Save()
        {
            File.WriteAllLines(EngineHost.prefsFile, Values.Select(p => p.Key + "\t" + p.Value));
        }
    }
}
