// Stand-in of the Unity engine's player loop: scene loads, messages, coroutines, invokes, destroys, time, input,
// Application and Debug. EngineHost also holds the few calls that a host needs to register scenes, hold keys and step frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class EngineHost
    {
        /// <summary>Seconds of one frame.</summary>
        public const float Frame = 0.02f;
        public static Action<string> LogSink = Console.WriteLine;
        /// <summary>Called with the build index (or name) as a scene load begins.</summary>
        public static Action<object> SceneStarting;
        public static bool QuitRequested { get; internal set; }

        static readonly Dictionary<object, Action> builders = new Dictionary<object, Action>();
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Object> toDestroy = new List<Object>();
        static readonly List<Coroutine> routines = new List<Coroutine>();
        static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        static object pendingScene;
        static bool building;
        static double physicsTime;
        internal static int frameCount;

        class Invocation { public MonoBehaviour owner; public string name; public double next; public float rate; }

        public static void Register(object scene, Action build) => builders[scene] = build;
        public static void Hold(KeyCode key) => Input.held.Add(key);
        public static void Release(KeyCode key) => Input.held.Remove(key);
        /// <summary>Marks a host-made object and its children as a prefab: not live, no messages, not found.</summary>
        public static void Prefab(GameObject g) { foreach (var x in g.Tree()) x.live = false; }
        internal static void Print(string line) => LogSink(line);

        /// <summary>Starts afresh: every object, coroutine, invoke, handler, key and clock is gone.</summary>
        public static void Reset()
        {
            foreach (var g in objects) { g.destroyed = true; g.components.ForEach(c => c.destroyed = true); }
            objects.Clear(); toDestroy.Clear(); routines.Clear(); invokes.Clear();
            SceneManager.Clear();
            Input.held.Clear(); Input.Step();
            Physics2D.contacts.Clear();
            pendingScene = null; physicsTime = 0; frameCount = 0; QuitRequested = false;
            Time.timeScale = 1; Time.now = 0; Time.deltaTime = 0;
        }

        /// <summary>Loads a scene now, as playing it in the editor.</summary>
        public static void Load(object scene)
        {
            if (!builders.TryGetValue(scene, out var build)) { Debug.LogError($"Scene '{scene}' couldn't be loaded because it has not been added to the build settings"); return; }
            SceneStarting?.Invoke(scene);
            foreach (var g in objects.Where(g => g.transform.parent == null && !g.kept).ToList()) DestroyNow(g);
            SceneManager.active = new Scene { buildIndex = scene is int i ? i : -1 };
            int first = objects.Count;
            building = true;
            try { build(); } finally { building = false; }
            var made = objects.Skip(first).ToList();
            foreach (var c in made.SelectMany(g => g.components)) FillSerialized(c);
            foreach (var g in made.Where(g => g.live && g.activeInHierarchy))
                foreach (var m in g.components.OfType<MonoBehaviour>().ToList()) Awake(m);
            SceneManager.Fire(SceneManager.active);
            FlushDestroys();
        }

        /// <summary>One frame: Start, physics, Update, coroutines and invokes, LateUpdate, destroys, a pending load.</summary>
        public static void Step()
        {
            frameCount++;
            Input.Step();
            // Every frame lasts exactly Frame seconds times timeScale, so deltaTime is always 0.02
            // at normal speed, whereas Unity measures each frame's real duration.
            Time.deltaTime = Frame * Time.timeScale;
            Time.now += Time.deltaTime;
            StartNew();
            physicsTime += Time.deltaTime;
            while (physicsTime >= Time.fixedDeltaTime - 1e-6)
            {
                physicsTime -= Time.fixedDeltaTime;
                Broadcast("FixedUpdate");
                Physics2D.Simulate(Time.fixedDeltaTime);
            }
            StartNew();
            Broadcast("Update");
            foreach (var co in routines.ToList())
                if (routines.Contains(co) && co.frame != frameCount && Time.now >= co.until - 1e-6) Advance(co);
            foreach (var inv in invokes.ToList())
                while (invokes.Contains(inv) && Time.now >= inv.next - 1e-6)
                {
                    inv.next += inv.rate;
                    if (inv.rate <= 0) invokes.Remove(inv);
                    var m = Message(inv.owner.GetType(), inv.name);
                    if (m == null) Debug.LogError($"Trying to Invoke method: {inv.owner.GetType().Name}.{inv.name} couldn't be called.");
                    else Call(inv.owner, m, null);
                }
            Broadcast("LateUpdate");
            FlushDestroys();
            if (pendingScene != null) { var s = pendingScene; pendingScene = null; Load(s); }
        }

        internal static void RequestLoad(object scene) => pendingScene = scene;
        internal static void Register(GameObject g) => objects.Add(g);

        /// <summary>Live, active, undestroyed components of a type, in creation order.</summary>
        public static IEnumerable<T> Live<T>() =>
            objects.Where(g => g.live && !g.destroyed && g.activeInHierarchy).ToList()
                .SelectMany(g => g.components.Where(c => !c.destroyed).OfType<T>());

        static void StartNew()
        {
            foreach (var m in Live<MonoBehaviour>().Where(m => m.awakened && !m.started))
            {
                m.started = true;
                Send(m, "Start");
            }
        }

        static void Broadcast(string message)
        {
            foreach (var m in Live<MonoBehaviour>().ToList())
                if (m.started && !m.destroyed && m.gameObject.activeInHierarchy) Send(m, message);
        }

        static void Awake(MonoBehaviour m)
        {
            if (m.awakened) return;
            m.awakened = true;
            Send(m, "Awake");
        }

        internal static void Added(Component c)
        {
            if (!building && c is MonoBehaviour m && c.gameObject.live && c.gameObject.activeInHierarchy) Awake(m);
        }

        internal static void ActiveChanged(GameObject g, bool was)
        {
            bool now = g.activeInHierarchy;
            if (was == now || !g.live || g.destroyed) return;
            foreach (var m in g.components.OfType<MonoBehaviour>().ToList())
            {
                // Activation sends only Awake; no OnEnable is sent anywhere in this stub, while
                // Unity calls OnEnable each time a behaviour becomes active and enabled.
                if (now && !building) Awake(m);
                else if (!now && m.awakened)
                {
                    routines.RemoveAll(co => co.owner == (object)m);
                    Send(m, "OnDisable");
                }
            }
        }

        static MethodInfo Message(Type type, string name)
        {
            if (messages.TryGetValue((type, name), out var found)) return found;
            for (var t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name);
            return messages[(type, name)] = found;
        }

        /// <summary>Calls a message by name, public or private, on the class or a base class; an exception is logged.</summary>
        internal static void Send(MonoBehaviour m, string name, object arg = null)
        {
            var method = Message(m.GetType(), name);
            if (method != null) Call(m, method, method.GetParameters().Length == 0 ? null : new[] { arg });
        }

        public static object Call(object target, MethodInfo method, object[] args)
        {
            try { return method.Invoke(target, args); }
            catch (TargetInvocationException e) { LogException(e.InnerException); }
            return null;
        }

        /// <summary>Logs an exception as Unity's console does, and the frame goes on.</summary>
        public static void LogException(Exception e) =>
            Debug.LogError($"{e.GetType().Name}: {e.Message} (at {e.TargetSite?.DeclaringType?.Name}.{e.TargetSite?.Name})");

        static void FillSerialized(Component c)
        {
            for (var t = c.GetType(); t != null && t.Assembly != typeof(EngineHost).Assembly; t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!(f.IsPublic || f.IsDefined(typeof(SerializeField))) || f.GetValue(c) != null) continue;
                    if (f.FieldType.IsArray) f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
                    else if (f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(c, Activator.CreateInstance(f.FieldType));
                }
        }

        internal static void Destroy(Object o) { if (o is GameObject || o is Component) toDestroy.Add(o); }

        static void FlushDestroys()
        {
            var now = toDestroy.ToList();
            toDestroy.Clear();
            foreach (var o in now)
            {
                if (o is GameObject g) DestroyNow(g);
                else if (o is Component c && !c.destroyed)
                {
                    if (c is MonoBehaviour m && m.awakened) { Send(m, "OnDisable"); Send(m, "OnDestroy"); }
                    c.destroyed = true;
                    c.gameObject.components.Remove(c);
                }
            }
        }

        static void DestroyNow(GameObject g)
        {
            if (g.destroyed) return;
            bool wasActive = g.activeInHierarchy;
            foreach (var child in g.transform.children.ToList()) DestroyNow(child.gameObject);
            foreach (var m in g.components.OfType<MonoBehaviour>().Where(m => m.awakened).ToList())
            {
                if (wasActive) Send(m, "OnDisable");
                Send(m, "OnDestroy");
            }
            g.destroyed = true;
            g.components.ForEach(c => c.destroyed = true);
            g.transform.parentTransform?.children.Remove(g.transform);
            objects.Remove(g);
            routines.RemoveAll(co => co.owner.gameObject == g);
            invokes.RemoveAll(i => i.owner.gameObject == g);
        }

        internal static GameObject Clone(GameObject original, Vector3 position)
        {
            var map = new Dictionary<object, object>();
            var made = new List<GameObject>();
            GameObject Copy(GameObject g, Transform parent)
            {
                var n = new GameObject(g.name) { layer = g.layer, tag = g.tag, active = g.active };
                map[g] = n; map[g.transform] = n.transform;
                n.transform.localPosition = g.transform.localPosition;
                n.transform.localScale = g.transform.localScale;
                n.transform.SetParent(parent);
                foreach (var c in g.components.Where(c => !(c is Transform)))
                {
                    var k = c.CloneRaw();
                    k.gameObject = n;
                    n.components.Add(k);
                    map[c] = k;
                }
                made.Add(n);
                foreach (var child in g.transform.children.ToList()) Copy(child.gameObject, n.transform);
                return n;
            }
            var root = Copy(original, null);
            root.name += "(Clone)";
            root.transform.position = position;
            foreach (var c in made.SelectMany(g => g.components)) Remap(c, map);
            if (!building)
                foreach (var g in made.Where(g => g.activeInHierarchy))
                    foreach (var m in g.components.OfType<MonoBehaviour>()) Awake(m);
            return root;
        }

        /// <summary>Fields that point into the cloned hierarchy point at the clone's own parts; arrays and lists are copied.</summary>
        static void Remap(Component c, Dictionary<object, object> map)
        {
            object Map(object v) => v != null && map.TryGetValue(v, out var n) ? n : v;
            for (var t = c.GetType(); t != null && t.Assembly != typeof(EngineHost).Assembly; t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    var v = f.GetValue(c);
                    if (v is Object) f.SetValue(c, Map(v));
                    else if (v is Array a)
                    {
                        var copy = (Array)a.Clone();
                        for (int i = 0; i < copy.Length; i++) copy.SetValue(Map(copy.GetValue(i)), i);
                        f.SetValue(c, copy);
                    }
                    else if (v is IList list && v.GetType().IsGenericType)
                    {
                        var copy = (IList)Activator.CreateInstance(v.GetType());
                        foreach (var x in list) copy.Add(Map(x));
                        f.SetValue(c, copy);
                    }
                }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (owner.destroyed || !owner.gameObject.activeInHierarchy)
            {
                Debug.LogError($"Coroutine couldn't be started because the the game object '{owner.name}' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = owner, routine = routine };
            routines.Add(co);
            Advance(co);
            return co;
        }

        static void Advance(Coroutine co)
        {
            bool more;
            try { more = co.routine.MoveNext(); }
            catch (Exception e) { LogException(e); more = false; }
            if (!more) { routines.Remove(co); return; }
            co.frame = frameCount;
            // Only WaitForSeconds delays a coroutine here; any other yielded value, including
            // another coroutine, resumes it on the next frame, whereas Unity waits for a nested
            // coroutine to finish.
            co.until = co.routine.Current is WaitForSeconds w ? Time.now + w.seconds : 0;
        }

        internal static void AddInvoke(MonoBehaviour owner, string name, float delay, float rate) =>
            invokes.Add(new Invocation { owner = owner, name = name, next = Time.now + delay, rate = rate });
        internal static void CancelInvoke(MonoBehaviour owner, string name) =>
            invokes.RemoveAll(i => i.owner == (object)owner && i.name == name);
    }

    public static class Time
    {
        internal static double now;
        public static float timeScale { get; set; } = 1;
        public static float deltaTime { get; internal set; }
        public static float fixedDeltaTime { get; set; } = EngineHost.Frame;
    }

    /// <summary>
    /// Only these 15 keys exist and their numbers are not Unity's; GetMouseButtonDown(1) or higher
    /// reads an unnamed value past Mouse0, while Unity names Mouse0 to Mouse6 in a row.
    /// </summary>
    public enum KeyCode
    {
        A, D, E, Q, S, W, Space, Return, Escape, KeypadEnter, LeftArrow, RightArrow, UpArrow, DownArrow, Mouse0
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        static HashSet<KeyCode> before = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();

        internal static void Step()
        {
            down = new HashSet<KeyCode>(held.Except(before));
            up = new HashSet<KeyCode>(before.Except(held));
            before = new HashSet<KeyCode>(held);
        }
        /// <summary>
        /// GetKey is private in this stub, so game code can only use GetKeyDown, GetKeyUp and
        /// GetAxis; Unity's Input.GetKey is public.
        /// </summary>
        static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => up.Contains(key);
        public static bool GetMouseButtonDown(int button) => GetKeyDown(KeyCode.Mouse0 + button);
        /// <summary>-1, 0 or 1 from the keys held, with no smoothing.</summary>
        public static float GetAxis(string axis)
        {
            float Pair(KeyCode plus, KeyCode plus2, KeyCode minus, KeyCode minus2) =>
                (GetKey(plus) || GetKey(plus2) ? 1 : 0) - (GetKey(minus) || GetKey(minus2) ? 1 : 0);
            if (axis == "Horizontal") return Pair(KeyCode.D, KeyCode.RightArrow, KeyCode.A, KeyCode.LeftArrow);
            if (axis == "Vertical") return Pair(KeyCode.W, KeyCode.UpArrow, KeyCode.S, KeyCode.DownArrow);
            // Any other axis name gives 0 here, while Unity throws an ArgumentException for an
            // axis that is not set up.
            return 0;
        }
    }

    public static class Application
    {
        /// <summary>The folder the host sets; by default the current directory.</summary>
        public static string persistentDataPath { get; set; } = Environment.CurrentDirectory;
        public static void Quit() => EngineHost.QuitRequested = true;
    }

    public static class Debug
    {
        public static void Log(object message) => EngineHost.Print(message?.ToString());
        /// <summary>
        /// Warnings and errors go to the same sink with a text prefix, where Unity keeps them as
        /// separate log types.
        /// </summary>
        public static void LogWarning(object message) => EngineHost.Print("Warning: " + message);
        public static void LogError(object message) => EngineHost.Print("Error: " + message);
        /// <summary>Editor-only in Unity: draws nothing.</summary>
        public static void DrawRay(Vector3 start, Vector3 direction, Color color) { }
    }

    /// <summary>Editor-only in Unity: draws nothing.</summary>
    public static class Gizmos
    {
        public static Color color { get; set; }
        public static void DrawLine(Vector3 from, Vector3 to) { }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) => listeners.Add(call);
        public void Invoke(T0 arg)
        {
            foreach (var l in listeners.ToList())
                try { l(arg); } catch (Exception e) { EngineHost.LogException(e); }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex { get; internal set; }
    }

    public enum LoadSceneMode { Single }

    public static class SceneManager
    {
        internal static Scene active;
        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;
        /// <summary>Takes effect at the end of the frame.</summary>
        public static void LoadScene(int sceneBuildIndex) => EngineHost.RequestLoad(sceneBuildIndex);
        public static Scene GetActiveScene() => active;

        internal static void Clear() => sceneLoaded = null;
        internal static void Fire(Scene scene)
        {
            if (sceneLoaded == null) return;
            foreach (UnityAction<Scene, LoadSceneMode> h in sceneLoaded.GetInvocationList())
                try { h(scene, LoadSceneMode.Single); } catch (Exception e) { EngineHost.LogException(e); }
        }
    }
}
