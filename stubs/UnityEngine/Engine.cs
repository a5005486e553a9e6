// Stand-in for the Unity engine (UnityEngine): the frame loop that runs the scripts, with the clock,
// input, level loads and the log. The host (example or test) builds each scene in code, sets the
// input and calls Frame or Run, as the engine would.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal sealed class Timer
        {
            public string method;
            public double due;
            public float rate;
            public IEnumerator routine;
            public int frame;
            public bool done;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Component> components = new List<Component>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        static string levelToLoad;

        /// <summary>
        /// Seconds per frame; physics steps once a frame.
        /// </summary>
        public const float FrameTime = 0.02f;

        /// <summary>
        /// Called after a level load with the level's name, so that the host can build its scene.
        /// </summary>
        public static Action<string> LevelLoaded;

        /// <summary>
        /// Starts over with an empty scene, the clock at 0 and default input and settings.
        /// </summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray())
            {
                Destroy(go);
            }
            Time.frameCount = 0;
            Time.time = 0;
            Input.Reset();
            Application.Reset();
            Physics.Reset();
            Debug.Reset();
            Random.seed = 0;
            Screen.width = 1024;
            Screen.height = 768;
            levelToLoad = null;
            LevelLoaded = null;
        }

        public static void Run(float seconds)
        {
            for (int n = (int)Math.Round(seconds / FrameTime); n > 0; n--)
            {
                Frame();
            }
        }

        /// <summary>
        /// One frame: Awake and Start of new scripts, FixedUpdate and physics, mouse messages,
        /// Update, Invokes and coroutines, LateUpdate, then a pending level load.
        /// </summary>
        public static void Frame()
        {
            Input.NextFrame();
            StartNew();
            Call("FixedUpdate");
            Physics.Step();
            Input.SendMouseMessages();
            Call("Update");
            foreach (MonoBehaviour mb in Scripts())
            {
                RunTimers(mb);
            }
            Call("LateUpdate");
            if (levelToLoad != null)
            {
                LoadNow();
            }
            Time.frameCount++;
            Time.time = (float)(Time.frameCount * (double)FrameTime);
        }

        static List<MonoBehaviour> Scripts()
        {
            return components.FindAll(c => c is MonoBehaviour).ConvertAll(c => (MonoBehaviour)c);
        }

        static void StartNew()
        {
            bool any = true;
            while (any)
            {
                any = false;
                foreach (MonoBehaviour mb in Scripts())
                {
                    if (!mb.awoken && !mb.destroyed && mb.gameObject.activeInHierarchy)
                    {
                        mb.awoken = any = true;
                        Call(mb, "Awake", null);
                    }
                }
                foreach (MonoBehaviour mb in Scripts())
                {
                    if (mb.awoken && !mb.started && !mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy)
                    {
                        mb.started = any = true;
                        Call(mb, "Start", null);
                    }
                }
            }
        }

        static void Call(string method)
        {
            foreach (MonoBehaviour mb in Scripts())
            {
                if (mb.started && !mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy)
                {
                    Call(mb, method, null);
                }
            }
        }

        /// <summary>
        /// Invokes run even on inactive objects, coroutines only on active ones.
        /// </summary>
        static void RunTimers(MonoBehaviour mb)
        {
            foreach (Timer t in mb.invokes.ToArray())
            {
                if (t.done || mb.destroyed || t.due > Time.time + 1e-4)
                {
                    continue;
                }
                if (t.rate < 0)
                {
                    t.done = true;
                    mb.invokes.Remove(t);
                }
                else
                {
                    t.due = Math.Max(t.due + t.rate, Time.time + 1e-3);
                }
                if (Find(mb.GetType(), t.method) == null)
                {
                    Debug.LogError("Trying to Invoke method: " + mb.GetType().Name + "." + t.method + " couldn't be called.");
                }
                else
                {
                    Call(mb, t.method, null);
                }
            }
            foreach (Timer t in mb.routines.ToArray())
            {
                if (!t.done && !mb.destroyed && mb.gameObject.activeInHierarchy && t.frame < Time.frameCount
                    && t.due <= Time.time + 1e-4)
                {
                    Step(mb, t);
                }
            }
        }

        internal static void Step(MonoBehaviour mb, Timer t)
        {
            bool more;
            try
            {
                more = t.routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogError(e.ToString());
                more = false;
            }
            if (!more)
            {
                t.done = true;
                mb.routines.Remove(t);
                return;
            }
            WaitForSeconds wait = t.routine.Current as WaitForSeconds;
            t.frame = Time.frameCount;
            t.due = Time.time + (wait == null ? 0 : wait.seconds);
        }

        /// <summary>
        /// Finds a method by name on the type or its base types, whatever its access.
        /// </summary>
        static MethodInfo Find(Type type, string name)
        {
            string key = type.FullName + "." + name;
            MethodInfo found;
            if (!methods.TryGetValue(key, out found))
            {
                for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public |
                        BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (m.Name == name && m.GetParameters().Length <= 1)
                        {
                            found = m;
                            break;
                        }
                    }
                }
                methods[key] = found;
            }
            return found;
        }

        /// <summary>
        /// Calls the method if the script has it; an exception is logged and play goes on.
        /// </summary>
        static bool Call(MonoBehaviour mb, string name, object value)
        {
            MethodInfo m = Find(mb.GetType(), name);
            if (m == null)
            {
                return false;
            }
            ParameterInfo[] p = m.GetParameters();
            if (p.Length == 1 && value == null && p[0].ParameterType.IsValueType)
            {
                value = Activator.CreateInstance(p[0].ParameterType);
            }
            try
            {
                m.Invoke(mb, p.Length == 0 ? null : new[] { value });
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException.ToString());
            }
            return true;
        }

        /// <summary>
        /// Sends a message to every script on the object; true when one of them had the method.
        /// </summary>
        internal static bool Send(GameObject go, string name, object value)
        {
            bool found = false;
            foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
            {
                found |= Call(mb, name, value);
            }
            return found;
        }

        internal static void Destroy(GameObject go)
        {
            foreach (Transform child in go.transform)
            {
                Destroy(child.gameObject);
            }
            go.transform.parent = null;
            foreach (Component c in go.components)
            {
                c.destroyed = true;
                components.Remove(c);
            }
            go.destroyed = true;
            objects.Remove(go);
        }

        internal static void LoadLevel(string name)
        {
            levelToLoad = name;
        }

        static void LoadNow()
        {
            string name = levelToLoad;
            levelToLoad = null;
            foreach (GameObject go in objects.FindAll(o => o.transform.parent == null && !o.keepOnLoad))
            {
                Destroy(go);
            }
            Application.Loaded(name);
            if (LevelLoaded != null)
            {
                LevelLoaded(name);
            }
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static int frameCount { get; internal set; }
        public static float deltaTime { get { return Engine.FrameTime; } }
        public static float fixedDeltaTime { get { return Engine.FrameTime; } }
    }

    public struct Touch
    {
        public Vector2 position;
        public Vector2 deltaPosition;
    }

    public enum KeyCode { None, Escape }

    /// <summary>
    /// The host sets the pointer, the held button, touches, keys and the accelerometer for the next
    /// frames; button Down and Up are true on one frame only.
    /// </summary>
    public static class Input
    {
        static bool held, wasHeld;
        static GameObject pressed, hovered;

        public static Vector3 mousePosition;
        public static Vector3 acceleration;
        public static Touch[] touches = new Touch[0];
        public static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();

        /// <summary>
        /// Host side: whether the left button is held in the coming frames.
        /// </summary>
        public static bool MouseHeld;

        public static int touchCount { get { return touches.Length; } }
        public static Touch GetTouch(int index) { return touches[index]; }
        public static bool GetKey(KeyCode key) { return keys.Contains(key); }
        public static bool GetMouseButton(int button) { return button == 0 && held; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && held && !wasHeld; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && !held && wasHeld; }

        internal static void Reset()
        {
            held = wasHeld = MouseHeld = false;
            pressed = hovered = null;
            mousePosition = acceleration = Vector3.zero;
            touches = new Touch[0];
            keys.Clear();
        }

        internal static void NextFrame()
        {
            wasHeld = held;
            held = MouseHeld;
        }

        /// <summary>
        /// OnMouseEnter and OnMouseExit follow the collider under the pointer; OnMouseDown goes to
        /// the one pressed, which then gets OnMouseDrag while held and OnMouseUp on release.
        /// </summary>
        internal static void SendMouseMessages()
        {
            Camera cam = Camera.main;
            RaycastHit hit;
            GameObject under = cam != null && Physics.Raycast(cam.ScreenPointToRay(mousePosition), out hit)
                ? hit.collider.gameObject : null;
            if (under != hovered)
            {
                if (hovered != null)
                {
                    Engine.Send(hovered, "OnMouseExit", null);
                }
                hovered = under;
                if (under != null)
                {
                    Engine.Send(under, "OnMouseEnter", null);
                }
            }
            if (GetMouseButtonDown(0) && under != null)
            {
                pressed = under;
                Engine.Send(pressed, "OnMouseDown", null);
            }
            else if (held && pressed != null)
            {
                Engine.Send(pressed, "OnMouseDrag", null);
            }
            if (GetMouseButtonUp(0) && pressed != null)
            {
                Engine.Send(pressed, "OnMouseUp", null);
                pressed = null;
            }
        }
    }

    public static class Screen
    {
        public static int width = 1024;
        public static int height = 768;
    }

    public enum RuntimePlatform { OSXPlayer, WindowsPlayer, LinuxPlayer, IPhonePlayer, Android }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        static readonly List<string> levels = new List<string>();

        /// <summary>
        /// Set by the host; a desktop unless it says otherwise.
        /// </summary>
        public static RuntimePlatform platform;
        public static NetworkReachability internetReachability;

        /// <summary>
        /// Host side: whether Quit was called.
        /// </summary>
        public static bool QuitCalled { get; private set; }

        public static string loadedLevelName { get; private set; }

        /// <summary>
        /// Each level name gets its index the first time it loads.
        /// </summary>
        public static int loadedLevel { get; private set; }

        /// <summary>
        /// The current scene ends at the end of the frame and the level loads.
        /// </summary>
        public static void LoadLevel(string name) { Engine.LoadLevel(name); }

        public static void LoadLevel(int index)
        {
            if (index < 0 || index >= levels.Count)
            {
                Debug.LogError("Level " + index + " is not known");
                return;
            }
            Engine.LoadLevel(levels[index]);
        }

        public static void Quit() { QuitCalled = true; }

        internal static void Loaded(string name)
        {
            if (!levels.Contains(name))
            {
                levels.Add(name);
            }
            loadedLevelName = name;
            loadedLevel = levels.IndexOf(name);
        }

        internal static void Reset()
        {
            levels.Clear();
            loadedLevelName = "";
            loadedLevel = 0;
            QuitCalled = false;
            platform = RuntimePlatform.LinuxPlayer;
            internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        }
    }

    public static class Debug
    {
        /// <summary>
        /// Host side: every line logged since the last reset; errors start with "Error: ".
        /// </summary>
        public static readonly List<string> Lines = new List<string>();

        public static void Log(object message) { Write(message == null ? "Null" : message.ToString()); }
        public static void LogError(object message) { Write("Error: " + message); }

        static void Write(string line)
        {
            Lines.Add(line);
            Console.WriteLine(line);
        }

        internal static void Reset() { Lines.Clear(); }
    }

    public enum FullScreenMovieControlMode { Full, Minimal, CancelOnInput, Hidden }

    public enum FullScreenMovieScalingMode { None, AspectFit, AspectFill, Fill }

    /// <summary>
    /// Stands in for the device's movie player: it logs the movie and returns at once.
    /// </summary>
    public static class Handheld
    {
        public static void PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode,
            FullScreenMovieScalingMode scalingMode)
        {
            Debug.Log("Movie: " + path);
        }
    }
}
