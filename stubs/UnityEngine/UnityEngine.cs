// Stand-in for the game engine (UnityEngine), which is not on these machines and is not rebuilt:
// only the members the scripts call. Engine.cs runs them as the engine's player loop would.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }
    }

    public class Sprite : Object { }

    public class Material : Object
    {
        public Color color;
    }

    public class HideInInspector : System.Attribute { }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        internal virtual string Shows() => null;
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// Setting this plain field runs no OnEnable or OnDisable, unlike Unity.
        /// </summary>
        public bool enabled = true;
        internal bool awoken, on, started;
    }

    public class MonoBehaviour : Behaviour
    {
        public void StartCoroutine(IEnumerator routine) => Engine.StartRoutine(this, routine);
        public void StopAllCoroutines() => Engine.routines.RemoveAll(r => r.owner == this);
    }

    public class GameObject : Object
    {
        public string tag;
        public bool activeSelf = true;
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Only attaches here. Unity runs Awake and OnEnable at once on an active object, while
        /// here Engine wakes behaviours at scene load or on SetActive.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public void SetActive(bool value)
        {
            if (value == activeSelf) return;
            activeSelf = value;
            Engine.Refresh(this);
        }

        public static GameObject FindGameObjectWithTag(string tag) =>
            Engine.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);
    }

    public class Transform : Component
    {
        public Transform parent;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        /// <summary>
        /// Here the old parent keeps this transform among its children, and a null parent throws.
        /// Unity moves the transform and makes it a root on null.
        /// </summary>
        public void SetParent(Transform parent)
        {
            this.parent = parent;
            parent.children.Add(this);
        }

        internal override string Shows() => Equals(localPosition, new Vector3()) ? null : "at " + localPosition;
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public override string ToString() => $"({x}, {y}, {z})";
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }

        public static Color Lerp(Color from, Color to, float t)
        {
            t = System.Math.Clamp(t, 0, 1);
            return new Color(from.r + (to.r - from.r) * t, from.g + (to.g - from.g) * t, from.b + (to.b - from.b) * t, from.a + (to.a - from.a) * t);
        }

        // Equal when the squared distance is below 1e-10, so an eased blend ends.
        public static bool operator ==(Color x, Color y) =>
            (x.r - y.r) * (x.r - y.r) + (x.g - y.g) * (x.g - y.g) + (x.b - y.b) * (x.b - y.b) + (x.a - y.a) * (x.a - y.a) < 1e-10f;
        public static bool operator !=(Color x, Color y) => !(x == y);
        public override bool Equals(object other) => other is Color color && this == color;
        public override int GetHashCode() => 0;
        public override string ToString() => $"({r:0.00}, {g:0.00}, {b:0.00}, {a:0.00})";
    }

    public class Renderer : Component
    {
        /// <summary>
        /// A plain field: reading it gives the assigned array itself, unlike Unity, whose getter
        /// returns a new array of instanced materials.
        /// </summary>
        public Material[] materials;
        internal override string Shows() => "materials " + string.Join(", ", materials.Select(m => m.name + " " + m.color));
    }

    public class Animation : Behaviour
    {
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
        internal override string Shows() => isPlaying && enabled ? "animation playing" : null;
    }

    public class AudioSource : Behaviour
    {
        public bool playOnAwake;
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
        void OnEnable() { if (playOnAwake) Play(); }
        void OnDisable() => Stop();
        internal override string Shows() => isPlaying ? "sound playing" : null;
    }

    public class ParticleAnimator : Component
    {
        public Color[] colorAnimation = new Color[5];
        internal override string Shows() => "colours " + string.Join(" ", colorAnimation);
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Held in memory for the process only, unlike Unity, which keeps the values on disk
        /// between runs.
        /// </summary>
        static readonly Dictionary<string, int> values = new Dictionary<string, int>();
        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out var value) ? value : defaultValue;
        public static void SetInt(string key, int value) => values[key] = value;
        public static void DeleteAll() => values.Clear();
    }

    public static class Application
    {
        public static int loadedLevel;
        public static void LoadLevel(int index) => Engine.load = index;
        public static AsyncOperation LoadLevelAsync(int index) => Engine.async = new AsyncOperation { level = index };
        public static void OpenURL(string url) => System.Console.WriteLine("URL opened: " + url);

        public static void Quit()
        {
            System.Console.WriteLine("Quit");
            Engine.quit = true;
        }
    }

    public class AsyncOperation
    {
        public float progress;
        internal int level;
    }

    public static class Time
    {
        public static float timeScale = 1;
    }

    public static class Debug
    {
        public static void Log(object message) => System.Console.WriteLine(message);
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Random
    {
        static readonly System.Random generator = new System.Random();
        public static int Range(int min, int max) => generator.Next(min, max);
    }
}
