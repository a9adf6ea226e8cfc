// Stand-in for Unity's engine (not the real engine): UnityEngine.SceneManagement (scenes are builders the host registers).
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction { }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        public string name { get; internal set; }

        public GameObject[] GetRootGameObjects()
        {
            string sceneName = name;
            return World.Roots().FindAll(g => g.sceneName == sceneName).ToArray();
        }
    }

    public static class SceneManager
    {
        internal static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        internal static readonly List<(string name, LoadSceneMode mode)> pending = new List<(string, LoadSceneMode)>();
        internal static string active = "";
        internal static string building; // scene whose builder is running

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;


        public static void LoadScene(string sceneName) => LoadScene(sceneName, LoadSceneMode.Single);

        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            // An unregistered name throws here, whereas Unity logs an error and loads nothing.
            if (sceneName == null || !builders.ContainsKey(sceneName))
                throw new ArgumentException("Scene '" + sceneName + "' is not registered (EngineHost.RegisterScene)");
            if (EngineHost.inFrame) pending.Add((sceneName, mode));
            else Load(sceneName, mode);
        }

        public static AsyncOperation UnloadSceneAsync(string sceneName)
        {
            // Unlike Unity, which unloads over later frames and reports progress through the
            // returned operation, this stub destroys the scene's roots at once. It returns an
            // operation that tracks nothing.
            foreach (var g in World.Roots())
                if (g.sceneName == sceneName) World.Destroy(g);
            return new AsyncOperation();
        }

        internal static void RunPending()
        {
            var loads = pending.ToArray();
            pending.Clear();
            foreach (var (name, mode) in loads) Load(name, mode);
        }

        static void Load(string name, LoadSceneMode mode)
        {
            if (mode == LoadSceneMode.Single)
            {
                foreach (var g in World.Roots())
                    if (g.sceneName != World.DontDestroyScene) World.Destroy(g);
                active = name;
            }
            string outer = building;
            building = name;
            try { builders[name](); }
            finally { building = outer; }
            sceneLoaded?.Invoke(new Scene { name = name }, mode);
        }

        internal static void Reset()
        {
            pending.Clear();
            builders.Clear();
            active = "";
            building = null;
            sceneLoaded = null;
        }
    }
}
