// Stand-in for the Unity engine (not the engine): time, screen, input, PlayerPrefs, Application,
// coroutines, and Host, the loop that runs one frame per call as the engine would. The host (the
// example or a test) builds the objects, sets the screen and inputs, and sends trigger and
// collision messages as the engine's physics would.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Time
    {
        internal static double now, realNow;
        public static float deltaTime { get; internal set; }
        public static float time => (float)now;
        public static float realtimeSinceStartup => (float)realNow;
        public static float timeScale { get; set; } = 1;
    }

    public static class Screen
    {
        public static int width { get; internal set; } = 1136;
        public static int height { get; internal set; } = 640;
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
        public Touch(Vector2 position, TouchPhase phase) { this.position = position; this.phase = phase; }
    }

    public static class Input
    {
        internal static Dictionary<string, float> axes = new Dictionary<string, float>();
        internal static bool mouseHeld, mouseDown;
        /// <summary>
        /// Unity throws for an axis name that is not set up. Here any name not given to SetAxis
        /// reads 0.
        /// </summary>
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out var v) ? v : 0;
        public static Vector3 acceleration { get; internal set; }
        public static Touch[] touches { get; internal set; } = new Touch[0];
        public static Vector3 mousePosition { get; internal set; }
        /// <summary>
        /// Only button 0 is modelled: every other button reads as not held and not pressed, unlike
        /// Unity, which tracks the right and middle buttons too.
        /// </summary>
        public static bool GetMouseButton(int button) => button == 0 && mouseHeld;
        public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Unity keeps preferences on disk between sessions. This stub keeps them only in memory,
        /// and Host.Reset clears them.
        /// </summary>
        internal static Dictionary<string, object> prefs = new Dictionary<string, object>();
        static T Get<T>(string key, T missing) => prefs.TryGetValue(key ?? "", out var v) && v is T t ? t : missing;
        public static float GetFloat(string key) => Get(key, 0f);
        public static int GetInt(string key) => Get(key, 0);
        public static string GetString(string key) => Get(key, "");
        public static void SetFloat(string key, float value) { prefs[key ?? ""] = value; }
        public static void SetInt(string key, int value) { prefs[key ?? ""] = value; }
        public static void SetString(string key, string value) { prefs[key ?? ""] = value; }
        public static void DeleteKey(string key) { prefs.Remove(key ?? ""); }
        public static void DeleteAll() { prefs.Clear(); }
    }

    public static class Application
    {
        public static int targetFrameRate;
        // There are no scenes to load: the level asked for is recorded for the host, and the scene
        // ends at the end of the frame.
        public static void LoadLevel(string name) { Host.levels.Add(name); Host.loading = true; }
        public static void LoadLevel(int index) { LoadLevel(index.ToString()); }
        /// <summary>
        /// Unity opens the address in the browser. This stub only records it in Host.urls.
        /// </summary>
        public static void OpenURL(string url) { Host.urls.Add(url); }
    }

    public class YieldInstruction { }
    public class Coroutine : YieldInstruction { }
    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Host
    {
        class Routine : Coroutine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public int frame;
            public double until = -1;
            public bool endOfFrame;
        }

        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static List<Object> destroyQueue = new List<Object>();
        internal static HashSet<Object> keptOnLoad = new HashSet<Object>();
        internal static Dictionary<string, GameObject> resources = new Dictionary<string, GameObject>();
        static List<Routine> routines = new List<Routine>();
        static int frame;
        internal static bool loading;

        /// <summary>Levels asked for with Application.LoadLevel, in order.</summary>
        public static readonly List<string> levels = new List<string>();
        /// <summary>Addresses opened with Application.OpenURL.</summary>
        public static readonly List<string> urls = new List<string>();
        /// <summary>What OnGUI drew with GUI.DrawTexture in the last frame.</summary>
        public static readonly List<(Rect rect, Texture texture)> drawn = new List<(Rect, Texture)>();
        /// <summary>Exceptions thrown by the scripts; the engine logs them and runs on.</summary>
        public static readonly List<Exception> errors = new List<Exception>();

        public static string level => levels.LastOrDefault();

        /// <summary>Clears the scene, time, prefs, inputs and records between runs.</summary>
        public static void Reset(int seed = 0)
        {
            objects.Clear(); behaviours.Clear(); destroyQueue.Clear(); keptOnLoad.Clear(); resources.Clear(); routines.Clear(); loading = false;
            levels.Clear(); urls.Clear(); drawn.Clear(); errors.Clear();
            PlayerPrefs.DeleteAll();
            Input.axes.Clear(); Input.touches = new Touch[0]; Input.acceleration = Vector3.zero; Input.mouseHeld = Input.mouseDown = false;
            Time.now = Time.realNow = 0; Time.deltaTime = 0; Time.timeScale = 1; frame = 0;
            Screen.width = 1136; Screen.height = 640;
            AudioListener.volume = 1;
            RenderSettings.ambientLight = new Color(0.2f, 0.2f, 0.2f, 1);
            Random.seed = seed;
        }

        public static void SetScreen(int width, int height) { Screen.width = width; Screen.height = height; }
        public static void SetAxis(string axisName, float value) { Input.axes[axisName] = value; }
        public static void SetAcceleration(Vector3 acceleration) { Input.acceleration = acceleration; }
        public static void SetTouches(params Touch[] touches) { Input.touches = touches; }

        /// <summary>Moves the mouse; down presses the button (GetMouseButtonDown holds for this frame only), up releases it.</summary>
        public static void Mouse(float x, float y, bool held)
        {
            Input.mousePosition = new Vector3(x, y, 0);
            Input.mouseDown = held && !Input.mouseHeld;
            Input.mouseHeld = held;
        }

        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        static MethodInfo Find(MonoBehaviour mb, string message)
        {
            var key = (mb.GetType(), message);
            if (!methods.TryGetValue(key, out var m))
                methods[key] = m = mb.GetType().GetMethod(message, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, Type.EmptyTypes, null);
            return m;
        }

        internal static void Call(MonoBehaviour mb, MethodInfo m, object[] args)
        {
            try
            {
                if (m.Invoke(mb, args) is IEnumerator e) StartRoutine(mb, e);
            }
            catch (TargetInvocationException ex) { Log(ex.InnerException); }
        }

        static void Log(Exception ex)
        {
            errors.Add(ex);
            Console.Error.WriteLine(ex.GetType().Name + ": " + ex.Message + "\n" + ex.StackTrace);
        }

        static bool Runs(MonoBehaviour mb) => !mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy;

        static void Send(string message)
        {
            foreach (var mb in behaviours.ToList())
                if (mb.started && Runs(mb) && Find(mb, message) is MethodInfo m) Call(mb, m, null);
        }

        internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator body)
        {
            var r = new Routine { owner = owner, body = body };
            Step(r);
            return r;
        }

        static void Step(Routine r)
        {
            routines.Remove(r);
            try
            {
                if (!r.body.MoveNext()) return;
            }
            catch (Exception ex) { Log(ex); return; }
            r.frame = frame;
            r.endOfFrame = r.body.Current is WaitForEndOfFrame;
            r.until = r.body.Current is WaitForSeconds w ? Time.now + w.seconds : -1;
            routines.Add(r);
        }

        static void Resume(Func<Routine, bool> ready)
        {
            foreach (var r in routines.ToList())
            {
                // Unity stops every coroutine on an object when the object is deactivated. Here
                // they are only paused while the object is inactive and resume once it is active
                // again.
                if (r.owner.destroyed) routines.Remove(r);
                else if (r.owner.gameObject.activeInHierarchy && ready(r)) Step(r);
            }
        }

        /// <summary>Runs one frame: Start, FixedUpdate, Update, coroutines, LateUpdate, sound, OnGUI, end of frame, destruction.</summary>
        public static void Frame(float dt = 1 / 60f)
        {
            frame++;
            Time.deltaTime = dt * Time.timeScale;
            Time.now += Time.deltaTime;
            Time.realNow += dt;
            for (bool any = true; any;)
            {
                any = false;
                foreach (var mb in behaviours.ToList().Where(b => !b.started && Runs(b)))
                {
                    mb.started = any = true;
                    if (Find(mb, "Start") is MethodInfo m) Call(mb, m, null);
                }
            }
            // Unity runs FixedUpdate on a fixed timestep, so a frame may run it zero times or
            // several times. Here it runs exactly once per frame, whatever dt is.
            Send("FixedUpdate");
            Send("Update");
            Resume(r => !r.endOfFrame && r.frame < frame && Time.now >= r.until);
            Send("LateUpdate");
            foreach (var a in objects.ToList().SelectMany(g => g.components.OfType<AudioSource>())) a.Advance(Time.deltaTime);
            drawn.Clear();
            // Unity may call OnGUI several times a frame, once per GUI event such as layout,
            // repaint and input. Here it is called once.
            Send("OnGUI");
            Resume(r => r.endOfFrame);
            foreach (var o in destroyQueue.ToList()) Remove(o);
            destroyQueue.Clear();
            // A level load ends the scene: every object goes but those kept with DontDestroyOnLoad.
            if (loading)
                foreach (var go in objects.Where(g => g.transform.parent == null && !keptOnLoad.Overlaps(g.components.Append<Object>(g))).ToList()) Remove(go);
            loading = false;
            Input.mouseDown = false;
        }

        /// <summary>Runs frames for the given seconds of real time.</summary>
        public static void Run(float seconds, float dt = 1 / 60f)
        {
            for (int i = (int)Math.Round(seconds / dt); i > 0; i--) Frame(dt);
        }

        static void Remove(Object o)
        {
            if (o is Component c)
            {
                c.destroyed = true;
                c.gameObject.components.Remove(c);
                behaviours.Remove(c as MonoBehaviour);
                return;
            }
            var go = (GameObject)o;
            foreach (Transform child in go.transform) Remove(child.gameObject);
            go.transform.SetParent(null);
            foreach (var comp in go.components) { comp.destroyed = true; behaviours.Remove(comp as MonoBehaviour); }
            go.destroyed = true;
            objects.Remove(go);
        }

        // Instantiate: copies the object with its children and components, and points the copies'
        // references to objects inside the original at their copies.
        internal static GameObject Clone(GameObject original)
        {
            var map = new Dictionary<Object, Object>();
            var copy = Copy(original, map);
            copy.name = original.name + "(Clone)";
            copy.transform.localPosition = original.transform.position;
            copy.transform.localRotation = original.transform.rotation;
            foreach (var c in map.Values.OfType<Component>())
                for (var t = c.GetType(); t != typeof(Component); t = t.BaseType)
                    foreach (var f in t.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly))
                    {
                        var v = f.GetValue(c);
                        if (v is Object o && map.TryGetValue(o, out var mapped)) f.SetValue(c, mapped);
                        else if (v is Object[] arr)
                        {
                            var a = (Object[])arr.Clone();
                            for (int i = 0; i < a.Length; i++) if (a[i] != null && map.TryGetValue(a[i], out var m)) a[i] = m;
                            f.SetValue(c, a);
                        }
                    }
            return copy;
        }

        static GameObject Copy(GameObject original, Dictionary<Object, Object> map)
        {
            var go = new GameObject(original.name, true) { tag = original.tag, active = original.active };
            map[original] = go;
            map[original.transform] = go.transform;
            go.transform.localPosition = original.transform.localPosition;
            go.transform.localRotation = original.transform.localRotation;
            go.transform.localScale = original.transform.localScale;
            foreach (var c in original.components.Where(c => !(c is Transform)))
            {
                var cc = c.Copy();
                cc.gameObject = go;
                go.components.Add(cc);
                if (cc is MonoBehaviour mb) behaviours.Add(mb);
                map[c] = cc;
            }
            foreach (Transform child in original.transform) Copy(child.gameObject, map).transform.SetParent(go.transform);
            return go;
        }
    }
}
