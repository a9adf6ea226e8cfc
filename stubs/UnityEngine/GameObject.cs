// Stand-in for Unity's engine (not the real engine): GameObject, its components and activation.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;
        internal bool destroying;
        internal string sceneName; // meaningful on root objects
        readonly Transform tr;

        public GameObject(string name)
        {
            this.name = name;
            sceneName = World.SceneForNew();
            tr = new Transform();
            Attach(tr);
            World.objects.Add(this);
        }

        public Transform transform => tr;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && !destroyed && (tr.parentT == null || tr.parentT.go.activeInHierarchy);
        /// <summary>
        /// A scene name string in this stub; Unity returns a Scene struct.
        /// </summary>
        public string scene => tr.root.go.sceneName;

        public void SetActive(bool value)
        {
            if (active == value || destroyed) return;
            active = value;
            LifeCycle.SyncTree(this);
        }

        public T GetComponent<T>()
        {
            foreach (var c in components)
                if (c is T t) return t;
            return default;
        }

        public T[] GetComponents<T>()
        {
            var list = new List<T>();
            foreach (var c in components)
                if (c is T t) list.Add(t);
            return list.ToArray();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var list = new List<T>();
            foreach (var g in World.Subtree(this))
                if (includeInactive || g.activeInHierarchy)
                    foreach (var c in g.components)
                        if (c is T t) list.Add(t);
            return list.ToArray();
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        internal Component AddComponent(Type type)
        {
            if (type == typeof(Transform)) return tr;
            var c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            if (c is MonoBehaviour mb)
            {
                Serializer.Fill(mb);
                LifeCycle.Sync(mb);
            }
            return c;
        }

        internal void Attach(Component c)
        {
            c.go = this;
            components.Add(c);
            World.components.Add(c);
            if (c is MonoBehaviour mb) World.behaviours.Add(mb);
        }
    }
}
