// Stand-in for Unity's object model (UnityEngine.Object, GameObject, Component, Behaviour, MonoBehaviour,
// Transform): hierarchy, activation, messages found by name, Instantiate with remapped references, Destroy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }

    public class Object
    {
        [NonSerialized] internal bool destroyed;
        private string objName = "";
        public virtual string name { get => objName; set => objName = value; }

        static bool IsNull(Object o) => o is null || o.destroyed;
        public static bool operator ==(Object a, Object b) { bool an = IsNull(a), bn = IsNull(b); return an || bn ? an && bn : ReferenceEquals(a, b); }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);
        public override bool Equals(object o) => ReferenceEquals(this, o);
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name;

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            // Only a GameObject or a Component can be copied here: null or any other Object ends
            // in a NullReferenceException, where Unity throws an ArgumentException for null and
            // clones other Objects as well.
            GameObject src = original as GameObject ?? (original as Component).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject copy = Copier.CopyTree(src, map);
            copy.name = src.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            Player.Activated(copy);
            return (T)map[original];
        }

        public static void Destroy(Object obj) => Player.QueueDestroy(obj);
    }

    /// <summary>Copies a GameObject tree as Instantiate does: fields copied, references inside the tree remapped.</summary>
    static class Copier
    {
        internal static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map)
        {
            GameObject dst = Build(src, map);
            foreach (var kv in new List<KeyValuePair<Object, Object>>(map))
                if (kv.Key is Component s && !(s is Transform)) CopyObjectFields(s, kv.Value, map);
            return dst;
        }

        static GameObject Build(GameObject src, Dictionary<Object, Object> map)
        {
            var dst = new GameObject(src.name, true) { tag = src.tag, layer = src.layer };
            dst.activeSelf = src.activeSelf;
            map[src] = dst;
            var st = src.transform; var dt = dst.transform;
            dt.localPosition = st.localPosition; dt.rotation = st.rotation; dt.localScale = st.localScale; dt.sizeDelta = st.sizeDelta;
            map[st] = dt;
            foreach (var c in src.components)
                if (c != st) map[c] = dst.AttachComponent(c.GetType());
            foreach (var child in st.children)
            {
                var cc = Build(child.gameObject, map);
                Player.roots.Remove(cc);
                cc.transform.parentTf = dt; dt.children.Add(cc.transform);
            }
            return dst;
        }

        internal static void CopyObjectFields(object src, object dst, Dictionary<Object, Object> map)
        {
            for (Type t = src.GetType(); t != null && t != typeof(Component); t = t.BaseType)
            {
                bool stub = t.Assembly == typeof(Object).Assembly;
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if ((f.Attributes & FieldAttributes.NotSerialized) != 0 || f.IsInitOnly) continue;
                    if (!stub && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    if (!stub && typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                    f.SetValue(dst, Remap(f.GetValue(src), map));
                }
            }
        }

        internal static object Remap(object v, Dictionary<Object, Object> map)
        {
            switch (v)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out var m) ? m : o;
                case Events.UnityEvent e: return e.CopyWith(map);
                case Array a:
                    var na = (Array)a.Clone();
                    for (int i = 0; i < na.Length; i++) na.SetValue(Remap(a.GetValue(i), map), i);
                    return na;
                case IList l when v.GetType().IsGenericType:
                    var nl = (IList)Activator.CreateInstance(v.GetType());
                    foreach (var x in l) nl.Add(Remap(x, map));
                    return nl;
                // Any other reference, such as an instance of a [Serializable] class, is shared by
                // original and copy; Unity serializes such instances by value, so its clone gets
                // its own instance.
                default: return v;
            }
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public Transform transform { get; }
        public string tag = "Untagged";
        public int layer;
        public bool activeSelf { get; internal set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parentTf == null || transform.parentTf.gameObject.activeInHierarchy);
        /// <summary>Hidden objects (the tween runner) are left out of the scene listing.</summary>
        internal bool hidden;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, true) { Player.Activated(this); }
        public GameObject(string name, params Type[] types) : this(name, true)
        {
            foreach (var t in types) if (!typeof(Transform).IsAssignableFrom(t)) AttachComponent(t);
            Player.Activated(this);
        }
        internal GameObject(string name, bool silent)
        {
            this.name = name;
            // Every GameObject gets a RectTransform here, so GetComponent<RectTransform>() never
            // gives null; in Unity only UI objects have one and the others have a plain Transform.
            transform = new RectTransform();
            transform.gameObject = this;
            components.Add(transform);
            Player.roots.Add(this);
        }
        public GameObject gameObject => this;

        internal Component AttachComponent(Type t)
        {
            var c = (Component)Activator.CreateInstance(t, true);
            c.gameObject = this;
            components.Add(c);
            if (c is MonoBehaviour mb) Player.behaviours.Add(mb);
            return c;
        }
        public Component AddComponent(Type t)
        {
            var c = AttachComponent(t);
            if (activeInHierarchy && !Player.Loading) Player.Wake(c);
            return c;
        }
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            bool before = activeInHierarchy;
            activeSelf = value;
            if (before != activeInHierarchy) Player.ActiveChanged(this, !before);
        }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public Component GetComponent(Type t)
        {
            foreach (var c in components) if (t.IsInstanceOfType(c) && !c.destroyed) return c;
            return null;
        }
        public T GetComponentInChildren<T>() { var a = GetComponentsInChildren<T>(); return a.Length > 0 ? a[0] : default; }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var l = new List<T>();
            Collect(this, l, includeInactive);
            return l.ToArray();
        }
        static void Collect<T>(GameObject g, List<T> l, bool inactive)
        {
            if (!inactive && !g.activeInHierarchy) return;
            foreach (var c in g.components) if (c is T x && !c.destroyed) l.Add(x);
            foreach (var ch in g.transform.children) Collect(ch.gameObject, l, inactive);
        }
        public bool CompareTag(string t) => tag == t;
        public void SendMessage(string method, object value = null)
        {
            // Calls the method on every script of the object, even a disabled script or one on an
            // inactive object, and stays silent when none has it; Unity sends no message to
            // inactive objects and by default logs an error when no receiver is found.
            foreach (var c in components.ToArray())
                if (c is MonoBehaviour mb) Player.Send(mb, method, value);
        }
    }

    public class Component : Object
    {
        [NonSerialized] internal GameObject go;
        public GameObject gameObject { get => go; internal set => go = value; }
        public Transform transform => go.transform;
        public override string name { get => go.name; set => go.name = value; }
        public string tag { get => go.tag; set => go.tag = value; }
        public T GetComponent<T>() => go.GetComponent<T>();
        public Component GetComponent(Type t) => go.GetComponent(t);
        public T GetComponentInChildren<T>() => go.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => go.GetComponentsInChildren<T>(includeInactive);
        public bool CompareTag(string t) => go.tag == t;
        public void SendMessage(string method, object value = null) => go.SendMessage(method, value);
        /// <summary>Engine-side work for stand-in components that move by themselves (Animator, layout groups).</summary>
        internal virtual void EngineUpdate() { }
    }

    public class Behaviour : Component
    {
        private bool isEnabled = true;
        public bool enabled
        {
            get => isEnabled;
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                if (this is MonoBehaviour mb && gameObject.activeInHierarchy && !Player.Loading)
                {
                    if (value) Player.Wake(mb); else Player.Send(mb, "OnDisable");
                }
            }
        }
        public bool isActiveAndEnabled => enabled && gameObject != null && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool awoken, started;
        [NonSerialized] internal List<(string name, float left)> invokes = new List<(string, float)>();
        [NonSerialized] internal Action update, fixedUpdate, lateUpdate;
        public void Invoke(string methodName, float time) => invokes.Add((methodName, time));
        public static void print(object message) => Debug.Log(message);
    }

    public enum Space { World, Self }

    public class Transform : Component
    {
        [NonSerialized] internal Transform parentTf;
        [NonSerialized] internal readonly List<Transform> children = new List<Transform>();
        private Vector3 local;
        public Quaternion rotation;
        public Vector3 localScale = Vector3.one;
        /// <summary>Kept on every transform, so each one serves as a RectTransform too.</summary>
        public Vector2 sizeDelta;

        public Vector3 localPosition { get => local; set => local = value; }
        public Vector3 lossyScale => parentTf == null ? localScale : Vector3.Scale(parentTf.lossyScale, localScale);
        public Vector3 position
        {
            get => parentTf == null ? local : parentTf.position + Vector3.Scale(parentTf.lossyScale, local);
            set
            {
                if (parentTf == null) { local = value; return; }
                Vector3 s = parentTf.lossyScale, d = value - parentTf.position;
                local = new Vector3(Div(d.x, s.x), Div(d.y, s.y), Div(d.z, s.z));
            }
        }
        static float Div(float a, float b) => Math.Abs(b) < 1e-9f ? 0 : a / b;
        /// <summary>
        /// Rotation is one field for local and world, and position only adds the parents' positions
        /// and scales, so a parent's rotation neither turns nor moves its children; in Unity both
        /// combine every parent's rotation, and SetParent keeps world rotation and scale as well.
        /// </summary>
        public Quaternion localRotation { get => rotation; set => rotation = value; }
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 forward { get => rotation * Vector3.forward; set => rotation = Quaternion.LookRotation(value); }

        public Transform parent { get => parentTf; set => SetParent(value); }
        public int childCount => children.Count;
        public Transform GetChild(int i) => children[i];
        public void SetSiblingIndex(int i)
        {
            // A root transform keeps its place here; Unity reorders root objects in the scene too.
            if (parentTf == null) return;
            parentTf.children.Remove(this);
            parentTf.children.Insert(Math.Min(Math.Max(i, 0), parentTf.children.Count), this);
        }

        public void SetParent(Transform p) => SetParent(p, true);
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p == parentTf) return;
            bool before = gameObject.activeInHierarchy;
            Vector3 world = position;
            if (parentTf == null) Player.roots.Remove(gameObject); else parentTf.children.Remove(this);
            parentTf = p;
            if (p == null) Player.roots.Add(gameObject); else p.children.Add(this);
            if (worldPositionStays) position = world;
            if (before != gameObject.activeInHierarchy) Player.ActiveChanged(gameObject, !before);
        }

        public void Translate(Vector3 v) => Translate(v, Space.Self);
        public void Translate(Vector3 v, Space space) => position += space == Space.World ? v : rotation * v;
        public Vector3 TransformDirection(Vector3 v) => rotation * v;
        public void LookAt(Transform t) => LookAt(t.position);
        public void LookAt(Vector3 p) => rotation = Quaternion.LookRotation(p - position);
    }

    public class RectTransform : Transform { }
}
