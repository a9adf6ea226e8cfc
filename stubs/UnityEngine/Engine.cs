// Stand-in for Unity's engine (not the real engine): Time, Input, Screen, Application, PlayerPrefs, Debug, SystemInfo.
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json;

namespace UnityEngine
{
    public static class Time
    {
        internal static double timeD; // kept in double so long runs do not drift
        public static float time => (float)timeD;
        public static float deltaTime { get; internal set; }
        public static int frameCount { get; internal set; }
    }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        UpArrow = 273, DownArrow, RightArrow, LeftArrow,
        Mouse0 = 323, Mouse1, Mouse2
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        internal static readonly List<(KeyCode key, bool press)> queued = new List<(KeyCode, bool)>();
        internal static Vector3 mouse;

        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => up.Contains(key);
        public static Vector3 mousePosition => mouse;

        internal static void ApplyQueued()
        {
            foreach (var (key, press) in queued)
            {
                if (press) { down.Add(key); held.Add(key); }
                else { up.Add(key); held.Remove(key); }
            }
            queued.Clear();
        }

        internal static void Clear(bool all)
        {
            down.Clear();
            up.Clear();
            if (!all) return;
            held.Clear();
            queued.Clear();
            mouse = Vector3.zero;
        }
    }

    public static class Screen
    {
        /// <summary>
        /// The size is fixed here; Unity reports the actual screen size.
        /// </summary>
        public static int width { get; internal set; } = 1080;
        public static int height { get; internal set; } = 1920;
    }

    public enum RuntimePlatform { IPhonePlayer, Android }

    public static class Application
    {
        /// <summary>
        /// Always Android in this stub; Unity reports the platform that is actually running.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.Android;
        /// <summary>
        /// Settable in this stub; Unity's isEditor is read-only.
        /// </summary>
        public static bool isEditor { get; set; }
        public static int targetFrameRate { get; set; } = -1;
    }

    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier
        {
            get
            {
                var bytes = SHA1.HashData(Encoding.UTF8.GetBytes(Environment.MachineName + "/" + Environment.UserName));
                return Convert.ToHexString(bytes).ToLowerInvariant();
            }
        }
    }

    public static class Debug
    {
        public static void Log(object message) => EngineHost.Write(message);
        /// <summary>
        /// Written the same way as Log, not marked as an error as Unity does.
        /// </summary>
        public static void LogError(object message) => EngineHost.Write(message);
    }

    public static class PlayerPrefs
    {
        sealed class Store
        {
            public Dictionary<string, int> ints = new Dictionary<string, int>();
            public Dictionary<string, string> strings = new Dictionary<string, string>();
        }

        static Store store = new Store();
        static string file;

        public static int GetInt(string key, int defaultValue = 0) => store.ints.TryGetValue(key, out var v) ? v : defaultValue;
        public static string GetString(string key, string defaultValue = "") => store.strings.TryGetValue(key, out var v) ? v : defaultValue;

        /// <summary>
        /// Each set writes the file at once here; Unity keeps changes in memory until Save or quit.
        /// </summary>
        public static void SetInt(string key, int value) { Remove(key); store.ints[key] = value; Save(); }
        public static void SetString(string key, string value) { Remove(key); store.strings[key] = value ?? ""; Save(); }
        public static void DeleteAll() { store = new Store(); Save(); }

        public static void Save()
        {
            if (file != null) File.WriteAllText(file, JsonConvert.SerializeObject(store, Formatting.Indented));
        }

        static void Remove(string key)
        {
            store.ints.Remove(key);
            store.strings.Remove(key);
        }

        internal static void UseFile(string path)
        {
            file = path;
            store = new Store();
            if (path != null && File.Exists(path))
                store = JsonConvert.DeserializeObject<Store>(File.ReadAllText(path)) ?? new Store();
        }
    }
}
