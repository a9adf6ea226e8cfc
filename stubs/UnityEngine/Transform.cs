// Stand-in for Unity's engine (not the real engine): Transform (2D: rotation about z only in the math).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Transform parentT;
        internal readonly List<Transform> children = new List<Transform>();
        Vector3 localPos;
        Vector3 localEuler;
        Vector3 scale = Vector3.one;

        internal Transform() { }

        public Vector3 localPosition { get => localPos; set => localPos = value; }
        public Vector3 localScale { get => scale; set => scale = value; }
        public Vector3 localEulerAngles { get => localEuler; set => localEuler = Normalize(value); }

        public Vector3 position
        {
            get => parentT == null ? localPos : parentT.ToWorld(localPos);
            set => localPos = parentT == null ? value : parentT.ToLocal(value);
        }

        public Vector3 eulerAngles
        {
            // Parent and local angles are added one axis at a time, which matches Unity only for
            // rotation about z, since Unity composes x and y rotations as quaternions.
            get => parentT == null ? localEuler : Normalize(parentT.eulerAngles + localEuler);
            set => localEuler = Normalize(parentT == null ? value : value - parentT.eulerAngles);
        }

        public Vector3 lossyScale => parentT == null ? scale : Mul(parentT.lossyScale, scale);

        public Vector3 up
        {
            get
            {
                double a = eulerAngles.z * Math.PI / 180.0;
                return new Vector3(Tidy(-Math.Sin(a)), Tidy(Math.Cos(a)), 0f);
            }
        }

        public Vector3 right
        {
            get
            {
                double a = eulerAngles.z * Math.PI / 180.0;
                return new Vector3(Tidy(Math.Cos(a)), Tidy(Math.Sin(a)), 0f);
            }
        }

        public Transform parent { get => parentT; set => SetParent(value, true); }
        public Transform root => parentT == null ? this : parentT.root;
        public int childCount => children.Count;
        public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();

        public void SetParent(Transform newParent, bool worldPositionStays = true)
        {
            if (ReferenceEquals(newParent, parentT)) return;
            for (var t = newParent; t != null; t = t.parentT)
                if (ReferenceEquals(t, this)) throw new InvalidOperationException("Cannot parent a transform to its own child");
            Vector3 wp = position, we = eulerAngles, ws = lossyScale;
            string oldScene = go.scene;
            parentT?.children.Remove(this);
            parentT = newParent;
            if (newParent != null) newParent.children.Add(this);
            else go.sceneName = oldScene;
            if (worldPositionStays)
            {
                position = wp;
                eulerAngles = we;
                scale = newParent == null ? ws : Div(ws, newParent.lossyScale);
            }
            LifeCycle.SyncTree(go);
        }

        // Child's local point -> world: own scale, z rotation, position, then up the chain.
        Vector3 ToWorld(Vector3 p)
        {
            var w = localPos + RotateZ(Mul(scale, p), localEuler.z);
            return parentT == null ? w : parentT.ToWorld(w);
        }

        Vector3 ToLocal(Vector3 w)
        {
            var p = parentT == null ? w : parentT.ToLocal(w);
            return Div(RotateZ(p - localPos, -localEuler.z), scale);
        }

        static Vector3 RotateZ(Vector3 v, float degrees)
        {
            if (degrees == 0f) return v;
            double a = degrees * Math.PI / 180.0, c = Math.Cos(a), s = Math.Sin(a);
            return new Vector3((float)(v.x * c - v.y * s), (float)(v.x * s + v.y * c), v.z);
        }

        static Vector3 Mul(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
        static Vector3 Div(Vector3 a, Vector3 b) => new Vector3(Quot(a.x, b.x), Quot(a.y, b.y), Quot(a.z, b.z));
        static float Quot(float a, float b) => b == 0f ? 0f : a / b;
        /// <summary>
        /// Sine and cosine results below 1e-6 become exactly 0, so up and right come out as clean
        /// axis vectors at multiples of 90 degrees, and Unity does no such rounding.
        /// </summary>
        static float Tidy(double v) => Math.Abs(v) < 1e-6 ? 0f : (float)v;

        internal static Vector3 Normalize(Vector3 e) => new Vector3(Angle(e.x), Angle(e.y), Angle(e.z));

        static float Angle(float a)
        {
            float r = a % 360f;
            if (r < 0f) r += 360f;
            return r >= 360f ? r - 360f : r;
        }
    }
}
