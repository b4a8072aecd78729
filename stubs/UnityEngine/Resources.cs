// Stand-in for UnityEngine's Resources and asset types (TextAsset, Sprite, Material), with a loader for
// prefabs/layouts written as text (the engine is not available here).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        internal TextAsset(byte[] data) { text = Encoding.UTF8.GetString(data); }
        public string text { get; }
    }

    public class Sprite : Object { }
    public class Material : Object { }

    public static class Resources
    {
        internal static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
        static string Root => Path.Combine(AppContext.BaseDirectory, "Resources");

        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;
        public static Object Load(string path, Type type)
        {
            string f = Path.Combine(Root, path);
            if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
            {
                if (!cache.TryGetValue("prefab:" + path, out var o))
                    cache["prefab:" + path] = o = File.Exists(f + ".prefab") ? Layout.Parse(path, File.ReadAllLines(f + ".prefab")) : null;
                var g = (GameObject)o;
                return g == null || type == typeof(GameObject) ? g : g.GetComponent(type);
            }
            if (type == typeof(TextAsset))
            {
                var dir = Path.GetDirectoryName(f);
                string n = Path.GetFileName(f);
                var file = Directory.Exists(dir) ? Directory.GetFiles(dir, n + ".*").OrderBy(x => x, StringComparer.Ordinal)
                    .FirstOrDefault(x => Path.GetFileNameWithoutExtension(x) == n && !x.EndsWith(".prefab")) : null;
                // Builds a new TextAsset on every call, so two loads of one path give different
                // objects, whereas Unity returns the same loaded asset.
                return file == null ? null : new TextAsset(File.ReadAllBytes(file)) { objName = n };
            }
            if (type == typeof(Sprite) || type == typeof(AudioClip) || type == typeof(Material))
            {
                string key = type.Name + ":" + path;
                // Creates and caches an empty asset for any path, even one with no file behind it,
                // whereas Unity returns null for a missing asset.
                if (!cache.TryGetValue(key, out var o))
                {
                    cache[key] = o = (Object)Activator.CreateInstance(type);
                    o.objName = path.Substring(path.LastIndexOf('/') + 1);
                }
                return o;
            }
            return null;
        }
    }

    // Text layouts: one line per object, "path: Type Type key=value ...". The path is relative to the root ("." is
    // the root), the types are components added to it, and each key sets the transform, tag, layer, active state,
    // a nested prefab ("prefab=Path") or a public member of one of that line's components; "#" starts a comment.
    internal static class Layout
    {
        internal static GameObject Parse(string path, string[] lines)
        {
            var root = GameObject.Create(path.Substring(path.LastIndexOf('/') + 1), null, true);
            for (int n = 0; n < lines.Length; n++)
            {
                string line = lines[n].Trim();
                if (line.Length == 0 || line[0] == '#') continue;
                int c = line.IndexOf(':');
                string p = (c < 0 ? line : line.Substring(0, c)).Trim();
                try
                {
                    var g = p == "." ? root : Get(root, p);
                    Apply(g, Tokens(c < 0 ? "" : line.Substring(c + 1)));
                }
                catch (Exception e) { throw new FormatException(path + ".prefab line " + (n + 1) + ": " + e.Message, e); }
            }
            return root;
        }

        static GameObject Get(GameObject root, string p)
        {
            int s = p.LastIndexOf('/');
            var parent = s < 0 ? root : Get(root, p.Substring(0, s));
            string name = p.Substring(s + 1);
            var t = parent.tr.Find(name);
            return t is null ? GameObject.Create(name, parent.tr, false) : t.go;
        }

        static List<string> Tokens(string s)
        {
            var l = new List<string>();
            var b = new StringBuilder();
            bool q = false, any = false;
            foreach (char ch in s + " ")
            {
                if (ch == '"') { q = !q; any = true; }
                else if (!q && char.IsWhiteSpace(ch)) { if (b.Length > 0 || any) l.Add(b.ToString()); b.Clear(); any = false; }
                else b.Append(ch);
            }
            return l;
        }

        static void Apply(GameObject g, List<string> tokens)
        {
            var made = new List<Component>();
            foreach (var t in tokens.Where(t => !t.Contains('=')))
                made.Add(g.AddComponent(Resolve(t) ?? throw new FormatException("unknown component type '" + t + "'")));
            var pairs = tokens.Where(t => t.Contains('=')).Select(t => (k: t.Substring(0, t.IndexOf('=')), v: t.Substring(t.IndexOf('=') + 1))).ToList();
            foreach (var (k, v) in pairs.Where(x => x.k == "prefab")) Merge(g, Resources.Load<GameObject>(v) ?? throw new FormatException("no prefab '" + v + "'"));
            foreach (var (k, v) in pairs)
            {
                switch (k)
                {
                    case "prefab": break;
                    case "tag": g.tag = v; break;
                    case "layer": g.layer = int.Parse(v); break;
                    case "active": g.SetActive(bool.Parse(v)); break;
                    case "localPosition": g.tr.localPosition = (Vector3)Convert(v, typeof(Vector3)); break;
                    case "localEulerAngles": g.tr.localEulerAngles = (Vector3)Convert(v, typeof(Vector3)); break;
                    case "localScale": g.tr.localScale = (Vector3)Convert(v, typeof(Vector3)); break;
                    default: Set(made, k, v); break;
                }
            }
        }

        // Clones the prefab's root components and children onto g.
        static void Merge(GameObject g, GameObject prefab)
        {
            var map = new Dictionary<Object, Object>();
            var copy = Object.Copy(prefab, map);
            if (copy.tr is RectTransform && !(g.tr is RectTransform)) g.tr.ToRect();
            foreach (var c in copy.comps.Skip(1)) { c.go = g; g.comps.Add(c); }
            foreach (var ch in copy.tr.children) { ch.parentField = g.tr; g.tr.children.Add(ch); }
            Object.Remap(new Dictionary<Object, Object> { [copy] = g, [copy.tr] = g.tr }, map.Values.OfType<Component>());
        }

        static void Set(List<Component> made, string key, string value)
        {
            const BindingFlags pub = BindingFlags.Public | BindingFlags.Instance;
            foreach (var c in made)
            {
                var f = c.GetType().GetField(key, pub);
                if (f != null) { f.SetValue(c, Convert(value, f.FieldType)); return; }
                var p = c.GetType().GetProperty(key, pub);
                if (p != null && p.CanWrite) { p.SetValue(c, Convert(value, p.PropertyType)); return; }
            }
            throw new FormatException("no component on this line has a settable member '" + key + "'");
        }

        static float[] Floats(string s) => s.Split(',').Select(x => float.Parse(x, CultureInfo.InvariantCulture)).ToArray();

        internal static object Convert(string s, Type t)
        {
            if (t == typeof(string)) return s;
            if (t.IsEnum) return Enum.Parse(t, s, true);
            if (t == typeof(bool)) return bool.Parse(s);
            if (t == typeof(Vector2)) { var f = Floats(s); return new Vector2(f[0], f[1]); }
            if (t == typeof(Vector3)) { var f = Floats(s); return new Vector3(f[0], f[1], f.Length > 2 ? f[2] : 0); }
            if (t == typeof(Color32)) return (Color32)(Color)Convert(s, typeof(Color));
            if (t == typeof(Color))
            {
                if (s.StartsWith("#"))
                {
                    Func<int, float> h = i => i + 2 <= s.Length ? int.Parse(s.Substring(i, 2), NumberStyles.HexNumber) / 255f : 1;
                    return new Color(h(1), h(3), h(5), h(7));
                }
                var f = Floats(s);
                return new Color(f[0], f[1], f[2], f.Length > 3 ? f[3] : 1);
            }
            if (typeof(Object).IsAssignableFrom(t)) return Resources.Load(s, t);
            return System.Convert.ChangeType(s, t, CultureInfo.InvariantCulture);
        }

        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();
        // Simple names: UnityEngine*, TMPro and global-namespace components; full names: any namespace.
        static Type Resolve(string n)
        {
            if (types.TryGetValue(n, out var t)) return t;
            foreach (var a in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (a.FullName.StartsWith("System") || a.FullName.StartsWith("Microsoft")) continue;
                Type[] ts;
                try { ts = a.GetTypes(); } catch (ReflectionTypeLoadException e) { ts = e.Types.Where(x => x != null).ToArray(); }
                foreach (var x in ts)
                    if (typeof(Component).IsAssignableFrom(x) && !x.IsAbstract && !x.ContainsGenericParameters &&
                        (x.FullName == n || x.Name == n && (x.Namespace == null || x.Namespace.StartsWith("UnityEngine") || x.Namespace == "TMPro")))
                        return types[n] = x;
            }
            return null;
        }
    }
}
