// Stand-in for the Unity engine: the player loop that runs the game's scripts frame by frame, with
// scenes, time, input, plain physics, logging and saved data. The host (the example) gives the build
// list and a builder that makes each scene, then feeds input and runs frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        internal static readonly List<GameObject> scene = new();
        internal static readonly List<(Object obj, float at)> destroys = new();
        static List<(MonoBehaviour owner, IEnumerator routine, float at)> coroutines = new();
        static HashSet<(CircleCollider2D, CircleCollider2D)> touching = new();
        static string[] scenes;
        static Action<string> build;
        internal static int active, frames, pending = -1;
        static GameObject pressed;
        static bool wasDown;

        /// <summary>
        /// Takes the scenes in build order and the builder that makes one from its path, and loads
        /// the first.
        /// </summary>
        public static void Start(string[] buildList, Action<string> builder)
        {
            scenes = buildList;
            build = builder;
            Load(0);
        }

        public static void Key(KeyCode key) => Input.keys.Add(key);

        public static void Mouse(Vector3 position, bool down)
        {
            Input.mousePosition = position;
            Input.down = down;
        }

        /// <summary>
        /// One frame: mouse messages, Start and Update, coroutines, physics and collisions, then
        /// destroys and a pending scene load.
        /// </summary>
        public static void Frame()
        {
            frames++;
            MouseMessages();
            var scripts = Object.FindObjectsOfType<MonoBehaviour>();
            foreach (var script in scripts.Where(s => !s.started))
            {
                script.started = true;
                script.Send("Start");
            }
            foreach (var script in scripts) script.Send("Update");

            var due = coroutines;
            coroutines = new();
            foreach (var c in due.Where(c => c.owner != null))
            {
                if (c.at > Time.time) coroutines.Add(c);
                else Resume(c.owner, c.routine);
            }

            Physics();

            foreach (var d in destroys.Where(d => d.at <= Time.time).ToList())
            {
                destroys.Remove(d);
                Kill(d.obj);
            }
            if (pending >= 0)
            {
                var index = pending;
                pending = -1;
                Load(index);
            }
            Input.keys.Clear();
        }

        internal static void Wake()
        {
            foreach (var script in Object.FindObjectsOfType<MonoBehaviour>().Where(s => !s.awoken))
            {
                script.awoken = true;
                script.Send("Awake");
                script.Send("OnEnable");
            }
        }

        /// <summary>
        /// Runs a coroutine to its next yield; a WaitForSeconds holds it that long, anything else a
        /// frame.
        /// </summary>
        internal static void Resume(MonoBehaviour owner, IEnumerator routine)
        {
            try
            {
                if (routine.MoveNext()) coroutines.Add((owner, routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
            }
            catch (Exception e)
            {
                Application.LogException(e);
            }
        }

        static void Load(int index)
        {
            foreach (var o in scene.Where(o => !o.keep).ToList()) Kill(o);
            active = index;
            build(scenes[index]);
            Wake();
        }

        internal static void Request(int index, object scene)
        {
            if (index < 0 || index >= scenes.Length) throw new ArgumentException($"Scene '{scene}' is not in the build list");
            pending = index;
        }

        internal static int IndexOf(string path) => Array.FindIndex(scenes, s => s == path || s.EndsWith("/" + path));

        internal static string Name(int index) => scenes[index].Split('/').Last();

        static void Kill(Object o)
        {
            o.destroyed = true;
            if (o is GameObject gameObject)
            {
                scene.Remove(gameObject);
                gameObject.components.ForEach(c => c.destroyed = true);
            }
            else if (o is Component component) component.gameObject.components.Remove(component);
        }

        static void Send(GameObject target, string message, params object[] args)
        {
            foreach (var script in target.components.OfType<MonoBehaviour>().ToList()) script.Send(message, args);
        }

        static float Distance(Vector3 a, Vector3 b) => ((Vector2)(a - b)).magnitude;

        static bool Touch(CircleCollider2D a, CircleCollider2D b) =>
            Distance(a.transform.position, b.transform.position) < a.radius + b.radius;

        static void MouseMessages()
        {
            if (Input.down && !wasDown && Camera.main != null)
            {
                var point = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                pressed = Object.FindObjectsOfType<CircleCollider2D>().FirstOrDefault(c => Distance(c.transform.position, point) <= c.radius)?.gameObject;
                if (pressed != null) Send(pressed, "OnMouseDown");
            }
            else if (Input.down && pressed != null) Send(pressed, "OnMouseDrag");
            else if (!Input.down && pressed != null)
            {
                Send(pressed, "OnMouseUp");
                pressed = null;
            }
            wasDown = Input.down;
        }

        /// <summary>
        /// Gravity and velocity move each body; one that runs into a collider without a body (the
        /// ground) stops there. Colliders that start to overlap get OnCollisionEnter2D, and a body at
        /// rest takes on the velocity of a moving one that touches it. No bounce, no friction.
        /// </summary>
        static void Physics()
        {
            var colliders = Object.FindObjectsOfType<CircleCollider2D>();
            foreach (var body in Object.FindObjectsOfType<Rigidbody2D>())
            {
                body.velocity += new Vector2(0, -9.81f * body.gravityScale * Time.deltaTime);
                var step = (Vector3)(body.velocity * Time.deltaTime);
                body.transform.position += step;
                var own = body.GetComponent<CircleCollider2D>();
                if (own != null && colliders.Any(c => c.GetComponent<Rigidbody2D>() == null && Touch(c, own)))
                {
                    body.transform.position -= step;
                    body.velocity = new Vector2(0, 0);
                }
            }

            var now = new HashSet<(CircleCollider2D, CircleCollider2D)>();
            for (int i = 0; i < colliders.Length; i++)
                for (int j = i + 1; j < colliders.Length; j++)
                    if (Touch(colliders[i], colliders[j]) && now.Add((colliders[i], colliders[j])) && !touching.Contains((colliders[i], colliders[j])))
                        Collide(colliders[i], colliders[j]);
            touching = now;
        }

        static void Collide(Collider2D a, Collider2D b)
        {
            Rigidbody2D bodyA = a.GetComponent<Rigidbody2D>(), bodyB = b.GetComponent<Rigidbody2D>();
            if (bodyA != null && bodyB != null)
            {
                if (bodyA.velocity.magnitude == 0) bodyA.velocity = bodyB.velocity;
                else if (bodyB.velocity.magnitude == 0) bodyB.velocity = bodyA.velocity;
            }
            Send(a.gameObject, "OnCollisionEnter2D", new Collision2D { collider = b });
            Send(b.gameObject, "OnCollisionEnter2D", new Collision2D { collider = a });
        }
    }

    public static class Time
    {
        public static float deltaTime => 0.02f;
        public static float time => PlayerLoop.frames * deltaTime;
    }

    public enum KeyCode { Space, R }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> keys = new();
        internal static bool down;
        public static Vector3 mousePosition { get; internal set; }

        /// <summary>
        /// True only in the frame in which the key went down.
        /// </summary>
        public static bool GetKeyDown(KeyCode key) => keys.Contains(key);
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public enum LogType { Log, Exception }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        public static event LogCallback logMessageReceived;
        public static event Action quitting;

        public static void Quit() => quitting?.Invoke();

        /// <summary>
        /// Prints a log message and hands it to every logMessageReceived subscriber.
        /// </summary>
        internal static void Log(string message, string stackTrace, LogType type)
        {
            Console.WriteLine($"[{type}] {message}");
            logMessageReceived?.Invoke(message, stackTrace, type);
        }

        internal static void LogException(Exception e) => Log($"{e.GetType().Name}: {e.Message}", e.StackTrace, LogType.Exception);
    }

    public static class Debug
    {
        public static void Log(object message) => Application.Log(message.ToString(), Environment.StackTrace, LogType.Log);
    }

    /// <summary>
    /// The saved data the engine keeps, here for the run only.
    /// </summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new();
        public static bool HasKey(string key) => ints.ContainsKey(key);
        public static int GetInt(string key) => ints.GetValueOrDefault(key);
        public static void SetInt(string key, int value) => ints[key] = value;
        public static void DeleteAll() => ints.Clear();
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
        public int buildIndex;
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() => new Scene { name = PlayerLoop.Name(PlayerLoop.active), buildIndex = PlayerLoop.active };

        /// <summary>
        /// The load happens at the end of the frame.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex) => PlayerLoop.Request(sceneBuildIndex, sceneBuildIndex);

        /// <summary>
        /// Takes a path ("Scenes/Level01") or a name ("Level01").
        /// </summary>
        public static void LoadScene(string sceneName) => PlayerLoop.Request(PlayerLoop.IndexOf(sceneName), sceneName);
    }
}
