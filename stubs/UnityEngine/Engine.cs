// Stands in for the Unity engine, which is not on this machine: the host's frame loop, the scene
// registry, time, input, quitting, the log and a text screen.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>The host: runs frames of the loaded scene and describes the screen.</summary>
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> routines = new List<Coroutine>();
        internal static readonly List<(GameObject obj, int due)> doomed = new List<(GameObject, int)>();
        static readonly Dictionary<(CircleCollider2D, CircleCollider2D), bool> contacts = new Dictionary<(CircleCollider2D, CircleCollider2D), bool>();
        internal static int frame;
        internal static string pendingScene;

        internal static int Frames(float seconds) => (int)MathF.Round(seconds / Time.deltaTime);
        internal static List<GameObject> Active() => objects.Where(o => o.activeSelf).ToList();

        /// <summary>Runs one frame of Time.deltaTime seconds.</summary>
        public static void Frame()
        {
            if (pendingScene != null) Load();
            frame++;
            // FixedUpdate runs exactly once per frame here, and every frame lasts a fixed 0.02 s.
            // Unity varies deltaTime and may run FixedUpdate zero or several times in a frame.
            Broadcast("FixedUpdate");
            foreach (var body in Object.FindObjectsOfType<Rigidbody2D>()) body.Move();
            Touch();
            Broadcast("Update");
            foreach (var routine in routines.ToList())
                if (routines.Contains(routine) && routine.due <= frame) routine.Step();
            foreach (var (obj, due) in doomed.Where(d => d.due <= frame).ToList())
            {
                doomed.Remove((obj, due));
                obj.gone = true;
                objects.Remove(obj);
                routines.RemoveAll(r => r.owner.gameObject == obj);
            }
            Input.EndFrame();
        }

        /// <summary>One line an active object: where it is, how it is turned and scaled, and what shows of it.</summary>
        public static string Describe() => string.Concat(Active().Select(o =>
            $"{o.name} at {o.transform.position} rot {o.transform.rotation.angle:F0} scale {o.transform.localScale}"
            + string.Concat(o.components.Select(c => c.Show()).Where(s => s != null).Select(s => ", " + s)) + "\n"));

        static void Load()
        {
            objects.ForEach(o => o.gone = true);
            objects.Clear();
            routines.Clear();
            doomed.Clear();
            contacts.Clear();
            Action build = SceneManager.scenes[pendingScene];
            pendingScene = null;
            build();
        }

        /// <summary>Starts each behaviour that has not started, then sends the message to all.</summary>
        static void Broadcast(string message)
        {
            var behaviours = Object.FindObjectsOfType<MonoBehaviour>();
            foreach (var behaviour in behaviours)
            {
                if (behaviour.started || !behaviour.enabled || !behaviour.gameObject.activeSelf) continue;
                behaviour.started = true;
                behaviour.Call("Start", null);
            }
            foreach (var behaviour in behaviours)
                if (behaviour.enabled && behaviour.gameObject.activeSelf) behaviour.Call(message, null);
        }

        /// <summary>Finds the overlapping circles and sends the enter and exit messages of the pairs that changed.</summary>
        static void Touch()
        {
            // Only circle colliders are tested, by centre distance, and overlapping bodies are
            // never pushed apart. A non-trigger pair gets OnCollisionEnter2D but never an exit
            // message, whereas Unity separates the bodies and sends OnCollisionExit2D.
            var colliders = Object.FindObjectsOfType<CircleCollider2D>().Where(c => c.enabled).ToList();
            var touching = new HashSet<(CircleCollider2D, CircleCollider2D)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    CircleCollider2D a = colliders[i], b = colliders[j];
                    Vector2 gap = a.transform.position - b.transform.position;
                    if (a.gameObject != b.gameObject && gap.magnitude < a.radius + b.radius) touching.Add((a, b));
                }
            foreach (var (a, b) in contacts.Keys.Where(pair => !touching.Contains(pair)).ToList())
            {
                if (contacts[(a, b)])
                {
                    a.gameObject.Send("OnTriggerExit2D", b);
                    b.gameObject.Send("OnTriggerExit2D", a);
                }
                contacts.Remove((a, b));
            }
            foreach (var (a, b) in touching.Where(pair => !contacts.ContainsKey(pair)))
            {
                bool trigger = contacts[(a, b)] = a.isTrigger || b.isTrigger;
                a.gameObject.Send(trigger ? "OnTriggerEnter2D" : "OnCollisionEnter2D", trigger ? b : new Collision2D(b.gameObject));
                b.gameObject.Send(trigger ? "OnTriggerEnter2D" : "OnCollisionEnter2D", trigger ? a : new Collision2D(a.gameObject));
            }
        }
    }

    public static class Time
    {
        public static float deltaTime => 0.02f;
    }

    public enum KeyCode
    {
        /// <summary>
        /// Only Escape exists here; Unity's KeyCode lists every key.
        /// </summary>
        Escape = 27,
    }

    public static class Input
    {
        /// <summary>The cursor in screen units, set by the host.</summary>
        public static Vector3 mousePosition;
        static readonly bool[] held = new bool[3], down = new bool[3];
        static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

        public static bool GetMouseButton(int button) => held[button];
        public static bool GetMouseButtonDown(int button) => down[button];
        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);

        public static void SetMouseButton(int button, bool pressed)
        {
            down[button] |= pressed && !held[button];
            held[button] = pressed;
        }

        public static void PressKey(KeyCode key) => keysDown.Add(key);

        internal static void EndFrame()
        {
            Array.Clear(down);
            keysDown.Clear();
        }
    }

    public static class Application
    {
        public static bool hasQuit { get; private set; }

        public static void Quit() => hasQuit = true;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();

        /// <summary>Registers a scene, as the build list does, with the code that lays it out.</summary>
        public static void AddScene(string sceneName, Action build) => scenes[sceneName] = build;

        /// <summary>Loads the scene at the next frame.</summary>
        public static void LoadScene(string sceneName)
        {
            if (scenes.ContainsKey(sceneName)) Engine.pendingScene = sceneName;
            else Debug.LogError($"Scene '{sceneName}' is not registered, so it cannot be loaded.");
        }
    }
}
