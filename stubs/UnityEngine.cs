// Stand-in for the Unity engine (UnityEngine, UnityEngine.SceneManagement, UnityEngine.UI), which can't be had here:
// just enough of it to run the game's scripts on simulated game time. In place of a renderer, what a player would see
// is printed, a line each. Host does the part that Unity has no public API for: the build list and the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        public static (string name, Action build)[] Scenes;
        const float FrameLength = 1f / 16;
        public static readonly List<GameObject> objects = new List<GameObject>();
        public static bool quit;
        internal static bool building;
        internal static int pending = -1;
        static double time;
        static readonly List<(double due, Action run)> timers = new List<(double, Action)>();

        public static void Load(int index)
        {
            pending = -1;
            objects.Clear();
            timers.Clear();
            Application.loadedLevel = index;
            Debug.Log("scene " + Scenes[index].name);
            building = true;
            Scenes[index].build();
            building = false;
            Start();
        }

        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds / FrameLength); i > 0; i--)
                Frame();
        }

        // Awake and Start once before the first Update; then time moves on, and due Invokes and coroutines run.
        public static void Frame()
        {
            Time.deltaTime = FrameLength * Time.timeScale;
            foreach (MonoBehaviour script in Start())
                script.Call("Update");
            time += Time.deltaTime;
            foreach ((double due, Action run) timer in timers.Where(t => t.due <= time).OrderBy(t => t.due).ToList())
            {
                timers.Remove(timer);
                timer.run();
            }
            if (pending >= 0)
                Load(pending);
        }

        // Scripts are started at once when their scene loads, so that they are ready before a button can be pressed.
        static List<MonoBehaviour> Start()
        {
            List<MonoBehaviour> scripts = objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
            foreach (MonoBehaviour script in scripts.Where(s => !s.started && s.gameObject.activeInHierarchy))
            {
                script.started = true;
                script.Call("Awake");
                script.Call("Start");
            }
            return scripts.Where(s => s.started && s.gameObject.activeInHierarchy).ToList();
        }

        internal static void After(float seconds, Action run) => timers.Add((time + seconds, run));

        internal static void Step(IEnumerator routine)
        {
            if (routine.MoveNext())
                After((routine.Current as WaitForSeconds)?.seconds ?? 0, () => Step(routine));
        }
    }

    public class GameObject
    {
        public string name, tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        bool active = true;

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            Host.objects.Add(this);
            transform = AddComponent<Transform>();
            foreach (Type type in components)
                Add((Component)Activator.CreateInstance(type));
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (value != active && !Host.building)
                Debug.Log((value ? "shown " : "hidden ") + name);
            active = value;
        }

        public T AddComponent<T>() where T : Component, new() => (T)Add(new T());

        Component Add(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>
        /// A method that no script has is skipped silently here, whereas Unity's SendMessage by
        /// default requires a receiver and logs an error when none is found.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().ToList())
                script.Call(methodName, value == null ? null : new[] { value });
        }

        /// <summary>
        /// There are no tag definitions here, so an unknown tag just gives null; Unity throws for a
        /// tag that is not defined.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) =>
            Host.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);

        public static T FindObjectOfType<T>() =>
            Host.objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<T>()).FirstOrDefault(c => c != null);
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

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public void Invoke(string methodName, float time) => Host.After(time, () => Call(methodName));

        public void StartCoroutine(IEnumerator routine) => Host.Step(routine);

        public static void print(object message) => Debug.Log(message);

        internal void Call(string methodName, object[] args = null) =>
            GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);
    }

    public class WaitForSeconds
    {
        public readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Transform : Component
    {
        Vector3 localPosition;
        readonly List<Transform> children = new List<Transform>();
        public Transform parent { get; private set; }
        public Quaternion rotation;

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + localPosition;
            // Only the parent's position is added. Unity also applies the parent's rotation and
            // scale, which this stub ignores.
            set => localPosition = parent == null ? value : value - parent.position;
        }

        public void SetParent(Transform newParent)
        {
            Vector3 world = position;
            parent?.children.Remove(this);
            parent = newParent;
            newParent.children.Add(this);
            position = world;
        }

        public Transform GetChild(int index) => children[index];

        /// <summary>
        /// relativeTo is ignored and the angles are simply summed, whereas Unity composes the
        /// rotation in the given space.
        /// </summary>
        public void Rotate(float x, float y, float z, Space relativeTo) => rotation.eulerAngles += new Vector3(x, y, z);
    }

    public enum Space { World, Self }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 up => new Vector3(0, 1, 0);
        public float this[int i] => i == 0 ? x : i == 1 ? y : z;
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    }

    // Holds Euler angles only.
    public struct Quaternion
    {
        public Vector3 eulerAngles;
    }

    public struct Color
    {
        public float r, g, b, a;
        public static Color cyan => new Color { g = 1, b = 1, a = 1 };
    }

    public static class Time
    {
        public static float timeScale = 1, deltaTime;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
    }

    public static class Application
    {
        public static int loadedLevel { get; internal set; }
        public static void LoadLevel(int index) => Host.pending = index;
        public static void LoadLevel(string name) => LoadLevel(Array.FindIndex(Host.Scenes, s => s.name == name));
        public static void OpenURL(string url) => Debug.Log("open " + url);

        public static void Quit()
        {
            Debug.Log("quit");
            Host.quit = true;
        }
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        /// <summary>
        /// Values live only in memory for this run, while Unity keeps PlayerPrefs on disk between
        /// runs; a missing key gives 0 in both.
        /// </summary>
        public static int GetInt(string key) => ints.TryGetValue(key, out int value) ? value : 0;
        public static void SetInt(string key, int value) => ints[key] = value;
    }

    public class BoxCollider : Behaviour
    {
        public Vector3 size = new Vector3(1, 1, 1);
    }

    public struct RaycastHit
    {
        public BoxCollider collider;
        public Vector3 point;
    }

    public static class Physics
    {
        // The nearest enabled box, on an object active in hierarchy, that the ray meets (slab test on the box's axes).
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit)
        {
            // Rotation and scale are ignored, and an origin inside a box counts as a hit at
            // distance 0, whereas Unity's Raycast does not report a collider the ray starts
            // inside.
            hit = default;
            float nearest = float.MaxValue;
            foreach (BoxCollider box in Host.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<BoxCollider>().Where(b => b.enabled))
            {
                float near = 0, far = nearest;
                for (int i = 0; i < 3; i++)
                {
                    float min = box.transform.position[i] - box.size[i] / 2, max = min + box.size[i];
                    if (direction[i] == 0)
                    {
                        if (origin[i] < min || origin[i] > max)
                            far = -1;
                        continue;
                    }
                    float a = (min - origin[i]) / direction[i], b = (max - origin[i]) / direction[i];
                    near = Math.Max(near, Math.Min(a, b));
                    far = Math.Min(far, Math.Max(a, b));
                }
                if (near <= far && near < nearest)
                {
                    nearest = near;
                    hit = new RaycastHit { collider = box, point = origin + direction * near };
                }
            }
            return hit.collider != null;
        }
    }

    public class Rigidbody : Component
    {
        public RigidbodyConstraints constraints;
        public bool isKinematic;
    }

    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezePosition = 14,
        FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64
    }

    public class Collision { }

    public class AudioSource : Behaviour
    {
        public bool mute;
    }

    public class Sprite
    {
        public string name;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() => new Scene { buildIndex = Application.loadedLevel };
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        Sprite shown;

        public Sprite sprite
        {
            get => shown;
            set
            {
                if (value != shown)
                    Debug.Log(gameObject.name + " " + value?.name);
                shown = value;
            }
        }
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
    }
}
