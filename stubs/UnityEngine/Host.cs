// Stand-in for the Unity player: the scene roots, the player loop, message dispatch and input (Host is stub-only),
// plus UnityEngine's Time, Application, SystemInfo and Debug (the engine is not available here).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.AI;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Host
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<(Object obj, float due)> pending = new List<(Object, float)>();
        static PointerEventData gesture;

        public static GameObject[] Roots => roots.ToArray();
        public static bool AdvertisingTrackingEnabled { get; set; } = true;
        public static RuntimePlatform Platform { get; set; } = RuntimePlatform.LinuxPlayer;

        internal static int screenWidth = 1080, screenHeight = 1920;

        public static void SetScreenSize(int width, int height) { screenWidth = width; screenHeight = height; }

        public static void Reset(string dataFolder)
        {
            DG.Tweening.DOTween.KillAll(false);
            foreach (var g in roots) Wipe(g);
            roots.Clear(); coroutines.Clear(); pending.Clear(); Collider.touching.Clear();
            gesture = null;
            Time.deltaTime = Time.time = 0;
            Time.timeScale = 1; Time.frameCount = 0;
            AdvertisingTrackingEnabled = true; Platform = RuntimePlatform.LinuxPlayer;
            SetScreenSize(1080, 1920);
            Resources.cache.Clear();
            string folder = dataFolder ?? Environment.CurrentDirectory;
            Directory.CreateDirectory(folder);
            PlayerPrefs.Use(Path.Combine(folder, "PlayerPrefs.txt"));
        }
        static void Wipe(GameObject g)
        {
            g.destroyed = true;
            foreach (var c in g.comps) c.destroyed = true;
            foreach (var ch in g.tr.children) Wipe(ch.go);
        }

        public static void Tick(float dt)
        {
            Time.frameCount++;
            // deltaTime is not capped here, so a large dt passes in full. Unity limits deltaTime
            // to Time.maximumDeltaTime, which is a third of a second by default.
            Time.deltaTime = dt * Time.timeScale;
            Time.time += Time.deltaTime;
            var all = Live<MonoBehaviour>();
            foreach (var b in all) if (b.running && !b.started) { b.started = true; Send(b, "Start"); }
            foreach (var b in all) if (b.running && b.started) Send(b, "Update");
            Coroutine.Step();
            foreach (var a in Live<NavMeshAgent>()) a.Move(Time.deltaTime);
            Collider.Step();
            foreach (var b in all) if (b.running && b.started) Send(b, "LateUpdate");
            DG.Tweening.DOTween.ManualUpdate(Time.deltaTime, dt);
            for (int i; (i = pending.FindIndex(p => p.due <= Time.time + 1e-4f)) >= 0;)
            {
                var o = pending[i].obj;
                pending.RemoveAt(i);
                Kill(o);
            }
            PlayerPrefs.Flush();
        }

        public static void Run(float seconds)
        {
            for (int n = (int)Math.Ceiling(seconds * 30 - 1e-3); n > 0; n--) Tick(1f / 30);
        }

        /// <summary>The object at a scene path from a root ("Canvas/TopPanel/MapBtn"), inactive ones included.</summary>
        public static GameObject Find(string path)
        {
            int s = path.IndexOf('/');
            string first = s < 0 ? path : path.Substring(0, s);
            foreach (var g in roots)
            {
                if (g.objName != first) continue;
                if (s < 0) return g;
                var t = g.tr.Find(path.Substring(s + 1));
                if (!(t is null)) return t.go;
            }
            return null;
        }

        /// <summary>A tap: IPointerClickHandlers of the first object up the parent chain that has one, and OnMouseUpAsButton on the object.
        /// An object scaled to zero, or under one, is never hit.</summary>
        public static bool Click(GameObject go)
        {
            if (go == null || !go.Live) return false;
            for (var t = go.tr; !(t is null); t = t.parentField)
                if (t.localScale == Vector3.zero) return false;
            var p = go.tr is RectTransform ? (Vector2)go.tr.position : Camera.main is Camera cam ? (Vector2)cam.WorldToScreenPoint(go.tr.position) : Vector2.zero;
            var e = new PointerEventData { position = p, pointerPressRaycast = new RaycastResult { screenPosition = p } };
            bool hit = false;
            for (var t = go.tr; !(t is null) && !hit; t = t.parentField)
                foreach (var c in t.go.comps.ToArray())
                    if (c is IPointerClickHandler h && c.running) { h.OnPointerClick(e); hit = true; }
            foreach (var c in go.comps.ToArray())
                if (c is MonoBehaviour && c.running && Msg(c.GetType(), "OnMouseUpAsButton", false) != null) { Send(c, "OnMouseUpAsButton"); hit = true; }
            return hit;
        }

        public static void Press(float x, float y)
        {
            var p = new Vector2(x, y);
            gesture = new PointerEventData { position = p, pointerPressRaycast = new RaycastResult { screenPosition = p } };
            foreach (var h in Handlers<IPointerDownHandler>()) h.OnPointerDown(gesture);
        }

        public static void Drag(float x, float y)
        {
            if (gesture == null) Press(x, y);
            var p = new Vector2(x, y);
            gesture.position = p;
            foreach (var h in Handlers<IDragHandler>()) h.OnDrag(gesture);
        }

        public static void Release()
        {
            var e = gesture;
            if (e == null) return;
            gesture = null;
            foreach (var h in Handlers<IPointerUpHandler>()) h.OnPointerUp(e);
        }
        static List<T> Handlers<T>() => Live<T>().Where(h => ((Component)(object)h).running).ToList();

        public static void Quit()
        {
            // Only OnApplicationQuit is sent here. When the Unity player quits, it also destroys
            // the scene's objects, so their OnDisable and OnDestroy run as well.
            foreach (var b in Live<MonoBehaviour>()) if (b.awoken) Send(b, "OnApplicationQuit");
            PlayerPrefs.Save();
        }

        // Components of type T on objects active in the scene, depth-first from the roots.
        internal static List<T> Live<T>()
        {
            var l = new List<T>();
            foreach (var g in roots.ToArray()) if (g.active) g.Collect(l, false, false);
            return l;
        }

        // Brings the components under g in line with their active/enabled state (Awake, OnEnable, OnDisable).
        internal static void Refresh(GameObject g)
        {
            if (!g.Live) foreach (var k in coroutines) if (ReferenceEquals(k.owner.go, g)) k.done = true;
            foreach (var c in g.comps.ToArray()) Sync(c);
            foreach (var ch in g.tr.children.ToArray()) Refresh(ch.go);
        }

        internal static void Sync(Component c)
        {
            if (c.destroyed || c is Transform) return;
            if (!c.awoken)
            {
                if (!c.go.Live) return;
                c.awoken = true;
                Send(c, "Awake");
            }
            bool on = !c.destroyed && c.IsEnabled && c.go.Live;
            if (on == c.running) return;
            c.running = on;
            c.EngineOn(on);
            Send(c, on ? "OnEnable" : "OnDisable");
        }

        internal static void Kill(Object o)
        {
            if (o is null || o.destroyed) return;
            if (o is GameObject g)
            {
                foreach (var c in g.comps.ToArray()) if (!(c is Transform)) KillComp(c);
                foreach (var ch in g.tr.children.ToArray()) Kill(ch.go);
                g.tr.Unlink();
                g.tr.destroyed = g.destroyed = true;
            }
            else if (o is Transform) Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
            else if (o is Component c) { KillComp(c); c.go.comps.Remove(c); }
            else o.destroyed = true;
        }
        static void KillComp(Component c)
        {
            if (c.running) { c.running = false; c.EngineOn(false); Send(c, "OnDisable"); }
            if (c.awoken) Send(c, "OnDestroy");
            c.destroyed = true;
            foreach (var k in coroutines) if (ReferenceEquals(k.owner, c)) k.done = true;
        }

        // Messages: public or private instance methods found by name up the type chain, cached per type.
        static readonly Dictionary<(Type, string), MethodInfo> msgs = new Dictionary<(Type, string), MethodInfo>();
        static MethodInfo Msg(Type type, string name, bool arg)
        {
            if (msgs.TryGetValue((type, name), out var m)) return m;
            for (var x = type; m == null && x != null && x != typeof(Component); x = x.BaseType)
                m = x.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(f => f.Name == name && f.GetParameters().Length == (arg ? 1 : 0) && !f.ContainsGenericParameters);
            return msgs[(type, name)] = m;
        }
        internal static void Send(Component c, string name, object arg = null)
        {
            var m = Msg(c.GetType(), name, arg != null);
            if (m == null) return;
            var r = m.Invoke(c, BindingFlags.DoNotWrapExceptions, null, arg == null ? null : new[] { arg }, null);
            // Any message method that returns an IEnumerator is started as a coroutine here, Awake
            // and Update included. Unity does this for Start and some event messages, but not for
            // Awake, Update or LateUpdate.
            if (r is IEnumerator e && c is MonoBehaviour b) b.StartCoroutine(e);
        }

        static readonly Type[] rectTypes = { typeof(RectTransform), typeof(Graphic), typeof(Selectable), typeof(Canvas), typeof(CanvasScaler) };
        internal static bool NeedsRect(Type t) => rectTypes.Any(b => b.IsAssignableFrom(t));

        // Made up once per data folder and kept in PlayerPrefs.
        internal static string MadeUpId()
        {
            const string key = "StandIn.AdvertisingId";
            if (!PlayerPrefs.HasKey(key)) PlayerPrefs.SetString(key, Guid.NewGuid().ToString());
            return PlayerPrefs.GetString(key);
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float timeScale { get; set; } = 1;
        public static int frameCount { get; internal set; }
    }

    public enum RuntimePlatform { IPhonePlayer, Android, LinuxPlayer }

    public static class Application
    {
        public delegate void AdvertisingIdentifierCallback(string advertisingId, bool trackingEnabled, string errorMsg);
        public static RuntimePlatform platform => Host.Platform;
        public static bool RequestAdvertisingIdentifierAsync(AdvertisingIdentifierCallback callback)
        {
            // The callback runs synchronously with a made-up id, and the call always returns true.
            // In Unity the callback arrives later, and the call returns false on platforms without
            // advertising identifiers.
            callback?.Invoke(Host.MadeUpId(), Host.AdvertisingTrackingEnabled, "");
            return true;
        }
    }

    public static class SystemInfo
    {
        /// <summary>
        /// Fixed at Null in this stub, whereas Unity reports the graphics API that is actually in
        /// use.
        /// </summary>
        public static Rendering.GraphicsDeviceType graphicsDeviceType => Rendering.GraphicsDeviceType.Null;
    }

    public static class Debug
    {
        /// <summary>
        /// Both calls write plain lines to standard output and ignore context. Unity's console
        /// keeps the context object link and a stack trace.
        /// </summary>
        public static void Log(object message, Object context = null) => Console.Out.WriteLine(message);
        public static void LogError(object message, Object context = null) => Console.Out.WriteLine("Error: " + message);
    }
}

namespace UnityEngine.Rendering
{
    public enum GraphicsDeviceType { Null, Metal }
}
