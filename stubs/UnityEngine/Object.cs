// Stand-in for UnityEngine's Object, GameObject, Component, Behaviour and MonoBehaviour (the engine is not available here).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        static int nextId;
        internal int id = ++nextId;
        internal string objName = "";
        internal bool destroyed;

        public string name
        {
            get => this is Component c ? c.go.objName : objName;
            set { if (this is Component c) c.go.objName = value; else objName = value; }
        }
        public override string ToString() => name + " (" + GetType().FullName + ")";

        // Unity's "fake null": a destroyed object equals null.
        public static bool operator ==(Object a, Object b)
        {
            bool an = a is null || a.destroyed, bn = b is null || b.destroyed;
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => o is null ? destroyed : ReferenceEquals(this, o);
        public override int GetHashCode() => id;

        public static T Instantiate<T>(T original) where T : Object => (T)Clone(original, null, null, Quaternion.identity);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Clone(original, parent, null, Quaternion.identity);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Clone(original, null, position, rotation);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object =>
            (T)Clone(original, parent, position, rotation);

        public static void Destroy(Object obj) => Destroy(obj, 0);
        public static void Destroy(Object obj, float t)
        {
            if (obj is null || obj.destroyed) return;
            Host.pending.Add((obj, t > 0 ? Time.time + t : float.NegativeInfinity));
        }
        public static void DestroyImmediate(Object obj) => Host.Kill(obj);
        public static T FindObjectOfType<T>() where T : Object => Host.Live<T>().FirstOrDefault();
        public static T[] FindObjectsOfType<T>() where T : Object => Host.Live<T>().ToArray();

        internal static Object Clone(Object orig, Transform parent, Vector3? pos, Quaternion rot)
        {
            if (orig is null || orig.destroyed) throw new ArgumentException("The Object you want to instantiate is null.");
            var src = orig as GameObject ?? (orig as Component)?.go;
            if (src == null)
            {
                var o = (Object)orig.MemberwiseClone();
                o.id = ++nextId; o.objName += "(Clone)";
                return o;
            }
            var map = new Dictionary<Object, Object>();
            var g = Copy(src, map);
            g.objName += "(Clone)";
            Transform t = g.tr, st = src.tr;
            t.parentField = null;
            if (pos == null && parent is null) { t.localPosition = st.position; t.localRotation = st.rotation; }
            if (parent is null) Host.roots.Add(g); else { t.parentField = parent; parent.children.Add(t); }
            if (pos != null) { t.position = pos.Value; t.rotation = rot; }
            Host.Refresh(g);
            return map[orig];
        }

        // Deep copy of a hierarchy (not attached anywhere, no messages); fields that point inside it are remapped.
        internal static GameObject Copy(GameObject src, Dictionary<Object, Object> map)
        {
            var g = CopyTree(src, map);
            Remap(map, map.Values.OfType<Component>());
            return g;
        }

        static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map)
        {
            var g = new GameObject(true) { objName = src.objName, tag = src.tag, layer = src.layer, active = src.active };
            map[src] = g;
            foreach (var c in src.comps)
            {
                var k = (Component)c.MemberwiseClone();
                k.id = ++nextId; k.go = g; k.awoken = k.started = k.running = false;
                k.Cloned();
                g.comps.Add(k); map[c] = k;
            }
            g.tr = (Transform)g.comps[0];
            foreach (var ch in src.tr.children)
            {
                var cg = CopyTree(ch.go, map);
                cg.tr.parentField = g.tr; g.tr.children.Add(cg.tr);
            }
            return g;
        }

        static readonly Dictionary<Type, FieldInfo[]> refFields = new Dictionary<Type, FieldInfo[]>();
        internal static void Remap(Dictionary<Object, Object> map, IEnumerable<Component> targets)
        {
            foreach (var c in targets.ToList())
            {
                var type = c.GetType();
                if (!refFields.TryGetValue(type, out var fs))
                {
                    var l = new List<FieldInfo>();
                    for (var x = type; x != null && x != typeof(object); x = x.BaseType)
                        l.AddRange(x.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                            .Where(f => typeof(Object).IsAssignableFrom(f.FieldType)));
                    refFields[type] = fs = l.ToArray();
                }
                foreach (var f in fs)
                    if (f.GetValue(c) is Object v && map.TryGetValue(v, out var m) && f.FieldType.IsInstanceOfType(m)) f.SetValue(c, m);
            }
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> comps = new List<Component>();
        internal Transform tr;
        internal bool active = true, isAsset;

        /// <summary>
        /// Accepts any string, whereas Unity throws when a tag that is not defined is assigned.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }

        internal GameObject(bool raw) { }
        public GameObject(string name) : this(name, new Type[0]) { }
        public GameObject(string name, params Type[] components)
        {
            objName = name;
            tr = new Transform { go = this };
            comps.Add(tr);
            Host.roots.Add(this);
            foreach (var t in components) AddComponent(t);
        }

        // A plain object under parent (or a root / asset root), no messages.
        internal static GameObject Create(string name, Transform parent, bool asset)
        {
            var g = new GameObject(true) { objName = name, isAsset = asset };
            g.tr = parent is RectTransform ? new RectTransform() : new Transform();
            g.tr.go = g; g.comps.Add(g.tr);
            if (!(parent is null)) { g.tr.parentField = parent; parent.children.Add(g.tr); }
            else if (!asset) Host.roots.Add(g);
            return g;
        }

        public Transform transform => tr;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (tr.parentField is null || tr.parentField.go.activeInHierarchy);
        internal bool Live
        {
            get
            {
                for (var t = tr; ; t = t.parentField)
                {
                    if (!t.go.active || t.go.destroyed) return false;
                    if (t.parentField is null) return !t.go.isAsset;
                }
            }
        }

        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            Host.Refresh(this);
        }

        public T GetComponent<T>() { foreach (var c in comps) if (c is T t) return t; return default; }
        public Component GetComponent(Type type) { foreach (var c in comps) if (type.IsInstanceOfType(c)) return c; return null; }
        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            var l = new List<T>();
            if (includeInactive || activeInHierarchy) Collect(l, includeInactive, true);
            return l.Count > 0 ? l[0] : default;
        }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var l = new List<T>();
            if (includeInactive || activeInHierarchy) Collect(l, includeInactive, false);
            return l.ToArray();
        }
        internal bool Collect<T>(List<T> l, bool inactive, bool first)
        {
            foreach (var c in comps) if (c is T t) { l.Add(t); if (first) return true; }
            foreach (var ch in tr.children)
                if ((inactive || ch.go.active) && ch.go.Collect(l, inactive, first) && first) return true;
            return false;
        }
        public T GetComponentInParent<T>(bool includeInactive = false)
        {
            for (var t = tr; !(t is null); t = t.parentField)
                if (includeInactive || t.go.activeInHierarchy) { var c = t.go.GetComponent<T>(); if (c != null) return c; }
            return default;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            if (Host.NeedsRect(type) && !(tr is RectTransform)) tr.ToRect();
            // Returns the existing Transform, whereas Unity refuses to add a Transform and returns
            // null.
            if (typeof(Transform).IsAssignableFrom(type)) return tr;
            var c = (Component)Activator.CreateInstance(type, true);
            c.go = this;
            comps.Add(c);
            Host.Sync(c);
            return c;
        }
    }

    public class Component : Object
    {
        internal GameObject go;
        internal bool awoken, started, running;
        internal virtual bool IsEnabled => true;
        internal virtual void EngineOn(bool on) { }
        internal virtual void Cloned() { }

        public GameObject gameObject => go;
        public Transform transform => go.tr;
        public string tag => go.tag;
        public bool CompareTag(string t) => go.tag == t;
        public T GetComponent<T>() => go.GetComponent<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => go.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => go.GetComponentsInChildren<T>(includeInactive);
        public T GetComponentInParent<T>(bool includeInactive = false) => go.GetComponentInParent<T>(includeInactive);
    }

    public class Behaviour : Component
    {
        bool en = true;
        internal override bool IsEnabled => en;
        public bool enabled
        {
            get => en;
            set { if (en == value) return; en = value; Host.Sync(this); }
        }
        public bool isActiveAndEnabled => en && !destroyed && go.Live;
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) => Coroutine.Start(this, routine ?? throw new ArgumentNullException(nameof(routine)), null);
        public void StopCoroutine(Coroutine routine) { if (routine != null) routine.done = true; }
        public void StopCoroutine(IEnumerator routine) { foreach (var k in Host.coroutines) if (k.owner == this && k.root == routine) k.done = true; }
        public void StopCoroutine(string methodName) { foreach (var k in Host.coroutines) if (k.owner == this && k.method == methodName) k.done = true; }
    }
}
