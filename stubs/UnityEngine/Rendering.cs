// Stand-in for Unity's engine (not the real engine): Camera, Canvas, renderers, Bounds, Material, Sprite (nothing is drawn).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize { get; set; } = 5f;
        public int pixelWidth => Screen.width;
        public int pixelHeight => Screen.height;
    }

    public class Canvas : Behaviour { }

    public struct Bounds
    {
        public Vector3 center, size;
        public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }
        public Vector3 extents => size * 0.5f;
        public Vector3 min => center - extents;
        public Vector3 max => center + extents;
    }

    public class Renderer : Component
    {
        Material shared;
        bool ownsMaterial;

        public Material sharedMaterial { get => shared; set { shared = value; ownsMaterial = false; } }

        // Unity: the first read replaces the shared material by a copy owned by this renderer.
        public Material material
        {
            get
            {
                if (!ownsMaterial)
                {
                    shared = shared != null ? new Material(shared) : new Material("Default");
                    ownsMaterial = true;
                }
                return shared;
            }
            set => sharedMaterial = value;
        }

        /// <summary>
        /// Unity's bounds enclose the drawn mesh or sprite in world space, but this stub uses only
        /// the transform's position as the center and its lossy scale as the size.
        /// </summary>
        public Bounds bounds => new Bounds(transform.position, transform.lossyScale);
        internal override void AfterClone() => ownsMaterial = false;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
    }

    public class MeshRenderer : Renderer { }

    public class LineRenderer : Renderer
    {
        Vector3[] points = new Vector3[2];

        public void SetPosition(int index, Vector3 position) => points[index] = position;
        public Vector3 GetPosition(int index) => points[index];
    }

    public class Material : Object
    {
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

        public Material(string name) { this.name = name; }

        public Material(Material source)
        {
            name = source.name;
            floats = new Dictionary<string, float>(source.floats);
            colors = new Dictionary<string, Color>(source.colors);
        }

        public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
        public void SetFloat(string name, float value) => floats[name] = value;
        public void SetColor(string name, Color value) => colors[name] = value;
        public Color GetColor(string name) => colors.TryGetValue(name, out var v) ? v : new Color(0f, 0f, 0f, 0f);
    }

    public class Sprite : Object
    {
        /// <summary>
        /// Unity's Sprite has no public constructor and is made by Sprite.Create, but here one is
        /// built from a name.
        /// </summary>
        public Sprite(string name) { this.name = name; }
    }
}
