// Stand-in for Unity's player loop (UnityEngine): sends the lifecycle messages, runs frames, fixed steps,
// trigger checks, Invoke timers and destroys (OnDisable, then OnDestroy for a script that woke). Player is
// the small public driver the host calls.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Player
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<Object> destroyQueue = new List<Object>();
        static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static float fixedAccumulator;

        /// <summary>While the scene is being built no message is sent; EndLoad wakes it in scene order.</summary>
        public static bool Loading { get; private set; }
        public static void BeginLoad() => Loading = true;
        public static void EndLoad()
        {
            Loading = false;
            foreach (var g in roots.ToArray()) Activated(g);
        }

        /// <summary>Every object of the scene, depth first, in scene order (inactive ones too).</summary>
        public static IEnumerable<GameObject> SceneObjects()
        {
            foreach (var g in roots.ToArray())
                if (!g.hidden && !g.destroyed)
                    foreach (var x in Walk(g)) yield return x;
        }
        static IEnumerable<GameObject> Walk(GameObject g)
        {
            yield return g;
            foreach (var c in g.transform.children.ToArray()) foreach (var x in Walk(c.gameObject)) yield return x;
        }

        /// <summary>One frame: Start, fixed steps with triggers, Update, stand-in components, Invoke timers, LateUpdate.</summary>
        public static void Frame(float dt = 0.02f)
        {
            Time.unscaledDeltaTime = dt;
            Time.deltaTime = dt * Time.timeScale;
            Time.time += Time.deltaTime;
            foreach (var mb in Live()) if (!mb.started && mb.isActiveAndEnabled) { mb.started = true; Send(mb, "Start"); }
            fixedAccumulator += Time.deltaTime;
            while (fixedAccumulator >= Time.fixedDeltaTime - 1e-6f)
            {
                fixedAccumulator -= Time.fixedDeltaTime;
                float keep = Time.deltaTime;
                Time.deltaTime = Time.fixedDeltaTime;
                foreach (var mb in Live()) if (mb.started && mb.isActiveAndEnabled) Call(mb, ref mb.fixedUpdate, "FixedUpdate");
                Triggers();
                Time.deltaTime = keep;
            }
            foreach (var mb in Live()) if (mb.started && mb.isActiveAndEnabled) Call(mb, ref mb.update, "Update");
            foreach (var g in SceneObjects().ToArray())
                if (g.activeInHierarchy) foreach (var c in g.components.ToArray()) if (!(c is MonoBehaviour)) c.EngineUpdate();
            foreach (var mb in Live())
            {
                for (int i = 0; i < mb.invokes.Count; i++)
                {
                    var (n, left) = mb.invokes[i];
                    left -= Time.deltaTime;
                    if (left > 0) { mb.invokes[i] = (n, left); continue; }
                    mb.invokes.RemoveAt(i--);
                    Send(mb, n);
                }
            }
            foreach (var mb in Live()) if (mb.started && mb.isActiveAndEnabled) Call(mb, ref mb.lateUpdate, "LateUpdate");
            Input.down.Clear();
            FlushDestroys();
        }

        public static void Run(float seconds)
        {
            int n = (int)Math.Round(seconds / 0.02f);
            for (int i = 0; i < n; i++) Frame();
        }

        public static void PressKey(KeyCode k) { Input.down.Add(k); Frame(); }

        /// <summary>Quits as Unity does: OnDisable on every enabled script of an active object.</summary>
        public static void Quit()
        {
            // Only OnDisable is sent here; when quitting, Unity also sends OnApplicationQuit
            // before it and OnDestroy after it.
            foreach (var mb in Live()) if (mb.awoken && mb.isActiveAndEnabled) Send(mb, "OnDisable");
        }

        /// <summary>Taps a button: its onClick listeners run, then destroyed objects go.</summary>
        public static void Click(UI.Button b)
        {
            try { b.onClick.Invoke(); }
            catch (Exception e) { Report(e); }
            FlushDestroys();
        }

        static IEnumerable<MonoBehaviour> Live() => behaviours.Where(b => !b.destroyed).ToArray();

        internal static void Activated(GameObject g)
        {
            if (!Loading && !g.destroyed && g.activeInHierarchy) ActiveChanged(g, true);
        }

        internal static void ActiveChanged(GameObject g, bool nowActive)
        {
            if (Loading) return;
            foreach (var c in g.components.ToArray())
            {
                if (c is MonoBehaviour mb)
                {
                    if (nowActive) Wake(mb);
                    else if (mb.awoken && mb.enabled) Send(mb, "OnDisable");
                }
                if (g.activeInHierarchy != nowActive) return;
            }
            foreach (var ch in g.transform.children.ToArray())
                if (ch.gameObject.activeSelf) ActiveChanged(ch.gameObject, nowActive);
        }

        internal static void Wake(Component c)
        {
            if (!(c is MonoBehaviour mb) || mb.destroyed) return;
            if (!mb.awoken) { mb.awoken = true; Send(mb, "Awake"); }
            if (mb.enabled && mb.gameObject.activeInHierarchy) Send(mb, "OnEnable");
        }

        static MethodInfo Find(Type t, string name)
        {
            if (methods.TryGetValue((t, name), out var m)) return m;
            for (Type x = t; x != null && m == null; x = x.BaseType)
                m = x.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                     .FirstOrDefault(mi => mi.Name == name && mi.GetParameters().Length <= 1);
            return methods[(t, name)] = m;
        }

        static void Call(MonoBehaviour mb, ref Action cached, string name)
        {
            if (cached == null)
            {
                var m = Find(mb.GetType(), name);
                if (m == null || m.GetParameters().Length != 0) { cached = () => { }; return; }
                cached = (Action)Delegate.CreateDelegate(typeof(Action), mb, m);
            }
            try { cached(); } catch (Exception e) { Report(e); }
        }

        internal static void Send(MonoBehaviour mb, string name, object arg = null)
        {
            var m = Find(mb.GetType(), name);
            if (m == null) return;
            try { m.Invoke(mb, m.GetParameters().Length == 1 ? new[] { arg } : null); }
            catch (Exception e) { Report(e); }
        }

        internal static void Report(Exception e)
        {
            while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
            Console.Error.WriteLine("Exception: " + e);
        }

        static void Triggers()
        {
            var cols = Collider.all.Where(c => !c.destroyed && c.enabled && c.gameObject.activeInHierarchy).ToArray();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < cols.Length; i++)
                for (int j = i + 1; j < cols.Length; j++)
                {
                    Collider a = cols[i], b = cols[j];
                    if (!(a.isTrigger || b.isTrigger) || a.gameObject == b.gameObject || !a.Bounds.Intersects(b.Bounds)) continue;
                    now.Add((a, b));
                    if (touching.Contains((a, b))) continue;
                    // Only OnTriggerEnter is ever sent; Unity also sends OnTriggerStay while two
                    // colliders keep overlapping and OnTriggerExit when they part.
                    a.gameObject.SendMessage("OnTriggerEnter", b);
                    b.gameObject.SendMessage("OnTriggerEnter", a);
                }
            touching.Clear();
            touching.UnionWith(now);
        }

        internal static void QueueDestroy(Object o) { if (!destroyQueue.Contains(o)) destroyQueue.Add(o); }

        static void FlushDestroys()
        {
            foreach (var o in destroyQueue.ToArray())
            {
                if (o.destroyed) continue;
                if (o is GameObject g)
                {
                    if (g.activeInHierarchy) ActiveChanged(g, false);
                    if (g.transform.parentTf == null) roots.Remove(g); else g.transform.parentTf.children.Remove(g.transform);
                    foreach (var x in Walk(g).ToArray()) foreach (var c in x.components) if (c is MonoBehaviour mb && mb.awoken) Send(mb, "OnDestroy");
                    foreach (var x in Walk(g).ToArray()) { x.destroyed = true; foreach (var c in x.components) c.destroyed = true; }
                }
                else if (o is Component c)
                {
                    // A Transform is removed like any other component here, while Unity refuses to
                    // destroy a Transform and logs an error.
                    if (c is MonoBehaviour mb && mb.awoken)
                    {
                        if (mb.isActiveAndEnabled) Send(mb, "OnDisable");
                        Send(mb, "OnDestroy");
                    }
                    c.destroyed = true;
                    c.gameObject.components.Remove(c);
                }
            }
            destroyQueue.Clear();
            behaviours.RemoveAll(b => b.destroyed);
            Collider.all.RemoveAll(c => c.destroyed);
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float timeScale { get; set; } = 1f;
        public static float time { get; internal set; }
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        public static bool GetKeyDown(KeyCode k) => down.Contains(k);
        public static int touchCount => 0;
    }

    public enum KeyCode
    {
        None, Backspace, Tab, Return, Escape, Space,
        Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        UpArrow, DownArrow, RightArrow, LeftArrow
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1920 by 1080 here; Unity reports the real size of the screen or window.
        /// </summary>
        public static int width => 1920;
        public static int height => 1080;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
        /// <summary>
        /// Warnings and errors go to the same stream as Log with nothing to mark them; Unity keeps
        /// the three log types apart.
        /// </summary>
        public static void LogWarning(object message) => Console.Error.WriteLine(message);
        public static void LogError(object message) => Console.Error.WriteLine(message);
    }
}
