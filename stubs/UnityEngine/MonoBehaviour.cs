// Stand-in for Unity's engine (not the real engine): MonoBehaviour and its life cycle (Awake, OnEnable, Start, ...).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, enableCalled, started;
        internal readonly List<Coroutine> routines = new List<Coroutine>();

        public Coroutine StartCoroutine(IEnumerator routine) => Coroutines.Start(this, routine);
        public void StopAllCoroutines() => Coroutines.StopAll(this);
        public static void print(object message) => Debug.Log(message);
    }

    internal static class LifeCycle
    {
        static readonly Dictionary<(Type, string), MethodInfo> cache = new Dictionary<(Type, string), MethodInfo>();
        static readonly Type[] none = Type.EmptyTypes, oneBool = { typeof(bool) };

        // Most derived declaration of an instance method, any visibility, below MonoBehaviour.
        internal static MethodInfo Find(Type type, string name)
        {
            if (cache.TryGetValue((type, name), out var found)) return found;
            var args = name == "OnApplicationFocus" ? oneBool : none;
            for (var t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                found = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, args, null);
                if (found != null) break;
            }
            return cache[(type, name)] = found;
        }

        internal static bool Has(MonoBehaviour b, string name) => Find(b.GetType(), name) != null;

        internal static void Call(MonoBehaviour b, string name, params object[] args)
        {
            var m = Find(b.GetType(), name);
            if (m == null) return;
            // An exception from a message method escapes to the caller here and ends the current
            // Sync or update pass. Unity logs the exception and goes on calling the other scripts.
            var result = m.Invoke(b, BindingFlags.DoNotWrapExceptions, null, args.Length == 0 ? null : args, null);
            if (result is IEnumerator routine && name == "Start") b.StartCoroutine(routine);
        }

        // Brings one behaviour in line with its object's state: Awake once active, OnEnable/OnDisable.
        internal static void Sync(MonoBehaviour b)
        {
            if (b.destroyed || b.go.destroying) return;
            bool active = b.go.activeInHierarchy;
            if (!active) Coroutines.StopAll(b);
            if (active && !b.awoken)
            {
                b.awoken = true;
                Call(b, "Awake");
                if (b.destroyed || b.go.destroying) return;
                active = b.go.activeInHierarchy;
            }
            bool want = active && b.enabled && b.awoken;
            if (want && !b.enableCalled)
            {
                b.enableCalled = true;
                Call(b, "OnEnable");
            }
            else if (!want && b.enableCalled)
            {
                b.enableCalled = false;
                Call(b, "OnDisable");
            }
        }

        internal static void SyncTree(GameObject root)
        {
            foreach (var g in World.Subtree(root))
                foreach (var c in g.components.ToArray())
                    if (c is MonoBehaviour mb) Sync(mb);
        }

        // Start phase: repeat, since Start may create objects.
        internal static void RunStarts()
        {
            bool any = true;
            while (any)
            {
                any = false;
                foreach (var b in World.behaviours.ToArray())
                {
                    if (b.destroyed || b.started || !b.awoken || !b.enabled || !b.go.activeInHierarchy) continue;
                    b.started = true;
                    any = true;
                    Call(b, "Start");
                }
            }
        }

        internal static void RunUpdates()
        {
            foreach (var b in World.behaviours.ToArray())
                if (!b.destroyed && b.started && b.enabled && b.go.activeInHierarchy && Has(b, "Update"))
                    Call(b, "Update");
        }
    }
}
