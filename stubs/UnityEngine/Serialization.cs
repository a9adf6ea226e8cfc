// Stand-in for Unity's engine (not the real engine): what Unity's serializer does on AddComponent and Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Serializer
    {
        const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        // Fields Unity serializes: public or [SerializeField], not static/readonly/[NonSerialized].
        internal static IEnumerable<FieldInfo> Fields(Type type, Type stop, bool all = false)
        {
            for (var t = type; t != null && t != stop && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(Declared))
                    if (!f.IsInitOnly && !f.IsLiteral && (all || ((f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsDefined(typeof(NonSerializedAttribute), false))))
                        yield return f;
        }

        internal static bool IsSerializableClass(Type t) =>
            t.IsClass && !t.IsAbstract && !typeof(Object).IsAssignableFrom(t) && !typeof(Delegate).IsAssignableFrom(t)
            && t.IsDefined(typeof(SerializableAttribute), false) && !(t.Namespace ?? "").StartsWith("System")
            && !t.IsGenericTypeDefinition && t.GetConstructor(Type.EmptyTypes) != null;

        internal static bool IsList(Type t) => t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);

        internal static void Fill(MonoBehaviour mb) => Fill(mb, typeof(MonoBehaviour), 0);

        static void Fill(object obj, Type stop, int depth)
        {
            foreach (var f in Fields(obj.GetType(), stop))
            {
                if (f.FieldType.IsValueType || f.GetValue(obj) != null) continue;
                var t = f.FieldType;
                object value = null;
                if (t == typeof(string)) value = "";
                else if (t.IsArray && t.GetArrayRank() == 1) value = Array.CreateInstance(t.GetElementType(), 0);
                else if (IsList(t)) value = Activator.CreateInstance(t);
                else if (depth < 5 && IsSerializableClass(t))
                {
                    value = Activator.CreateInstance(t);
                    Fill(value, typeof(object), depth + 1);
                }
                if (value != null) f.SetValue(obj, value);
            }
        }
    }

    internal static class Cloner
    {
        internal static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            if (original is GameObject g) return CloneTree(g, parent, null) as T;
            if (original is Component c)
            {
                var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
                CloneTree(c.go, parent, map);
                return (T)map[c];
            }
            var copy = original is Material m ? new Material(m) : (Object)CopyObject(original);
            copy.name = original.name + "(Clone)";
            return (T)copy;
        }

        static object CopyObject(Object o)
        {
            // MemberwiseClone makes a shallow copy, so arrays, lists and nested objects in the
            // clone stay shared with the original, while Unity copies the serialized data of a
            // non-GameObject asset such as a ScriptableObject.
            var copy = (Object)typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(o, null);
            copy.NewId();
            return copy;
        }

        static GameObject CloneTree(GameObject src, Transform parent, Dictionary<object, object> map)
        {
            map = map ?? new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            // 1) the structure, with the root inactive so that nothing wakes up yet
            GameObject root = null;
            var pairs = new List<(Component from, Component to)>();
            foreach (var s in World.Subtree(src))
            {
                var d = new GameObject(s.name) { active = s.active };
                map[s] = d;
                map[s.transform] = d.transform;
                d.transform.localPosition = s.transform.localPosition;
                d.transform.localEulerAngles = s.transform.localEulerAngles;
                d.transform.localScale = s.transform.localScale;
                if (root == null)
                {
                    root = d;
                    root.active = false;
                    root.name = s.name + "(Clone)";
                }
                else
                {
                    var p = (Transform)map[s.transform.parentT];
                    d.transform.parentT = p;
                    p.children.Add(d.transform);
                }
                foreach (var c in s.components)
                {
                    if (c is Transform) continue;
                    var dc = (Component)Activator.CreateInstance(c.GetType(), true);
                    d.Attach(dc);
                    map[c] = dc;
                    pairs.Add((c, dc));
                }
            }
            // 2) field values, references into the copied hierarchy remapped
            foreach (var (from, to) in pairs)
            {
                bool engine = IsEngineType(from.GetType());
                var stop = engine ? typeof(Component) : typeof(MonoBehaviour);
                foreach (var f in Serializer.Fields(from.GetType(), stop, engine))
                    f.SetValue(to, Copy(f.GetValue(from), map, 0));
                if (!engine && from is Behaviour b) ((Behaviour)to).enabled = b.enabled;
                to.AfterClone();
            }
            // 3) attach and wake up like Unity does
            root.active = src.active;
            if (parent != null)
            {
                root.transform.parentT = parent;
                parent.children.Add(root.transform);
            }
            LifeCycle.SyncTree(root);
            return root;
        }

        static bool IsEngineType(Type t) => (t.Namespace ?? "").StartsWith("UnityEngine");

        // Unity-style copy of a serialized value: containers and [Serializable] classes are new instances.
        static object Copy(object value, Dictionary<object, object> map, int depth)
        {
            switch (value)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out var m) ? m : o;
                case string _: return value;
            }
            var t = value.GetType();
            // Structs are returned as they are, so an array or list inside a [Serializable] struct
            // stays shared with the original, whereas Unity serializes such structs and copies
            // what they hold.
            if (t.IsValueType || depth > 7) return value;
            if (t.IsArray && t.GetArrayRank() == 1)
            {
                var src = (Array)value;
                var arr = Array.CreateInstance(t.GetElementType(), src.Length);
                for (int i = 0; i < src.Length; i++) arr.SetValue(Copy(src.GetValue(i), map, depth + 1), i);
                return arr;
            }
            if (Serializer.IsList(t))
            {
                var list = (IList)Activator.CreateInstance(t);
                foreach (var item in (IList)value) list.Add(Copy(item, map, depth + 1));
                return list;
            }
            if (Serializer.IsSerializableClass(t))
            {
                var copy = Activator.CreateInstance(t);
                foreach (var f in Serializer.Fields(t, typeof(object), IsEngineType(t)))
                    f.SetValue(copy, Copy(f.GetValue(value), map, depth + 1));
                return copy;
            }
            // A field of a type Unity does not serialize, such as a Dictionary, keeps the
            // original's reference here, whereas in Unity the clone gets whatever its own
            // initializer sets.
            return value;
        }
    }
}
