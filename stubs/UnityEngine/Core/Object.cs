// Stand-in for Unity's UnityEngine.Object and GameObject: the engine core's scene objects.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        string _name = "";
        internal bool destroyed;
        internal virtual Object NameHolder => this;
        public string name { get => NameHolder._name; set => NameHolder._name = value; }

        public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
        public static bool operator ==(Object a, Object b) { bool la = a, lb = b; return la && lb ? ReferenceEquals(a, b) : la == lb; }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => o is Object ob ? this == ob : o == null && !this;
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => $"{name} ({GetType().FullName})";

        /// <summary>
        /// Destruction happens at once: the object tests as destroyed, and OnDisable and OnDestroy
        /// have already run before this returns, whereas Unity delays the destruction until after
        /// the current Update loop.
        /// </summary>
        public static void Destroy(Object obj) => Engine.Destroy(obj);
        /// <summary>
        /// The flag is also set on child objects, where it keeps nothing because LoadScene only
        /// spares roots, whereas Unity warns that DontDestroyOnLoad works only for root objects.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) => ((target as GameObject) ?? ((Component)target).gameObject).keep = true;
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool self = true, live, keep;   // activeSelf; activeInHierarchy as the engine last saw it; DontDestroyOnLoad
        public Transform transform { get; }
        public int layer { get; set; }
        public bool activeSelf => self;
        public bool activeInHierarchy => self && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, Type.EmptyTypes) { }
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transform = Array.Exists(components, t => t == typeof(RectTransform)) ? new RectTransform() : new Transform();
            transform.go = this;
            this.components.Add(transform);
            live = true;
            Engine.objects.Add(this);
            foreach (var t in components) if (!typeof(Transform).IsAssignableFrom(t)) AddComponent(t);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(r.m_Type0) == null) AddComponent(r.m_Type0);
            var c = (Component)Activator.CreateInstance(type, true);
            c.go = this;
            components.Add(c);
            Engine.Added(c);
            return c;
        }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public Component GetComponent(Type type) => components.Find(type.IsInstanceOfType);
        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            var all = GetComponentsInChildren<T>(includeInactive);
            return all.Length > 0 ? all[0] : default;
        }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var list = new List<T>();
            Collect(this, list, includeInactive);
            return list.ToArray();
        }
        static void Collect<T>(GameObject g, List<T> list, bool includeInactive)
        {
            if (!includeInactive && !g.activeInHierarchy) return;
            foreach (var c in g.components) if (c is T t) list.Add(t);
            foreach (var child in g.transform.children) Collect(child.gameObject, list, includeInactive);
        }

        public void SetActive(bool value)
        {
            if (self == value) return;
            self = value;
            Engine.Refresh(this);
        }

        /// <summary>
        /// A message that no component answers is silently ignored, whereas Unity's default
        /// RequireReceiver option logs an error.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            foreach (var c in components.ToArray())
                if (c is MonoBehaviour b && Engine.Method(b.GetType(), methodName, true) is var m && m != null)
                    Engine.Run(b, m, m.GetParameters().Length == 0 ? null : new[] { value });
        }

        // By name among active objects, or by path "A/B/C" from an active root.
        public static GameObject Find(string name)
        {
            if (!name.Contains('/')) return Engine.objects.Find(g => g.name == name && g.activeInHierarchy);
            var parts = name.TrimStart('/').Split('/', 2);
            foreach (var g in Engine.objects)
            {
                if (g.transform.parent != null || g.name != parts[0] || !g.activeInHierarchy) continue;
                var t = parts.Length > 1 ? g.transform.Find(parts[1]) : g.transform;
                if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
            }
            return null;
        }
    }
}
