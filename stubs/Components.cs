// Stand-in for the Unity components, assets and UI the scripts touch: physics and rendering
// switches, materials, terrain data, UI text/image/button, events, the navigation agent and the
// Android JNI bridge. They keep their state; none draws, simulates physics or reaches Android.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        internal readonly SortedDictionary<string, bool> bools = new SortedDictionary<string, bool>(StringComparer.Ordinal);
        public bool GetBool(string name) => bools.TryGetValue(name, out bool v) && v;
        public void SetBool(string name, bool value) => bools[name] = value;
    }

    public class Rigidbody : Component
    {
        public bool isKinematic { get; set; }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class BoxCollider : Collider { }
    public class MeshCollider : Collider { }

    public class Collision
    {
        public GameObject gameObject { get; set; }
        public Vector3 relativeVelocity { get; set; }
    }

    public class Light : Behaviour
    {
        public float intensity { get; set; } = 1;
    }

    public class AudioSource : Behaviour { }

    public class Camera : Behaviour
    {
        public float fieldOfView { get; set; } = 60;
        public static Camera main =>
            Engine.objects.Where(o => o.tag == "MainCamera" && o.activeInHierarchy).Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c && c.enabled);
    }

    public class Texture : Object { }

    public class Material : Object
    {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
        public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
        public Color GetColor(string name) => colors.TryGetValue(name, out var c) ? c : Color.white;
        public void SetColor(string name, Color value) => colors[name] = value;
        public Texture GetTexture(string name) => textures.TryGetValue(name, out var t) ? t : null;
        public void SetTexture(string name, Texture value) => textures[name] = value;
    }

    public class Terrain : Behaviour
    {
        public TerrainData terrainData { get; set; }
    }

    /// <summary>A square heightmap indexed [z, x] and a square splatmap indexed [z, x, layer].</summary>
    public class TerrainData : Object
    {
        float[,] heights = new float[0, 0];
        float[,,] alphamaps = new float[0, 0, 0];

        /// <summary>
        /// Any size is kept exactly as given, unlike Unity, which rounds the heightmap resolution
        /// to a power of two plus one.
        /// </summary>
        public int heightmapResolution { get => heights.GetLength(0); set => heights = new float[value, value]; }
        public int alphamapResolution { get => alphamaps.GetLength(0); set => alphamaps = new float[value, value, alphamapLayers]; }
        /// <summary>
        /// Layers can be set here, unlike Unity's read-only alphamapLayers, and setting either the
        /// layers or alphamapResolution drops every existing weight.
        /// </summary>
        public int alphamapLayers { get => alphamaps.GetLength(2); set => alphamaps = new float[alphamapResolution, alphamapResolution, value]; }

        public float[,] GetHeights(int xBase, int yBase, int width, int height)
        {
            var result = new float[height, width];
            for (int r = 0; r < height; r++)
                for (int c = 0; c < width; c++)
                    result[r, c] = heights[yBase + r, xBase + c];
            return result;
        }

        public void SetHeights(int xBase, int yBase, float[,] values)
        {
            for (int r = 0; r < values.GetLength(0); r++)
                for (int c = 0; c < values.GetLength(1); c++)
                    heights[yBase + r, xBase + c] = values[r, c];
        }

        public float[,,] GetAlphamaps(int x, int y, int width, int height)
        {
            var result = new float[height, width, alphamapLayers];
            for (int r = 0; r < height; r++)
                for (int c = 0; c < width; c++)
                    for (int l = 0; l < alphamapLayers; l++)
                        result[r, c, l] = alphamaps[y + r, x + c, l];
            return result;
        }

        public void SetAlphamaps(int x, int y, float[,,] map)
        {
            for (int r = 0; r < map.GetLength(0); r++)
                for (int c = 0; c < map.GetLength(1); c++)
                    for (int l = 0; l < map.GetLength(2); l++)
                        alphamaps[y + r, x + c, l] = map[r, c, l];
        }
    }

    /// <summary>A JNI object that keeps the calls made on it; the setters return the object itself.</summary>
    public class AndroidJavaObject
    {
        internal readonly string className;
        internal readonly List<string> calls = new List<string>();

        public AndroidJavaObject(string className, params object[] args) { this.className = className; }

        public T Call<T>(string methodName, params object[] args)
        {
            calls.Add(methodName + "(" + string.Join(", ", args) + ")");
            // Nothing reaches Java: the call is only recorded, and the object itself is returned
            // when T fits it, or default otherwise.
            return this is T self ? self : default;
        }

        public void Call(string methodName, params object[] args)
        {
            // startActivity prints the intent's class and its recorded calls instead of starting
            // anything.
            if (methodName == "startActivity" && args.Length == 1 && args[0] is AndroidJavaObject intent)
                Console.WriteLine("startActivity " + intent.className + " " + string.Join(" ", intent.calls));
            else
                calls.Add(methodName + "(" + string.Join(", ", args) + ")");
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }

        /// <summary>
        /// An Intent constant follows its platform pattern, ACTION_X = "android.intent.action.X" and
        /// EXTRA_X = "android.intent.extra.X"; any other static field is an object of its own.
        /// </summary>
        public T GetStatic<T>(string fieldName)
        {
            int cut = fieldName.IndexOf('_');
            object value = typeof(T) == typeof(string)
                ? "android.intent." + fieldName.Substring(0, cut).ToLowerInvariant() + "." + fieldName.Substring(cut + 1)
                : new AndroidJavaObject(className + "." + fieldName);
            return (T)value;
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) => listeners.Add(call);
        public void Invoke(T0 arg0) { foreach (var call in listeners.ToList()) call(arg0); }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text { get; set; } = "";
        public Color color { get; set; } = Color.black;
    }

    public class Image : Behaviour
    {
        float fill = 1;
        public Color color { get; set; } = Color.white;
        public float fillAmount { get => fill; set => fill = Mathf.Clamp01(value); }
    }

    public class Button : Behaviour
    {
        public bool interactable { get; set; } = true;
    }
}

namespace UnityEngine.AI
{
    /// <summary>Walks its object straight toward the destination while enabled; no navmesh.</summary>
    public class NavMeshAgent : Behaviour
    {
        Vector3? target;
        public float speed { get; set; } = 3.5f;
        public bool autoBraking { get; set; } = true;
        /// <summary>
        /// Always false, since no path is computed, whereas in Unity it can stay true for frames
        /// after a destination is set.
        /// </summary>
        public bool pathPending => false;
        public Vector3 destination { get => target ?? transform.position; set => target = value; }
        public float remainingDistance => Vector3.Distance(destination, transform.position);

        void Update()
        {
            float left = remainingDistance, step = speed * Time.deltaTime;
            if (left > 0)
                transform.position = left <= step ? destination : transform.position + (destination - transform.position) * (step / left);
        }
    }
}
