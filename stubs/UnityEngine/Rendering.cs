// Stand-in for UnityEngine's renderers, Material, Shader, Texture, Mesh, MeshFilter, ParticleSystem, Camera and Canvas (state only), written from the calls in src/.
using System;
using System.Linq;

namespace UnityEngine
{
    public class Renderer : Component
    {
        // The renderer's materials (one default material unless set); a clone shares them, as Unity's assets are shared.
        Material[] slots = { new Material(Shader.Find("Standard")) { name = "Default-Material" } };
        [NonSerialized] Material[] instances;
        public bool enabled { get; set; } = true;
        // Per-renderer instances, copied from the renderer's materials on first use; set ones are used as given.
        public Material material
        {
            get => Instances().FirstOrDefault();
            set { Material[] m = materials; m[0] = value; materials = m; }
        }
        public Material[] materials
        {
            get => (Material[])Instances().Clone();
            set { slots = (Material[])value.Clone(); instances = (Material[])slots.Clone(); }
        }
        // The unit cube under the transform (scaled, then rotated), as a world axis-aligned box.
        public Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale; Quaternion r = transform.rotation;
                Vector3 x = r * new Vector3(s.x, 0, 0), y = r * new Vector3(0, s.y, 0), z = r * new Vector3(0, 0, s.z);
                return new Bounds(transform.position, new Vector3(Mathf.Abs(x.x) + Mathf.Abs(y.x) + Mathf.Abs(z.x),
                    Mathf.Abs(x.y) + Mathf.Abs(y.y) + Mathf.Abs(z.y), Mathf.Abs(x.z) + Mathf.Abs(y.z) + Mathf.Abs(z.z)));
            }
        }
        Material[] Instances() => instances ??= Array.ConvertAll(slots, m => m == null ? null : new Material(m));
    }

    public class MeshRenderer : Renderer { }

    public class SpriteRenderer : Renderer
    {
        public Vector2 size = new Vector2(1f, 1f);
    }

    public class TrailRenderer : Renderer
    {
        public float time = 5f;
    }

    public class LineRenderer : Renderer
    {
        Vector3[] positions = { Vector3.zero, new Vector3(0f, 0f, 1f) };
        public Color startColor = Color.white;
        public Color endColor = Color.white;
        public float startWidth = 1f;
        public float endWidth = 1f;

        // src uses indices 0 and 1 only.
        public Vector3 GetPosition(int index) => positions[index];
        public void SetPosition(int index, Vector3 position)
        {
            positions = (Vector3[])positions.Clone();   // a clone may share the array: copy before writing
            positions[index] = position;
        }
        public void SetPositions(Vector3[] newPositions)
        {
            var p = (Vector3[])positions.Clone();
            Array.Copy(newPositions, p, Math.Min(p.Length, newPositions.Length));
            positions = p;
        }
    }

    public class Material : Object
    {
        readonly System.Collections.Generic.Dictionary<string, Color> colors = new System.Collections.Generic.Dictionary<string, Color>();
        public Vector2 mainTextureScale = new Vector2(1f, 1f);

        public Material(Shader shader) { }
        internal Material(Material source)
        {
            name = source.name + " (Instance)";
            mainTextureScale = source.mainTextureScale;
            colors = new System.Collections.Generic.Dictionary<string, Color>(source.colors);
        }
        public void SetColor(string property, Color value) => colors[property] = value;
        public Color GetColor(string property) => colors.TryGetValue(property, out Color c) ? c : default;
    }

    public class Shader : Object
    {
        public static Shader Find(string name) => new Shader { name = name };
    }

    public class Texture : Object { }

    public class Mesh : Object { }

    public class MeshFilter : Component
    {
        public Mesh mesh;
    }

    public class ParticleSystem : Component
    {
        [NonSerialized] bool playing;
        public bool isPlaying => playing;
        public void Play() => playing = true;
    }

    public class Camera : Behaviour
    {
        const float fieldOfView = 60f;

        // The first enabled camera, in creation order, on an active object tagged "MainCamera".
        public static Camera main => FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.CompareTag("MainCamera"));

        // Perspective projection (vertical field of view 60) onto the screen Screen.SetResolution set, else 1920x1080;
        // z is the depth in front of the camera.
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float w = Screen.resolution.width > 0 ? Screen.resolution.width : 1920, h = Screen.resolution.height > 0 ? Screen.resolution.height : 1080;
            if (Mathf.Abs(p.z) < 1e-6f) return new Vector3(w / 2, h / 2, 0f);
            float f = h / 2 / Mathf.Tan(fieldOfView * Mathf.Deg2Rad / 2);
            return new Vector3(w / 2 + p.x * f / p.z, h / 2 + p.y * f / p.z, p.z);
        }
    }

    public class Canvas : Behaviour { }
}
