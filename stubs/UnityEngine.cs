/*
 * Plain stand-in of the Unity engine, not the engine itself: only the members that the scripts, the
 * example and the tests call. Where the scripts rely on Unity's behaviour (objects found only while
 * active, Awake then Start before the first Update, Invoke in scaled time, a scene load at the end
 * of the frame), it behaves so. PlayerLoop is the part that the host drives.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("example"), InternalsVisibleTo("tests")]

namespace UnityEngine
{
    /// <summary>
    /// Imitates the Unity engine with an object list, transforms, timers and the frame loop that
    /// PlayerLoop drives. Unlike Unity, the loop calls only Awake, Start, Update, LateUpdate and
    /// Invoke timers, never FixedUpdate, OnEnable, OnDisable or OnDestroy. It runs no physics, so
    /// trigger messages arise only through SendMessage. Every frame lasts 0.02 s times timeScale,
    /// where Unity's frame time varies.
    /// </summary>
    public class Object
    {
        public string name;
        internal bool destroyed;

        public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o.destroyed;

        /// <summary>
        /// Destroy takes effect at once in this stub, removing the object from the lists
        /// immediately; Unity destroys it after the current Update loop.
        /// </summary>
        public static void Destroy(Object o) => o.Remove();

        internal virtual void Remove() => destroyed = true;

        public static T[] FindObjectsOfType<T>() where T : Object =>
            PlayerLoop.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public Transform transform;
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            PlayerLoop.objects.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            activeSelf = value;
            PlayerLoop.Awaken(this);
        }

        public static GameObject Find(string name) => PlayerLoop.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        public void SendMessage(string methodName, object value)
        {
            // A method name that no script has is silently ignored here, whereas Unity's
            // SendMessage by default logs an error when no receiver picks the message up.
            foreach (var b in components.OfType<MonoBehaviour>().ToList())
                b.Call(methodName, value);
        }

        internal override void Remove()
        {
            base.Remove();
            PlayerLoop.objects.Remove(this);
            transform.parent = null;
            foreach (var c in components) c.destroyed = true;
            foreach (var child in transform.children.ToList()) child.gameObject.Remove();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal override void Remove()
        {
            base.Remove();
            gameObject.components.Remove(this);
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal bool awoken, started;

        public static void print(object message) => Debug.Log(message);

        public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, 0);

        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            PlayerLoop.timers.Add(new PlayerLoop.Timer { target = this, method = methodName, due = Time.time + time, rate = repeatRate });

        internal void Call(string methodName, params object[] args)
        {
            var key = (GetType(), methodName);
            if (!methods.TryGetValue(key, out var method))
                methods[key] = method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try { method?.Invoke(this, args); }
            catch (TargetInvocationException e) { Debug.LogError(e.InnerException); }
        }
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;

        public Transform parent
        {
            get => parentTransform;
            // Setting parent keeps localPosition and localRotation, so the world position changes;
            // Unity's parent setter keeps the world position instead.
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public Transform GetChild(int index) => children[index];

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
            set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        public Vector3 eulerAngles => rotation.eulerAngles;

        public void Rotate(Vector3 eulers) => localRotation = localRotation * Quaternion.Euler(eulers.x, eulers.y, eulers.z);

        public void LookAt(Transform target) => rotation = Quaternion.LookRotation(target.position - position);

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            var turn = Quaternion.AngleAxis(angle, axis);
            position = point + turn * (position - point);
            rotation = turn * rotation;
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        internal System.Numerics.Vector3 v => new System.Numerics.Vector3(x, y, z);
        internal static Vector3 From(System.Numerics.Vector3 v) => new Vector3(v.X, v.Y, v.Z);

        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 forward => new Vector3(0, 0, 1);
        public float magnitude => v.Length();

        public static Vector3 operator +(Vector3 a, Vector3 b) => From(a.v + b.v);
        public static Vector3 operator -(Vector3 a, Vector3 b) => From(a.v - b.v);
        public static Vector3 operator *(Vector3 a, float d) => From(a.v * d);

        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z);
    }

    public struct Quaternion
    {
        const float Deg = MathF.PI / 180;
        internal System.Numerics.Quaternion q;

        Quaternion(System.Numerics.Quaternion q) => this.q = q;

        public static Quaternion identity => new Quaternion(System.Numerics.Quaternion.Identity);

        // Unity's order: about z, then x, then y.
        public static Quaternion Euler(float x, float y, float z) =>
            new Quaternion(System.Numerics.Quaternion.CreateFromYawPitchRoll(y * Deg, x * Deg, z * Deg));

        public static Quaternion AngleAxis(float angle, Vector3 axis) =>
            new Quaternion(System.Numerics.Quaternion.CreateFromAxisAngle(System.Numerics.Vector3.Normalize(axis.v), angle * Deg));

        public static Quaternion Inverse(Quaternion rotation) => new Quaternion(System.Numerics.Quaternion.Inverse(rotation.q));

        public static Quaternion LookRotation(Vector3 forward) =>
            Euler(-MathF.Asin(forward.y / forward.magnitude) / Deg, MathF.Atan2(forward.x, forward.z) / Deg, 0);

        public Vector3 eulerAngles => new Vector3(
            Degrees(MathF.Asin(Math.Clamp(2 * (q.W * q.X - q.Y * q.Z), -1, 1))),
            Degrees(MathF.Atan2(2 * (q.W * q.Y + q.X * q.Z), 1 - 2 * (q.X * q.X + q.Y * q.Y))),
            Degrees(MathF.Atan2(2 * (q.W * q.Z + q.X * q.Y), 1 - 2 * (q.X * q.X + q.Z * q.Z))));

        static float Degrees(float radians) => (radians / Deg % 360 + 360) % 360;

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(a.q * b.q);
        public static Vector3 operator *(Quaternion rotation, Vector3 point) => Vector3.From(System.Numerics.Vector3.Transform(point.v, rotation.q));
    }

    public static class Mathf
    {
        public static float Lerp(float a, float b, float t) => a + (b - a) * Math.Clamp(t, 0, 1);

        public static float LerpAngle(float a, float b, float t)
        {
            float delta = ((b - a) % 360 + 360) % 360;
            return Lerp(a, a + (delta > 180 ? delta - 360 : delta), t);
        }
    }

    public static class Time
    {
        public static float timeScale = 1, deltaTime, time, fixedTime;
    }

    public static class PlayerPrefs
    {
        internal static readonly SortedDictionary<string, string> values = new SortedDictionary<string, string>();

        public static int GetInt(string key, int defaultValue = 0) =>
            values.TryGetValue(key, out var s) && int.TryParse(s, out var i) ? i : defaultValue;

        public static void SetInt(string key, int value) => values[key] = value.ToString(CultureInfo.InvariantCulture);
        public static void SetFloat(string key, float value) => values[key] = value.ToString(CultureInfo.InvariantCulture);
    }

    public static class Application
    {
        public static int loadedLevel;

        /// <summary>
        /// An unknown name gives index −1, which leaves pending at −1, so nothing loads and nothing
        /// is reported; Unity logs an error for a scene that is not in the build.
        /// </summary>
        public static void LoadLevel(string name) => LoadLevel(PlayerLoop.scenes.FindIndex(s => s.name == name));
        public static void LoadLevel(int index) => PlayerLoop.pending = index;
        public static void OpenURL(string url) => Debug.Log("Opened " + url);

        public static void Quit()
        {
            Debug.Log("Application quit");
            PlayerLoop.quit = true;
        }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;
        /// <summary>
        /// Here this is the first Camera on an active object, whatever its tag or enabled state;
        /// Unity returns the first enabled camera tagged MainCamera.
        /// </summary>
        public static Camera main => Object.FindObjectOfType<Camera>();
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying;
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
    }

    public class Collider : Component
    {
    }

    public class WheelCollider : Collider
    {
    }

    public enum KeyCode
    {
        Escape
    }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) => PlayerLoop.key == key;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    public class SerializeField : Attribute
    {
    }

    public class HideInInspector : Attribute
    {
    }

    public class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string tooltip)
        {
        }
    }

    /// <summary>
    /// The frames as Unity runs them: Awake on a scene's active objects when it is built (and on an
    /// object when it is activated), Start before a component's first Update, then each frame
    /// Update, due Invoke timers, LateUpdate, and a pending scene load.
    /// </summary>
    internal static class PlayerLoop
    {
        internal class Timer
        {
            public MonoBehaviour target;
            public string method;
            public float due, rate;
        }

        internal const float frame = 0.02f;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        internal static readonly List<Timer> timers = new List<Timer>();
        internal static int pending = -1;
        internal static bool quit, building;
        internal static KeyCode? key;

        internal static void Load(int index)
        {
            foreach (var g in objects.ToList()) g.Remove();
            timers.Clear();
            pending = -1;
            Application.loadedLevel = index;
            Debug.Log("Loaded scene " + scenes[index].name);
            building = true;
            scenes[index].build();
            building = false;
            foreach (var g in objects.Where(g => g.transform.parent == null).ToList()) Awaken(g);
        }

        internal static void Awaken(GameObject g)
        {
            if (building || !g.activeInHierarchy) return;
            foreach (var b in g.components.OfType<MonoBehaviour>().Where(b => !b.awoken).ToList())
            {
                b.awoken = true;
                b.Call("Awake");
            }
            foreach (var child in g.transform.children.ToList()) Awaken(child.gameObject);
        }

        internal static void Frame()
        {
            Time.deltaTime = frame * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.fixedTime = Time.time;
            var behaviours = objects.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
            foreach (var b in behaviours)
            {
                if (!Runs(b) || b.started) continue;
                b.started = true;
                b.Call("Start");
            }
            foreach (var b in behaviours) if (b.started && Runs(b)) b.Call("Update");
            foreach (var t in timers.Where(t => t.due <= Time.time).ToList())
            {
                if (t.rate > 0) t.due += t.rate;
                else timers.Remove(t);
                if (t.target) t.target.Call(t.method);
            }
            foreach (var b in behaviours) if (b.started && Runs(b)) b.Call("LateUpdate");
            key = null;
            if (pending >= 0) Load(pending);
        }

        static bool Runs(MonoBehaviour b) => b && b.enabled && b.gameObject.activeInHierarchy;
    }
}

namespace UnityEngine.SceneManagement
{
}

namespace UnityEngine.Events
{
    public class UnityEvent
    {
        Action calls;
        public void AddListener(Action call) => calls += call;
        public void Invoke() => calls?.Invoke();
    }
}
