/*
 * Stand-in for the Unity engine (UnityEngine, its UI, SceneManagement and Rendering), not the engine:
 * a plain tree of objects with only the members that the game's scripts call, and EngineClock, a
 * simulated frame loop that runs Awake, Start, coroutines, Invoke calls and tweens at 60 frames a
 * second of simulated time. Sounds and animations are not played: they are written to the console.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> All = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            All.Add(this);
        }

        public Transform transform { get; }
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        /// <summary>
        /// This stub only sets the flag. Unity also calls OnEnable or OnDisable, and calls Awake on
        /// a script whose object becomes active for the first time; here a script on an object that
        /// was inactive at load never gets Awake or Start.
        /// </summary>
        public void SetActive(bool value) => active = value;

        /// <summary>
        /// Here a name containing a slash matches nothing unless an object's own name contains that
        /// slash. Unity's GameObject.Find treats such a name as a path down the hierarchy.
        /// </summary>
        public static GameObject Find(string name) => All.FirstOrDefault(o => o.name == name && o.activeInHierarchy);

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        /// <summary>
        /// Unity calls Awake on a new script at once when its object is active. This stub never
        /// does, so a script added after a scene loads runs neither Awake nor Start.
        /// </summary>
        public Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>Calls the method on every script of this object that has it, as the engine does.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            bool received = false;
            foreach (var script in components.OfType<MonoBehaviour>().ToList())
            {
                MethodInfo method = script.GetType().GetMethod(methodName, EngineClock.Flags);
                if (method == null) continue;
                method.Invoke(script, method.GetParameters().Length == 0 ? null : new[] { value });
                received = true;
            }
            if (!received) Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Transform parent
        {
            get => parentTransform;
            set { parentTransform?.children.Remove(this); parentTransform = value; value?.children.Add(this); }
        }

        public Vector3 position
        {
            // Adds up the parents' local positions only. Unity also applies their rotation and
            // scale, so localScale here has no effect on position.
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        /// <summary>A child by name, also an inactive one.</summary>
        public Transform Find(string n) => children.FirstOrDefault(c => c.name == n);
    }

    public class MonoBehaviour : Component
    {
        public void StartCoroutine(string methodName, object value = null)
        {
            MethodInfo method = GetType().GetMethod(methodName, EngineClock.Flags);
            EngineClock.StartCoroutine((IEnumerator)method.Invoke(this, method.GetParameters().Length == 0 ? null : new[] { value }));
        }

        public void Invoke(string methodName, float time)
        {
            float due = Time.time + time;
            EngineClock.Add(() =>
            {
                if (Time.time < due) return true;
                GetType().GetMethod(methodName, EngineClock.Flags).Invoke(this, null);
                return false;
            });
        }
    }

    public class WaitForSeconds
    {
        public readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>
    /// The engine's frame loop, simulated: each frame moves the time on by 1/60 s and steps every
    /// pending job (coroutine, Invoke call or tween) once; a loaded scene replaces the objects
    /// and jobs of the last one, then has Awake and Start called on its scripts.
    /// </summary>
    public static class EngineClock
    {
        internal const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        public const float FrameTime = 1f / 60;
        static readonly List<Func<bool>> jobs = new List<Func<bool>>();
        internal static int frame;
        internal static string nextScene;

        /// <summary>Adds a job that is stepped once a frame until it returns false.</summary>
        internal static void Add(Func<bool> step) => jobs.Add(step);

        internal static void StartCoroutine(IEnumerator routine)
        {
            float wait = 0;
            bool Step()
            {
                if (Time.time < wait) return true;
                if (!routine.MoveNext()) return false;
                wait = Time.time + (routine.Current is WaitForSeconds w ? w.seconds : 0);
                return true;
            }
            if (Step()) Add(Step);
        }

        public static void Frame()
        {
            frame++;
            foreach (var job in jobs.ToList())
                if (!job()) jobs.Remove(job);
            if (nextScene != null) Load();
        }

        public static void Run(float seconds)
        {
            for (float end = Time.time + seconds; Time.time < end;) Frame();
        }

        /// <summary>Runs frames until no job or scene load is pending, for ten simulated minutes at the most.</summary>
        public static void RunUntilIdle()
        {
            for (float end = Time.time + 600; (jobs.Count > 0 || nextScene != null) && Time.time < end;) Frame();
        }

        static void Load()
        {
            SceneManagement.SceneManager.active = nextScene;
            GameObject.All.Clear();
            jobs.Clear();
            SceneManagement.SceneManager.BuildSettings[nextScene]();
            nextScene = null;
            var scripts = GameObject.All.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
            foreach (string message in new[] { "Awake", "Start" })
                foreach (var script in scripts)
                    script.GetType().GetMethod(message, Flags, Type.EmptyTypes)?.Invoke(script, null);
        }
    }

    public static class Time
    {
        public static float time => EngineClock.frame * EngineClock.FrameTime;
        /// <summary>
        /// Always 1/60 s in this stub, unlike Unity, where it is the real duration of the last
        /// frame. Every run therefore gives the same timings.
        /// </summary>
        public static float deltaTime => EngineClock.FrameTime;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    /// <summary>Assets from the Resources/ folder of the repository, looked up from the program's folder.</summary>
    public static class Resources
    {
        static readonly string Root = FindRoot(AppContext.BaseDirectory);

        static string FindRoot(string dir) =>
            dir == null || Directory.Exists(Path.Combine(dir, "Resources")) ? Path.Combine(dir ?? ".", "Resources") : FindRoot(Path.GetDirectoryName(dir));

        public static T Load<T>(string path) where T : Object, new()
        {
            string dir = Path.Combine(Root, Path.GetDirectoryName(path));
            string file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
            if (file == null) return null;
            var asset = new T { name = Path.GetFileName(path) };
            if (asset is TextAsset text) text.text = File.ReadAllText(file);
            return asset;
        }

        /// <summary>Nothing to free: this stand-in keeps no loaded asset.</summary>
        public static void UnloadUnusedAssets() { }
    }

    public class Sprite : Object { }
    public class AudioClip : Object { }
    public class TextAsset : Object { public string text; }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public void Play() => Debug.Log("[sound] " + name + " plays " + clip?.name);
    }

    public class Animator : Component
    {
        public void SetTrigger(string trigger) => Debug.Log("[animation] " + name + " " + trigger);
    }

    public class Camera : Component
    {
        public float orthographicSize = 5;
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        public static int Range(int min, int max) => random.Next(min, max);
    }

    public static class Mathf
    {
        public static int FloorToInt(float f) => (int)Math.Floor(f);
        public static float Lerp(float a, float b, float t) => a + (b - a) * Math.Clamp(t, 0, 1);
    }

    public enum ApplicationSandboxType { NotSandboxed, SandboxBroken }

    public static class Application
    {
        public static int targetFrameRate;
        public static bool runInBackground;
        public static ApplicationSandboxType sandboxType => ApplicationSandboxType.NotSandboxed;
        public static void Quit() => Debug.Log("[application] quit");
    }

    public static class Screen { public static int sleepTimeout; }
    public static class SleepTimeout { public const int NeverSleep = -1; }
    public static class Input { public static bool multiTouchEnabled; }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white => new Color(1, 1, 1, 1);

        public static Color Lerp(Color x, Color y, float t) =>
            new Color(Mathf.Lerp(x.r, y.r, t), Mathf.Lerp(x.g, y.g, t), Mathf.Lerp(x.b, y.b, t), Mathf.Lerp(x.a, y.a, t));
    }

    public struct Color32
    {
        public byte r, g, b, a;
        public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static implicit operator Color(Color32 c) => new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
        public static implicit operator Color32(Color c) =>
            new Color32((byte)Math.Round(c.r * 255), (byte)Math.Round(c.g * 255), (byte)Math.Round(c.b * 255), (byte)Math.Round(c.a * 255));
        public override string ToString() => $"RGBA({r}, {g}, {b}, {a})";
    }

    public struct Vector2
    {
        public float x, y;
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public override string ToString() => $"({x}, {y}, {z})";
    }
}

namespace UnityEngine.UI
{
    public class Image : Component
    {
        public Color color = Color.white;
        public Sprite sprite;
        public bool raycastTarget = true;
    }

    public class Text : Component
    {
        public string text = "";
    }
}

namespace UnityEngine.Rendering
{
    public class SortingGroup : Component
    {
        public int sortingOrder;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
        public GameObject[] GetRootGameObjects() => GameObject.All.Where(o => o.transform.parent == null).ToArray();
    }

    public static class SceneManager
    {
        /// <summary>The scenes the build holds, each by the code that lays out its objects.</summary>
        public static readonly Dictionary<string, Action> BuildSettings = new Dictionary<string, Action>();
        internal static string active;

        public static Scene GetActiveScene() => new Scene { name = active };

        /// <summary>Loads the scene at the end of this frame, as the engine does.</summary>
        public static void LoadScene(string sceneName)
        {
            if (sceneName != null && BuildSettings.ContainsKey(sceneName)) EngineClock.nextScene = sceneName;
            else Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings.");
        }
    }
}
