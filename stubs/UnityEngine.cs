// Stand-in for the Unity engine, which no registry serves: only the members the game's scripts call,
// plus what the host (example/) needs to register and load scenes, give input and step frames.
// A frame is 1/100 s; the speaker is a line of standard output.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    }

    public struct Vector2
    {
        public float x, y;
        public static implicit operator Vector2(Vector3 v) => new Vector2 { x = v.x, y = v.y };
    }

    public enum KeyCode { None, UpArrow, DownArrow }

    public class SerializeField : Attribute { }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        public static int Range(int min, int max) => random.Next(min, max);
    }

    public static class Time
    {
        public static float time => Engine.frame / 100f;
    }

    public static class Input
    {
        static bool click;
        static KeyCode key;
        public static void Click() => click = true;
        public static void Press(KeyCode pressed) => key = pressed;
        public static bool GetMouseButtonDown(int button) => button == 0 && click;
        /// <summary>
        /// Here this is true only on the frame of a click, while Unity's GetMouseButton stays true
        /// on every frame the button is held.
        /// </summary>
        public static bool GetMouseButton(int button) => GetMouseButtonDown(button);
        public static bool GetKeyDown(KeyCode pressed) => key == pressed;
        internal static void Clear() { click = false; key = KeyCode.None; }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WaitUntil
    {
        internal readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
    }

    public class AudioClip
    {
        public string name;
    }

    public class Transform
    {
        Vector3 angles;
        public Vector3 position;
        public Vector3 localEulerAngles { get => angles; set => angles = new Vector3(Wrap(value.x), Wrap(value.y), Wrap(value.z)); }
        /// <summary>
        /// Adds the offset straight to the position and ignores rotation, while Unity's
        /// Translate(x, y, z) moves in the object's local space by default.
        /// </summary>
        public void Translate(float x, float y, float z) => position = new Vector3(position.x + x, position.y + y, position.z + z);
        public void Rotate(float x, float y, float z) => localEulerAngles = new Vector3(angles.x + x, angles.y + y, angles.z + z);
        static float Wrap(float degrees) => (degrees % 360f + 360f) % 360f;
    }

    public class GameObject
    {
        public string name;
        public bool activeSelf = true;
        public readonly Transform transform = new Transform();
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            Engine.objects.Add(this);
        }

        /// <summary>
        /// No Awake or OnEnable is called here, while Unity calls them at once when a component is
        /// added to an active object. Start comes on the next frame through Engine.Each.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public void SetActive(bool value) => activeSelf = value;
        public static GameObject Find(string name) => Engine.objects.Find(o => o.activeSelf && o.name == name);
    }

    public class Component
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public void Play() => Console.WriteLine($"[{Time.time.ToString("0.00", CultureInfo.InvariantCulture)}s] ♪ {clip?.name}");
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public void StartCoroutine(string methodName)
        {
            var routine = new Engine.Routine { steps = (IEnumerator)Engine.Call(this, methodName) };
            Engine.routines.Add(routine);
            routine.Step();
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            Engine.invokes.Add(new Engine.Invoke { owner = this, method = methodName, due = Engine.frame + time * 100.0, rate = repeatRate * 100.0 });

        public void CancelInvoke() => Engine.invokes.RemoveAll(i => i.owner == this);
    }

    /// <summary>The host's side of the engine: the frame loop and the current scene.</summary>
    public static class Engine
    {
        internal class Routine
        {
            public IEnumerator steps;
            public Func<bool> ready;

            public void Step()
            {
                if (!steps.MoveNext()) { routines.Remove(this); return; }
                int since = frame;
                ready = steps.Current switch
                {
                    WaitForSeconds wait => () => frame - since >= wait.seconds * 100 - 1e-3,
                    WaitUntil wait => wait.predicate,
                    _ => () => frame > since,
                };
            }
        }

        internal class Invoke
        {
            public MonoBehaviour owner;
            public string method;
            public double due, rate;
        }

        internal static int frame;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Routine> routines = new List<Routine>();
        internal static readonly List<Invoke> invokes = new List<Invoke>();

        internal static object Call(object target, string method) =>
            target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(target, null);

        // Start for the behaviours not yet started, else FixedUpdate or Update for those started, on active objects.
        internal static void Each(bool started, string method)
        {
            foreach (var behaviour in objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(b => b.started == started).ToList())
                if (behaviour.gameObject.activeSelf && behaviour.enabled) { behaviour.started = true; Call(behaviour, method); }
        }

        /// <summary>Runs one frame with the input given for it.</summary>
        public static void Frame()
        {
            Each(false, "Start");
            // FixedUpdate runs exactly once per frame here, while Unity runs it on its own fixed
            // timestep, independent of the frame rate.
            Each(true, "FixedUpdate");
            Each(true, "Update");
            foreach (var invoke in invokes.ToList())
                if (invokes.Contains(invoke) && frame >= invoke.due - 1e-3)
                {
                    invoke.due += invoke.rate;
                    Call(invoke.owner, invoke.method);
                }
            foreach (var routine in routines.ToList())
                if (routines.Contains(routine) && routine.ready()) routine.Step();
            Input.Clear();
            frame++;
            SceneManagement.SceneManager.Apply();
        }

        public static void Run(double seconds)
        {
            for (int i = 0; i < Math.Round(seconds * 100); i++) Frame();
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }

    /// <summary>
    /// Has no onClick event, unlike Unity's Button, so the host calls the click handlers directly.
    /// </summary>
    public class Button : Behaviour { }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static string pending;

        /// <summary>The host gives the code that builds a scene, as Unity would load it from its file.</summary>
        public static void Register(string name, Action build) => scenes[name] = build;

        public static void LoadScene(string sceneName) => pending = sceneName;

        // At the end of a frame: the old scene goes with its coroutines and invokes, the new one is built
        // and started, as Unity starts a scene's behaviours before its first frame is shown.
        internal static void Apply()
        {
            if (pending == null) return;
            var build = scenes[pending];
            pending = null;
            Engine.objects.Clear();
            Engine.routines.Clear();
            Engine.invokes.Clear();
            build();
            Engine.Each(false, "Start");
        }
    }
}
