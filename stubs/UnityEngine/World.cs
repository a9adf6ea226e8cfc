// Stand-in for Unity's engine (not the real engine): the registry of live objects, Destroy and DontDestroyOnLoad.
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    internal static class World
    {
        internal const string DontDestroyScene = "DontDestroyOnLoad";
        // Creation order; destroyed entries are dropped lazily by Compact().
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Component> components = new List<Component>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();

        internal static string SceneForNew() => SceneManager.building ?? SceneManager.active;

        internal static void Compact()
        {
            objects.RemoveAll(o => o.destroyed);
            components.RemoveAll(c => c.destroyed);
            behaviours.RemoveAll(b => b.destroyed);
        }

        // Self, then children depth-first (a snapshot).
        internal static List<GameObject> Subtree(GameObject root)
        {
            var list = new List<GameObject>();
            void Walk(Transform t)
            {
                list.Add(t.go);
                foreach (var child in t.children) Walk(child);
            }
            Walk(root.transform);
            return list;
        }

        internal static List<GameObject> Roots() => objects.FindAll(g => !g.destroyed && g.transform.parentT == null);

        internal static IEnumerable<T> FindAll<T>(bool includeInactive = false) where T : Object
        {
            if (typeof(T) == typeof(GameObject))
            {
                foreach (var g in objects.ToArray())
                    if (!g.destroyed && (includeInactive || g.activeInHierarchy)) yield return g as T;
                yield break;
            }
            foreach (var c in components.ToArray())
                if (c is T t && !c.destroyed && (includeInactive || c.go.activeInHierarchy)) yield return t;
        }

        internal static void DontDestroyOnLoad(Object target)
        {
            var g = target as GameObject ?? (target as Component)?.go;
            // Unity's DontDestroyOnLoad acts only on root objects and warns for others. This stub
            // instead marks the target's root, which carries the whole hierarchy along.
            if (g != null) g.transform.root.go.sceneName = DontDestroyScene;
        }

        /// <summary>
        /// Unity's Object.Destroy waits until the end of the current frame. Here the whole subtree
        /// gets OnDisable and OnDestroy and is flagged destroyed before the call returns.
        /// </summary>
        internal static void Destroy(GameObject root)
        {
            if (root.destroying) return;
            var all = Subtree(root);
            foreach (var g in all) g.destroying = true;
            foreach (var g in all)
                foreach (var c in g.components.ToArray())
                    if (c is MonoBehaviour mb) Retire(mb);
            root.transform.parentT?.children.Remove(root.transform);
            foreach (var g in all)
            {
                g.destroyed = true;
                foreach (var c in g.components)
                {
                    c.destroyed = true;
                    if (c is MonoBehaviour mb) Coroutines.StopAll(mb);
                }
            }
        }

        // OnDisable (if it was enabled) and OnDestroy (if it was awake); coroutines stop.
        static void Retire(MonoBehaviour mb)
        {
            Coroutines.StopAll(mb);
            if (mb.enableCalled)
            {
                mb.enableCalled = false;
                LifeCycle.Call(mb, "OnDisable");
            }
            if (mb.awoken) LifeCycle.Call(mb, "OnDestroy");
        }

        internal static void Clear()
        {
            foreach (var g in objects) g.destroyed = true;
            foreach (var c in components) c.destroyed = true;
            objects.Clear();
            components.Clear();
            behaviours.Clear();
            Coroutines.all.Clear();
        }
    }
}
