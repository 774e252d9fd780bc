// Stand-in for the Unity engine: the frame loop, messages, coroutines, trigger physics and scene
// loads, run by the host through the few public calls of Engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal const float step = 0.02f;
        internal static int frame;
        /// <summary>The objects of the loaded scene and the kept ones, in creation order.</summary>
        public static readonly List<GameObject> objects = new List<GameObject>();
        public static string scene { get; private set; }
        internal static string sceneToLoad;
        internal static readonly List<(Object o, float t)> doomed = new List<(Object, float)>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static HashSet<(int, int)> touching = new HashSet<(int, int)>();

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator e;
            public float wake;
            public int frame;
        }

        public static void AddScene(string name, Action build) => scenes[name] = build;

        /// <summary>Registers an asset under a Resources path; a GameObject leaves the scene.</summary>
        public static void Prefab(string path, Object asset)
        {
            Resources.assets[path] = asset;
            if (asset is GameObject g) Unlist(g);
        }

        static void Unlist(GameObject g)
        {
            objects.Remove(g);
            foreach (Transform t in g.transform) Unlist(t.gameObject);
        }

        public static void Load(string name)
        {
            sceneToLoad = name;
            LoadNow();
        }

        public static void SaveFile(string path) => PlayerPrefs.Open(path);
        public static void Click() => Input.click = true;
        public static void Key(KeyCode key) => Input.keys.Add(key);

        public static void Wait(float seconds)
        {
            for (float t = 0; t < seconds - step / 2; t += step) Frame();
        }

        public static void Frame()
        {
            frame++;
            foreach (MonoBehaviour b in Behaviours())
            {
                if (!b.started && b) { b.started = true; Send(b, "Start"); }
            }
            // Here FixedUpdate runs exactly once a frame, before Update, unlike Unity, where it
            // runs as many fixed steps as the frame's real time covers, possibly none.
            foreach (MonoBehaviour b in Behaviours()) if (b.started && b) Send(b, "FixedUpdate");
            Physics();
            foreach (MonoBehaviour b in Behaviours()) if (b.started && b) Send(b, "Update");
            foreach (Routine r in routines.ToList())
            {
                if (!r.owner || !r.owner.gameObject.activeInHierarchy) routines.Remove(r);
                else if (r.frame < frame && Time.time + 1e-4f >= r.wake) Step(r);
            }
            foreach (var d in doomed.ToList())
            {
                if (Time.time + 1e-4f >= d.t) { doomed.Remove(d); Destroy(d.o); }
            }
            if (sceneToLoad != null) LoadNow();
            Input.keys.Clear();
            Input.click = false;
        }

        static void LoadNow()
        {
            scene = sceneToLoad;
            sceneToLoad = null;
            foreach (GameObject g in objects.ToList()) if (!g.kept && g.transform.parent == null) Destroy(g);
            scenes[scene]();
        }

        internal static List<GameObject> Active() => objects.Where(g => g.activeInHierarchy).ToList();

        static List<MonoBehaviour> Behaviours() =>
            Active().SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(b => b.enabled).ToList();

        /// <summary>Calls a message by name, private ones too; nothing when the type has none.</summary>
        internal static object Send(Component target, string method, params object[] args)
        {
            var key = (target.GetType(), method);
            if (!methods.TryGetValue(key, out MethodInfo m))
            {
                methods[key] = m = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            }
            return m?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
        }

        /// <summary>Sends a message to every behaviour of a game object, as SendMessage does.</summary>
        internal static void Message(GameObject g, string method, params object[] args)
        {
            foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList()) if (b) Send(b, method, args);
        }

        internal static void Run(MonoBehaviour owner, IEnumerator e)
        {
            var r = new Routine { owner = owner, e = e };
            routines.Add(r);
            Step(r);
        }

        static void Step(Routine r)
        {
            if (!r.e.MoveNext())
            {
                routines.Remove(r);
                return;
            }
            r.frame = frame;
            r.wake = Time.time + (r.e.Current is WaitForSeconds w ? w.seconds : 0);
        }

        static void Physics()
        {
            List<GameObject> active = Active();
            // Bodies here feel only gravity and added forces and pass through colliders, unlike
            // Unity, which resolves collisions.
            foreach (Rigidbody rb in active.Select(g => g.GetComponent<Rigidbody>()).Where(rb => rb != null)) rb.Step();
            List<BoxCollider> colliders = active.SelectMany(g => g.components.OfType<BoxCollider>()).Where(c => c.enabled).ToList();
            var now = new HashSet<(int, int)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    BoxCollider a = colliders[i], b = colliders[j];
                    // Here any overlapping pair with a trigger sends OnTriggerEnter with no
                    // Rigidbody needed, unlike Unity, which requires one on either side;
                    // OnTriggerStay and OnTriggerExit are never sent.
                    if (!a || !b || !(a.isTrigger || b.isTrigger) || !a.Overlaps(b)) continue;
                    var pair = (Math.Min(a.id, b.id), Math.Max(a.id, b.id));
                    now.Add(pair);
                    if (touching.Contains(pair)) continue;
                    Message(a.gameObject, "OnTriggerEnter", b);
                    if (b) Message(b.gameObject, "OnTriggerEnter", a);
                }
            }
            touching = now;
        }

        internal static void Destroy(Object o)
        {
            if (!o) return;
            if (o is Component c) c.gameObject.components.Remove(c);
            if (o is GameObject g)
            {
                foreach (Transform t in g.transform) Destroy(t.gameObject);
                g.transform.parent?.children.Remove(g.transform);
                objects.Remove(g);
            }
            o.destroyed = true;
        }

        /// <summary>Copies a tree with its components; references inside the tree point into the copy.</summary>
        internal static GameObject Clone(GameObject original)
        {
            var map = new Dictionary<Object, Object>();
            GameObject copy = Copy(original, null, map);
            foreach (Component c in map.Values.OfType<Component>())
            {
                for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        object v = f.GetValue(c);
                        if (v is Object o && map.TryGetValue(o, out Object n)) f.SetValue(c, n);
                        if (v is Object[] a)
                        {
                            Array copied = (Array)a.Clone();
                            for (int i = 0; i < a.Length; i++) if (a[i] is Object e && map.TryGetValue(e, out n)) copied.SetValue(n, i);
                            f.SetValue(c, copied);
                        }
                    }
                }
            }
            foreach (MonoBehaviour b in map.Values.OfType<MonoBehaviour>().ToList()) Send(b, "Awake");
            return copy;
        }

        static GameObject Copy(GameObject original, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(original.name) { tag = original.tag, activeSelf = original.activeSelf };
            go.transform.SetParent(parent);
            go.transform.localPosition = original.transform.localPosition;
            go.transform.localRotation = original.transform.localRotation;
            go.transform.localScale = original.transform.localScale;
            map[original] = go;
            map[original.transform] = go.transform;
            foreach (Component c in original.components.Where(c => !(c is Transform)))
            {
                var n = (Component)c.Copy();
                n.gameObject = go;
                if (n is MonoBehaviour b) b.started = false;
                go.components.Add(n);
                map[c] = n;
            }
            foreach (Transform child in original.transform) Copy(child.gameObject, go.transform, map);
            return go;
        }
    }

    public static class Time
    {
        /// <summary>
        /// Time here advances exactly 0.02 s a frame, unlike Unity, where it follows real time.
        /// </summary>
        public static float time => Engine.frame * Engine.step;
        internal static float deltaTime => Engine.step;
    }

    public enum KeyCode { Escape, Delete, Insert }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        internal static bool click;
        public static bool GetKeyDown(KeyCode key) => keys.Contains(key);
        public static bool GetMouseButtonDown(int button) => button == 0 && click;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class HideInInspector : Attribute { }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine("warning: " + message);
        public static void LogError(object message) => Console.WriteLine("error: " + message);
    }

    public enum RuntimePlatform { Android }

    public static class Application
    {
        /// <summary>
        /// A fixed Android here, unlike Unity, which reports the platform it runs on.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.Android;
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed 1080 × 1920 screen here, unlike Unity, which reports the device's size.
        /// </summary>
        public static int width => 1080;
        public static int height => 1920;
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
        public static Object Load(string path) => assets.GetValueOrDefault(path);
        public static Object Load(string path, Type type) => Load(path) is Object o && type.IsInstanceOfType(o) ? o : null;
    }

    /// <summary>A dictionary, written to the host's save file after every change.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        static string file;

        internal static void Open(string path)
        {
            file = path;
            values.Clear();
            if (path == null || !System.IO.File.Exists(path)) return;
            foreach (string[] l in System.IO.File.ReadAllLines(path).Select(l => l.Split('\t')))
            {
                values[l[0]] = l[1] == "i" ? (object)int.Parse(l[2]) : float.Parse(l[2], System.Globalization.CultureInfo.InvariantCulture);
            }
        }

        static void Save()
        {
            if (file == null) return;
            System.IO.File.WriteAllLines(file, values.Select(p => FormattableString.Invariant($"{p.Key}\t{(p.Value is int ? "i" : "f")}\t{p.Value}")));
        }

        public static int GetInt(string key, int defaultValue = 0) => values.GetValueOrDefault(key) is int i ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0) => values.GetValueOrDefault(key) is float f ? f : defaultValue;
        public static void SetInt(string key, int value) { values[key] = value; Save(); }
        public static void SetFloat(string key, float value) { values[key] = value; Save(); }
        public static void DeleteAll() { values.Clear(); Save(); }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Engine.sceneToLoad = sceneName;
    }
}

namespace UnityEngine.SocialPlatforms
{
    /// <summary>Named by a using of the game's; nothing of it is called.</summary>
    public interface ISocialPlatform { }
}
