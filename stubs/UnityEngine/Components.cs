// Stand-in for Unity's built-in components and services (UnityEngine): physics boxes and triggers, a small
// Animator, renderers, audio and particles that hold their state, Resources, WWW, PlayerPrefs, Application.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public struct Bounds
    {
        public Vector3 min, max;
        public bool Intersects(Bounds b) =>
            min.x <= b.max.x && max.x >= b.min.x && min.y <= b.max.y && max.y >= b.min.y && min.z <= b.max.z && max.z >= b.min.z;
    }

    public class Collider : Component
    {
        internal static readonly List<Collider> all = new List<Collider>();
        public bool isTrigger;
        public bool enabled = true;
        public Collider() { all.Add(this); }
        /// <summary>
        /// Colliders other than boxes count as a point at their position; in Unity each type has
        /// its own shape.
        /// </summary>
        internal virtual Bounds Bounds => new Bounds { min = transform.position, max = transform.position };
    }

    /// <summary>Axis-aligned box: centre and size in local units, scaled by the transform.</summary>
    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
        internal override Bounds Bounds
        {
            get
            {
                // Rotation is ignored here; Unity turns the box with its transform.
                Vector3 s = transform.lossyScale;
                Vector3 c = transform.position + Vector3.Scale(s, center);
                Vector3 h = Vector3.Scale(s, size) * 0.5f;
                h = new Vector3(Math.Abs(h.x), Math.Abs(h.y), Math.Abs(h.z));
                return new Bounds { min = c - h, max = c + h };
            }
        }
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
    }

    public static class Physics
    {
        /// <summary>Segment against the boxes of active colliders on the masked layers (slab test).</summary>
        public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hit, int layerMask)
        {
            hit = default;
            foreach (var c in Collider.all)
            {
                if (c.destroyed || !c.enabled || !c.gameObject.activeInHierarchy || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
                Bounds b = c.Bounds;
                float t0 = 0, t1 = 1;
                float[] s = { start.x, start.y, start.z }, d = { end.x - start.x, end.y - start.y, end.z - start.z };
                float[] lo = { b.min.x, b.min.y, b.min.z }, hi = { b.max.x, b.max.y, b.max.z };
                bool miss = false;
                for (int i = 0; i < 3 && !miss; i++)
                {
                    if (Math.Abs(d[i]) < 1e-9f) { miss = s[i] < lo[i] || s[i] > hi[i]; continue; }
                    float a = (lo[i] - s[i]) / d[i], e = (hi[i] - s[i]) / d[i];
                    t0 = Math.Max(t0, Math.Min(a, e)); t1 = Math.Min(t1, Math.Max(a, e));
                    miss = t0 > t1;
                }
                // This returns the first collider in creation order that the segment crosses, not
                // the nearest one as in Unity.
                if (!miss) { hit = new RaycastHit { collider = c, point = start + (end - start) * t0 }; return true; }
            }
            return false;
        }
    }

    public static class LayerMask
    {
        static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "Wall" };
        public static int NameToLayer(string name) => Array.IndexOf(names, name);
    }

    public class ScriptableObject : Object { }

    public struct AnimatorStateInfo { public string name; }

    public class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    /// <summary>
    /// Bool parameters and a state list set up in code: a state is entered when its bool is true, or when
    /// the state before it has lasted its time and names it as next. The first state is the default.
    /// </summary>
    public class Animator : Behaviour
    {
        public class State
        {
            public string name, enterBool, next;
            public float duration;
            public StateMachineBehaviour[] behaviours = new StateMachineBehaviour[0];
        }
        public List<State> states = new List<State>();
        Dictionary<string, bool> bools = new Dictionary<string, bool>();
        [NonSerialized] State current;
        [NonSerialized] float inState;

        public void AddState(string name, string enterBool, float duration, string next, params StateMachineBehaviour[] behaviours) =>
            states.Add(new State { name = name, enterBool = enterBool, duration = duration, next = next, behaviours = behaviours });
        public void SetBool(string n, bool v)
        {
            bools[n] = v;
            if (current == null) return;
            var s = states.Find(x => x.enterBool == n && v && x != current);
            if (s != null) Go(s);
        }
        void Go(State s)
        {
            var old = current;
            current = s;
            inState = 0;
            if (old != null) foreach (var b in old.behaviours) b.OnStateExit(this, new AnimatorStateInfo { name = old.name }, 0);
            foreach (var b in s.behaviours) b.OnStateEnter(this, new AnimatorStateInfo { name = s.name }, 0);
        }
        internal override void EngineUpdate()
        {
            if (!enabled || states.Count == 0) return;
            if (current == null) { Go(states[0]); return; }
            inState += Time.deltaTime;
            if (current.next != null && inState >= current.duration) Go(states.Find(x => x.name == current.next));
        }
    }

    public class AnimationClip : Object { public float length = 1; }

    public class Animation : Behaviour
    {
        public AnimationClip clip;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// isPlaying stays true after Play; Unity clears it when the clip ends.
        /// </summary>
        public void Play() => isPlaying = true;
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float time;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// Nothing plays, and isPlaying stays true until Stop; Unity stops a non-looping clip at
        /// its end.
        /// </summary>
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() => Play(true);
        /// <summary>
        /// Only the flag changes, and withChildren is ignored; Unity emits particles and can start
        /// the children too.
        /// </summary>
        public void Play(bool withChildren) => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class Material : Object { }
    public class Sprite : Object { }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material;
    }
    public class MeshRenderer : Renderer { }
    public class SpriteRenderer : Renderer { public Sprite sprite; public Color color = Color.white; }

    public class TextMesh : Component
    {
        public string text = "";
        public Color color = Color.white;
    }

    public class Camera : Behaviour
    {
        /// <summary>The first enabled camera tagged MainCamera on an active object.</summary>
        public static Camera main
        {
            get
            {
                foreach (var g in Player.SceneObjects())
                    if (g.activeInHierarchy && g.CompareTag("MainCamera") && g.GetComponent<Camera>() is Camera c && c.enabled) return c;
                return null;
            }
        }
    }

    public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }

    public class Canvas : Behaviour
    {
        public RenderMode renderMode;
        public Camera worldCamera;
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    /// <summary>Reads files under Resources/ beside the program; a missing one gives null, as in Unity.</summary>
    public static class Resources
    {
        static string Dir => Path.Combine(AppContext.BaseDirectory, "Resources");
        public static Object Load(string path) => Load<Object>(path);
        public static T Load<T>(string path) where T : Object
        {
            // Only .json and .txt become TextAssets, and only .png becomes a Sprite, holding just
            // its name. Unity reads more text extensions and the image.
            foreach (var ext in new[] { ".json", ".txt" })
                if (typeof(T).IsAssignableFrom(typeof(TextAsset)) && File.Exists(Path.Combine(Dir, path + ext)))
                    return (T)(Object)new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(Path.Combine(Dir, path + ext)) };
            if (typeof(T) == typeof(Sprite) && File.Exists(Path.Combine(Dir, path + ".png")))
                return (T)(Object)new Sprite { name = Path.GetFileName(path) };
            return null;
        }
    }

    /// <summary>Reads file:// URLs from disk at once.</summary>
    public class WWW
    {
        public string text { get; }
        public string error { get; }
        public bool isDone => true;
        public WWW(string url)
        {
            string p = url.StartsWith("file://") ? url.Substring(7) : url;
            while (p.StartsWith("//")) p = p.Substring(1);
            try { text = File.ReadAllText(p); }
            catch (Exception e) { error = e.Message; }
        }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in memory and Save does nothing, so prefs are lost at exit; Unity
        /// stores them on disk.
        /// </summary>
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public static int GetInt(string key, int d = 0) => values.TryGetValue(key, out var v) && v is int i ? i : d;
        public static void SetInt(string key, int v) => values[key] = v;
        public static float GetFloat(string key, float d = 0) => values.TryGetValue(key, out var v) && v is float f ? f : d;
        public static void SetFloat(string key, float v) => values[key] = v;
        public static void Save() { }
    }

    public enum RuntimePlatform { LinuxPlayer, WindowsPlayer, OSXPlayer, Android, IPhonePlayer }

    /// <summary>persistentDataPath is $HOME/.config/unity3d/company/product, as Unity's Linux player has it.</summary>
    public static class Application
    {
        public static string companyName => "DefaultCompany";
        public static string productName => "Subway";
        /// <summary>
        /// The platform is fixed to the Linux player, unlike Unity.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
        public static string persistentDataPath => Dir(Path.Combine(Environment.GetEnvironmentVariable("HOME") ?? ".", ".config", "unity3d", companyName, productName));
        /// <summary>A data folder beside the program, holding StreamingAssets/.</summary>
        public static string dataPath { get { string d = Path.Combine(AppContext.BaseDirectory, "Data"); Dir(Path.Combine(d, "StreamingAssets")); return d; } }
        public static string streamingAssetsPath => Path.Combine(dataPath, "StreamingAssets");
        static string Dir(string p) { Directory.CreateDirectory(p); return p; }
    }
}
