// Stand-in for Unity's engine (not the real engine): the host side — frame driver, input, scenes, log (not a Unity API).
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class EngineHost
    {
        internal static bool inFrame, endPhase;
        static readonly List<Action> posted = new List<Action>();

        public static List<string> log { get; } = new List<string>();

        public static Vector3 mousePosition { get => Input.mouse; set => Input.mouse = value; }

        public static IEnumerable<GameObject> objects
        {
            get
            {
                foreach (var g in World.objects.ToArray())
                    if (!g.destroyed) yield return g;
            }
        }

        public static GameObject Find(string name)
        {
            foreach (var g in objects)
                if (g.name == name) return g;
            return null;
        }

        public static void Frame(float deltaTime = 1f / 60f)
        {
            if (inFrame) throw new InvalidOperationException("EngineHost.Frame called during a frame");
            inFrame = true;
            try
            {
                Time.timeD += deltaTime;
                // deltaTime is whatever the caller passes, unlike Unity, where it is the measured
                // time since the previous frame.
                Time.deltaTime = deltaTime;
                Time.frameCount++;
                World.Compact();
                Input.ApplyQueued();
                SceneManager.RunPending();
                var actions = posted.ToArray();
                posted.Clear();
                foreach (var a in actions) a();
                LifeCycle.RunStarts();
                LifeCycle.RunUpdates();
                Coroutines.ResumeFrame();
                endPhase = true;
                Coroutines.ResumeEndOfFrame();
                Input.Clear(false);
            }
            finally
            {
                inFrame = false;
                endPhase = false;
            }
        }

        public static void KeyDown(KeyCode key) => Input.queued.Add((key, true));
        public static void KeyUp(KeyCode key) => Input.queued.Add((key, false));

        public static void SetScreen(int width, int height)
        {
            Screen.width = width;
            Screen.height = height;
        }

        public static void SendFocus(bool hasFocus)
        {
            foreach (var b in World.behaviours.ToArray())
                if (!b.destroyed && b.isActiveAndEnabled && LifeCycle.Has(b, "OnApplicationFocus"))
                    LifeCycle.Call(b, "OnApplicationFocus", hasFocus);
        }

        public static void RegisterScene(string name, Action build) => SceneManager.builders[name] = build;
        public static void UsePrefsFile(string path) => PlayerPrefs.UseFile(path);
        public static void Post(Action action) => posted.Add(action);

        public static void Reset()
        {
            World.Clear();
            posted.Clear();
            SceneManager.Reset();
            Input.Clear(true);
            log.Clear();
            Time.timeD = 0;
            Time.deltaTime = 0f;
            Time.frameCount = 0;
            // The screen is a fixed 1080 by 1920 until SetScreen is called, unlike Unity, where
            // Screen.width and Screen.height report the real window or display.
            SetScreen(1080, 1920);
            Application.isEditor = false;
            Application.targetFrameRate = -1;
            PlayerPrefs.UseFile(null);
            Purchasing.UnityPurchasing.acceptPayments = false;
        }

        internal static void Write(object message)
        {
            string text = message == null ? "Null" : message.ToString();
            log.Add(text);
        }
    }
}
