// Stand-in for the Unity player loop and the static engine API (input, time, screen and
// SleepTimeout, 2D overlap, layers, resources, player prefs, scene loading, log, GUI buttons,
// Gizmos, UnityEvent and UI.Button's click event). The host drives it: it registers the scenes,
// loads one, sets the mouse and runs fixed frames of 1/60 s.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public static TextWriter Out = Console.Out;
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        public static readonly string[] LayerNames = new string[32];
        public static readonly HashSet<string> GuiPresses = new HashSet<string>();
        public static Vector3 MousePosition;
        public static bool MouseButton;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Component> components = new List<Component>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly HashSet<(BoxCollider, BoxCollider)> _touching = new HashSet<(BoxCollider, BoxCollider)>();
        static readonly Dictionary<(Type, string, int), MethodInfo> _methods = new Dictionary<(Type, string, int), MethodInfo>();
        static bool _building, _wasPressed;
        static GameObject _hover, _pressed;
        static string _pendingScene;

        internal sealed class Invocation
        {
            public MonoBehaviour owner;
            public string method;
            public float time, rate;
        }

        public static IEnumerable<GameObject> Objects => objects.Where(g => !g.destroyed && !g.asset);

        /// <summary>
        /// The Camera's enabled flag is not checked, unlike Unity, which takes the first enabled
        /// camera tagged MainCamera.
        /// </summary>
        internal static Camera MainCamera() =>
            components.OfType<Camera>().FirstOrDefault(c => !c.destroyed && c.gameObject.activeInHierarchy && c.tag == "MainCamera");

        internal static GameObject GameObjectOf(Object o) => o as GameObject ?? ((Component)o).gameObject;

        internal static IEnumerable<GameObject> Hierarchy(GameObject g) =>
            new[] { g }.Concat(g.transform.children.SelectMany(t => Hierarchy(t.gameObject)));

        /// <summary>Marks a hierarchy as an asset (a prefab): outside the world, but clonable.</summary>
        public static GameObject Asset(GameObject g)
        {
            foreach (var x in Hierarchy(g)) x.asset = true;
            return g;
        }

        internal static T Attach<T>(GameObject g, T c) where T : Component
        {
            c._gameObject = g;
            g.components.Add(c);
            components.Add(c);
            FillSerializedDefaults(c);
            if (!_building && g.activeInHierarchy) Wake(c);
            return c;
        }

        // As Unity's loader does: null serialized lists, arrays, events and [Serializable] classes become empty.
        static void FillSerializedDefaults(Component c)
        {
            foreach (var f in SerializedFields(c.GetType()))
            {
                if (f.GetValue(c) != null) continue;
                var t = f.FieldType;
                if (t.IsArray) f.SetValue(c, Array.CreateInstance(t.GetElementType(), 0));
                else if (t == typeof(string)) f.SetValue(c, "");
                else if (t.IsClass && !typeof(Object).IsAssignableFrom(t) && !typeof(Delegate).IsAssignableFrom(t)
                         && (t.IsDefined(typeof(SerializableAttribute), false) || t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
                         && t.GetConstructor(Type.EmptyTypes) != null)
                    f.SetValue(c, Activator.CreateInstance(t));
            }
        }

        static IEnumerable<FieldInfo> SerializedFields(Type t)
        {
            for (; t != typeof(MonoBehaviour) && t != typeof(Component) && t != null; t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (t.Assembly == typeof(Engine).Assembly || f.IsPublic && !f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsDefined(typeof(SerializeField), false))
                        yield return f;
        }

        internal static MethodInfo Find(Type t, string name, int argc)
        {
            if (_methods.TryGetValue((t, name, argc), out var found)) return found;
            for (var x = t; x != null && found == null; x = x.BaseType)
                found = x.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == argc);
            return _methods[(t, name, argc)] = found;
        }

        /// <summary>Calls a message by name, as Unity does; an exception is logged, not thrown.</summary>
        internal static object Send(Component c, string name, params object[] args)
        {
            var m = Find(c.GetType(), name, args.Length);
            if (m == null || c.destroyed) return null;
            try { return m.Invoke(c, args); }
            catch (TargetInvocationException e) { LogException(e.InnerException); return null; }
        }

        internal static void LogException(Exception e) =>
            Debug.LogError(e.GetType().Name + ": " + e.Message + (Environment.GetEnvironmentVariable("ENGINE_TRACE") != null ? "\n" + e.StackTrace : ""));

        static void Wake(Component c)
        {
            if (!c.awoken) { c.awoken = true; Send(c, "Awake"); }
            if (!(c is Behaviour b) || b.enabled) Send(c, "OnEnable");
        }

        internal static void Awaken(GameObject g)
        {
            foreach (var c in Hierarchy(g).SelectMany(x => x.components).ToList())
                if (c.gameObject.activeInHierarchy) Wake(c);
        }

        internal static void Deactivated(GameObject g)
        {
            foreach (var c in coroutines)
                if (!c.owner.gameObject.activeInHierarchy) c.done = true;
        }

        static bool Live(Component c) => !c.destroyed && c.gameObject.activeInHierarchy && (!(c is Behaviour b) || b.enabled);

        internal static T Clone<T>(T original) where T : Object
        {
            var map = new Dictionary<Object, Object>();
            bool building = _building;
            _building = true;
            var root = CloneObject(GameObjectOf(original), null, map);
            foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)).ToList())
                foreach (var f in SerializedFields(pair.Key.GetType()))
                    f.SetValue(pair.Value, Remap(f.GetValue(pair.Key), map));
            root.name += "(Clone)";
            _building = building;
            if (!_building && root.activeInHierarchy) Awaken(root);
            return (T)map[original];
        }

        static GameObject CloneObject(GameObject g, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(g.name) { tag = g.tag, layer = g.layer, _active = g._active };
            copy.transform.SetParent(parent, false);
            copy.transform.localPosition = g.transform.localPosition;
            copy.transform.localRotation = g.transform.localRotation;
            copy.transform.localScale = g.transform.localScale;
            map[g] = copy;
            map[g.transform] = copy.transform;
            foreach (var c in g.components.Where(c => !(c is Transform)))
                map[c] = Attach(copy, (Component)Activator.CreateInstance(c.GetType(), true));
            foreach (var child in g.transform.children) CloneObject(child.gameObject, copy.transform, map);
            return copy;
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out var m) ? m : o;
            if (value is Array a)
            {
                var copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) copy.SetValue(Remap(a.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (var x in list) copy.Add(Remap(x, map));
                return copy;
            }
            return value;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            var c = new Coroutine { owner = owner, routine = routine, name = name };
            coroutines.Add(c);
            Step(c);
            return c;
        }

        static void Step(Coroutine c)
        {
            c.frame = Time.frameCount;
            try { c.done = !c.routine.MoveNext(); }
            catch (Exception e) { LogException(e); c.done = true; }
            if (c.done) return;
            c.until = c.routine.Current is WaitForSeconds w ? Time.time + w.seconds : 0;
            c.inner = c.routine.Current as Coroutine;
        }

        public static void LoadScene(string name)
        {
            foreach (var g in objects.Where(g => g.transform.parent is null && !g.keep).ToList()) Kill(g);
            DG.Tweening.DOTween.KillDead();
            Debug.Log("scene " + name);
            // Objects are already destroyed when the name is unknown, so an unregistered scene
            // leaves an empty world, unlike Unity, which logs an error and keeps the current
            // scene.
            if (!Scenes.TryGetValue(name, out var build)) return;
            _building = true;
            try { build(); }
            finally { _building = false; }
            foreach (var c in components.ToList())
                if (!c.destroyed && c.gameObject.activeInHierarchy) Wake(c);
        }

        /// <summary>Destroys everything, the kept objects too, so that the next scene starts a fresh world.</summary>
        public static void Reset()
        {
            foreach (var g in objects.Where(g => g.transform.parent is null).ToList()) Kill(g);
            DG.Tweening.DOTween.KillDead();
            coroutines.Clear();
            invokes.Clear();
            GuiPresses.Clear();
            _pendingScene = null;
            MouseButton = _wasPressed = false;
            Time.time = 0;
        }

        /// <summary>
        /// Objects and components are only marked destroyed, with no OnDisable or OnDestroy sent,
        /// unlike Unity, which calls both on destroyed scripts.
        /// </summary>
        static void Kill(GameObject g)
        {
            foreach (var x in Hierarchy(g).ToList())
            {
                x.destroyed = true;
                objects.Remove(x);
                foreach (var c in x.components) { c.destroyed = true; components.Remove(c); }
            }
            g.transform.parent?.children.Remove(g.transform);
            coroutines.RemoveAll(c => c.owner.destroyed);
            invokes.RemoveAll(i => i.owner.destroyed);
        }

        internal static void RequestScene(string name) => _pendingScene = name;

        public static void Frame()
        {
            Time.frameCount++;
            Time.time += Time.deltaTime;
            foreach (var c in components.OfType<MonoBehaviour>().ToList())
                if (!c.started && c.awoken && Live(c)) { c.started = true; Send(c, "Start"); }
            Mouse();
            foreach (var c in components.OfType<MonoBehaviour>().ToList())
                if (c.started && Live(c)) Send(c, "Update");
            foreach (var c in coroutines.ToList())
                if (!c.done && c.frame < Time.frameCount && Time.time >= c.until - 1e-4f && (c.inner == null || c.inner.done)) Step(c);
            coroutines.RemoveAll(c => c.done);
            foreach (var i in invokes.ToList())
            {
                if (i.owner.destroyed || !i.owner.gameObject.activeInHierarchy || Time.time < i.time - 1e-4f) continue;
                if (i.rate < 0) invokes.Remove(i); else i.time += i.rate;
                Send(i.owner, i.method);
            }
            DG.Tweening.DOTween.Tick(Time.deltaTime);
            Physics();
            foreach (var c in components.OfType<MonoBehaviour>().ToList())
                if (Live(c)) Send(c, "OnGUI");
            GuiPresses.Clear();
            foreach (var o in destroyQueue.ToList())
            {
                if (o is GameObject g) Kill(g);
                else if (o is Component c) { c.destroyed = true; components.Remove(c); c.gameObject.components.Remove(c); }
            }
            destroyQueue.Clear();
            if (_pendingScene != null)
            {
                var name = _pendingScene;
                _pendingScene = null;
                LoadScene(name);
            }
        }

        /// <summary>The object whose enabled 2D collider holds the world point, nearest the camera.</summary>
        static GameObject Pick(Vector2 point) =>
            components.OfType<Collider2D>().Where(c => Live(c) && c.Overlaps(point, 0))
                .OrderBy(c => c.transform.position.z).Select(c => c.gameObject).FirstOrDefault();

        static void SendAll(GameObject g, string message)
        {
            if (g == null) return;
            foreach (var c in g.components.OfType<MonoBehaviour>().ToList())
                if (Live(c)) Send(c, message);
        }

        /// <summary>
        /// Only 2D colliders are picked, unlike Unity, whose OnMouse messages also reach objects
        /// with 3D colliders.
        /// </summary>
        static void Mouse()
        {
            var camera = Camera.main;
            var hit = camera == null ? null : Pick(camera.ScreenToWorldPoint(MousePosition));
            if (MouseButton && !_wasPressed) { _pressed = hit; SendAll(hit, "OnMouseDown"); }
            else if (MouseButton && _pressed != null) SendAll(_pressed, "OnMouseDrag");
            else if (!MouseButton && _wasPressed && _pressed != null)
            {
                SendAll(_pressed, "OnMouseUp");
                if (_pressed == hit) SendAll(hit, "OnMouseUpAsButton");
                _pressed = null;
            }
            _wasPressed = MouseButton;
            if (hit == _hover) SendAll(hit, "OnMouseOver");
            else
            {
                SendAll(_hover, "OnMouseExit");
                SendAll(hit, "OnMouseEnter");
                _hover = hit;
            }
        }

        /// <summary>
        /// Every live Rigidbody falls at 9.81 and passes through other colliders; only a
        /// non-trigger box with a Rigidbody entering a trigger box gets OnTriggerEnter, never Stay
        /// or Exit, unlike Unity, which resolves contacts and sends all three.
        /// </summary>
        static void Physics()
        {
            foreach (var body in components.OfType<Rigidbody>().Where(Live).ToList())
            {
                body.velocity += new Vector3(0, -9.81f, 0) * Time.deltaTime;
                body.transform.position += body.velocity * Time.deltaTime;
            }
            var boxes = components.OfType<BoxCollider>().Where(c => Live(c) && c.enabled).ToList();
            _touching.RemoveWhere(p => !boxes.Contains(p.Item1) || !boxes.Contains(p.Item2) || !p.Item1.Overlaps(p.Item2));
            foreach (var body in boxes.Where(b => !b.isTrigger && b.GetComponent<Rigidbody>() != null))
                foreach (var trigger in boxes.Where(t => t.isTrigger && t.gameObject != body.gameObject))
                    if (body.Overlaps(trigger) && _touching.Add((body, trigger)))
                    {
                        foreach (var c in body.gameObject.components.ToList()) Send(c, "OnTriggerEnter", trigger);
                        foreach (var c in trigger.gameObject.components.ToList()) Send(c, "OnTriggerEnter", body);
                    }
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        /// <summary>
        /// Every frame lasts exactly 1/60 s, unlike Unity, where deltaTime is the measured length
        /// of the last frame.
        /// </summary>
        public static float deltaTime => 1 / 60f;
        internal static int frameCount { get; set; }
    }

    public static class Input
    {
        public static Vector3 mousePosition => Engine.MousePosition;
        /// <summary>
        /// Buttons 1 and 2 always read false here, unlike Unity.
        /// </summary>
        public static bool GetMouseButton(int button) => button == 0 && Engine.MouseButton;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Screen
    {
        /// <summary>
        /// Always 96, unlike Unity, which reports the device's value or 0 when it is unknown.
        /// </summary>
        public static float dpi => 96;
        public static int sleepTimeout { get; set; }
    }

    public static class LayerMask
    {
        public static int GetMask(params string[] layerNames) =>
            layerNames.Select(n => Array.IndexOf(Engine.LayerNames, n)).Where(i => i >= 0).Aggregate(0, (m, i) => m | 1 << i);
    }

    public static class Physics2D
    {
        /// <summary>
        /// The default mask -1 includes every layer, unlike Unity, whose default leaves out the
        /// Ignore Raycast layer.
        /// </summary>
        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask = -1) =>
            Engine.components.OfType<Collider2D>().Where(c => !c.destroyed && c.enabled && c.gameObject.activeInHierarchy
                && (layerMask & 1 << c.gameObject.layer) != 0 && c.Overlaps(point, radius)).ToArray();
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> _loaded = new Dictionary<string, Object>();

        /// <summary>Makes a prefab loadable under a path, as an asset below Resources/ would be.</summary>
        public static void Register(string path, Object asset) => _loaded[path] = asset;

        public static T Load<T>(string path) where T : Object
        {
            if (_loaded.TryGetValue(path, out var found)) return found as T;
            // Only sprites and sound clips load from disk, as empty objects named after the file,
            // unlike Unity, which loads any asset type from the build.
            string ext = typeof(T) == typeof(Sprite) ? ".png" : typeof(T) == typeof(AudioClip) ? ".wav" : null;
            if (ext == null || !File.Exists(Path.Combine(AppContext.BaseDirectory, "Resources", path + ext))) return null;
            var asset = (T)Activator.CreateInstance(typeof(T));
            asset.name = Path.GetFileName(path);
            _loaded[path] = asset;
            return asset;
        }

        /// <summary>
        /// Does nothing here, unlike Unity, which frees unreferenced assets and returns an
        /// AsyncOperation.
        /// </summary>
        public static void UnloadUnusedAssets() { }
    }

    public static class PlayerPrefs
    {
        const string File = "PlayerPrefs.txt";
        static Dictionary<string, string> _values;

        static Dictionary<string, string> Values => _values ??= System.IO.File.Exists(File)
            ? System.IO.File.ReadAllLines(File).Select(l => l.Split('\t')).ToDictionary(p => p[0], p => p[1])
            : new Dictionary<string, string>();

        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static string GetString(string key) => Values.TryGetValue(key, out var v) ? v : "";

        public static void SetString(string key, string value)
        {
            // Every call rewrites the whole file, unlike Unity, which writes prefs to disk on Save
            // or on quit.
            Values[key] = value;
            System.IO.File.WriteAllLines(File, Values.Select(p => p.Key + "\t" + p.Value));
        }

        public static void DeleteAll()
        {
            Values.Clear();
            System.IO.File.Delete(File);
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Engine.Out.WriteLine(message);
        public static void LogError(object message) => Engine.Out.WriteLine("error: " + message);
    }

    public static class GUI
    {
        /// <summary>
        /// The rectangle is ignored: a button reads as pressed when the host put its text in
        /// GuiPresses for this frame.
        /// </summary>
        public static bool Button(Rect position, string text) => Engine.GuiPresses.Contains(text);
    }

    public static class Gizmos
    {
        public static Color color { get; set; }
        /// <summary>
        /// Draws nothing here.
        /// </summary>
        public static void DrawLine(Vector3 from, Vector3 to) { }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Engine.RequestScene(sceneName);
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    [Serializable]
    public class UnityEvent
    {
        readonly List<UnityAction> _calls = new List<UnityAction>();
        public void AddListener(UnityAction call) => _calls.Add(call);
        public void Invoke() { foreach (var c in _calls.ToList()) c(); }
    }

    // No script, scene or test adds a listener to it, so Invoke has none to call.
    [Serializable]
    public class UnityEvent<T0>
    {
        public void Invoke(T0 arg0) { }
    }
}

namespace UnityEngine.UI
{
    public class Button
    {
        [Serializable]
        public class ButtonClickedEvent : Events.UnityEvent { }
    }
}
