// Stand-in for the Unity engine, which can't be had here: only the types and members that this project
// calls, and a plain player loop (Player) that the main scene stand-in and the example drive.
// No rendering, no collisions, no gravity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 forward => new Vector3(0, 0, 1);
        public float sqrMagnitude => x * x + y * y + z * z;
        public float magnitude => (float)Math.Sqrt(sqrMagnitude);
        public Vector3 normalized => magnitude > 1e-5f ? this / magnitude : zero;

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator *(float d, Vector3 a) => a * d;
        public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
        // As in Unity, vectors closer than 1e-5 are equal.
        public static bool operator ==(Vector3 a, Vector3 b) => (a - b).sqrMagnitude < 1e-10f;
        public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Mathf.Clamp(t, 0, 1);

        public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
    }

    public static class Mathf
    {
        public static float Clamp(float value, float min, float max) => value < min ? min : (value > max ? max : value);

        // Halves go to the even number, as in Unity: 3.5 gives 4, 2.5 gives 2.
        public static float Round(float f) => (float)Math.Round(f);
    }

    public static class Random
    {
        private static readonly System.Random s_random = new System.Random();

        public static int Range(int min, int max) => s_random.Next(min, max);
        /// <summary>
        /// Unlike Unity, whose float Range includes max, NextDouble stays below 1, so max is never
        /// returned.
        /// </summary>
        public static float Range(float min, float max) => min + (float)s_random.NextDouble() * (max - min);
    }

    public static class Time
    {
        public static float deltaTime;
        public static float time;
        public static float timeScale = 1f;
        public static float fixedDeltaTime = 0.02f;
        public static float fixedUnscaledDeltaTime => fixedDeltaTime / timeScale;
    }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        public static int targetFrameRate = -1;
        // Set by the host: the folder of the saves.
        public static string persistentDataPath = ".";
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine(message);
    }

    public static class Input
    {
        // Set by the host: whether the finger is down, and where on the screen.
        public static bool mouseHeld;
        public static Vector3 mousePosition;

        /// <summary>
        /// The button number is ignored: every button reads the one held flag, unlike Unity's
        /// separate buttons.
        /// </summary>
        public static bool GetMouseButton(int button) => mouseHeld;
    }

    public enum Space { World, Self }

    public class HideInInspector : Attribute { }

    public class Object
    {
        public string name;
        internal bool _destroyed;

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b) => ReferenceEquals(a, b) || (IsGone(a) && IsGone(b));
        public static bool operator !=(Object a, Object b) => !(a == b);
        private static bool IsGone(Object o) => ReferenceEquals(o, null) || o._destroyed;

        // Destroys at once, with the components of a GameObject.
        public static void Destroy(Object obj)
        {
            obj._destroyed = true;
            if (obj is GameObject go)
            {
                // Unlike Unity, child GameObjects are not destroyed with their parent; they stay
                // in the object list.
                Player.s_objects.Remove(go);
                go._components.ForEach(c => c._destroyed = true);
            }
        }

        // An active copy of the original's GameObject with its components, at the original's position.
        public static T Instantiate<T>(T original) where T : Component
        {
            // Unlike Unity, the copy is active even from an inactive original, gets no Awake, and
            // leaves the original's children behind.
            GameObject copy = new GameObject(original.gameObject.name + "(Clone)");
            copy.transform.position = original.transform.position;
            foreach (Component c in original.gameObject._components)
            {
                if (c is Transform == false)
                {
                    Component clone = (Component)c.MemberwiseClone();
                    clone.gameObject = copy;
                    copy._components.Add(clone);
                }
            }
            return copy.GetComponent<T>();
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> _components = new List<Component>();
        public readonly Transform transform;
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Player.s_objects.Add(this);
        }

        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            _components.Add(component);
            // A behaviour wakes as it is added.
            typeof(T).GetMethod("Awake", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(component, null);
            return component;
        }

        public T GetComponent<T>() where T : Component => (T)_components.Find(c => c is T);

        // Its own component first, else the first of the active objects under it.
        public T GetComponentInChildren<T>() where T : Component
        {
            T found = GetComponent<T>();
            // Descendants are searched in creation order and by their own active flag, not
            // depth-first through an active hierarchy as in Unity.
            foreach (GameObject o in Player.s_objects)
            {
                if (found == null && o != this && o.activeSelf && o.transform.IsChildOf(transform))
                {
                    found = o.GetComponent<T>();
                }
            }
            return found;
        }

        public static GameObject Find(string name) => Player.s_objects.Find(o => o.activeSelf && o.name == name);
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
    }

    public class Transform : Component
    {
        private Transform _parent;
        public Vector3 localPosition;
        public Vector3 eulerAngles;

        // As in Unity, a new parent keeps the world position.
        public Transform parent
        {
            get { return _parent; }
            set
            {
                Vector3 world = position;
                _parent = value;
                position = world;
            }
        }

        public Vector3 position
        {
            // World position is the sum of local offsets up the chain; unlike Unity, parent
            // rotation and scale are ignored.
            get { return _parent == null ? localPosition : _parent.position + localPosition; }
            set { localPosition = _parent == null ? value : value - _parent.position; }
        }

        /// <summary>
        /// The Space argument is ignored and the angles just add, unlike Unity's rotation about
        /// local or world axes.
        /// </summary>
        public void Rotate(Vector3 eulers, Space relativeTo) => eulerAngles = eulerAngles + eulers;

        public bool IsChildOf(Transform parent) => this == parent || (_parent != null && _parent.IsChildOf(parent));
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
    }

    public class SphereCollider : Component
    {
        public bool enabled = true;
    }

    public class Material : Object
    {
        public Material(string name) => this.name = name;
    }

    public class WaitForSeconds
    {
        public readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public struct Keyframe
    {
        public float time, value;

        public Keyframe(float time, float value)
        {
            this.time = time;
            this.value = value;
        }
    }

    public class AnimationCurve
    {
        public Keyframe[] keys;

        public AnimationCurve(params Keyframe[] keys) => this.keys = keys;

        // Straight lines between the keys, flat before the first and after the last.
        public float Evaluate(float time)
        {
            // Unity instead eases between keys built with Keyframe(time, value), whose tangents
            // are zero; keys (0,0) and (2,2) give 1 at time 1 here.
            for (int i = 0; i < keys.Length; i++)
            {
                if (time <= keys[i].time)
                {
                    if (i == 0)
                    {
                        return keys[0].value;
                    }
                    Keyframe a = keys[i - 1], b = keys[i];
                    return a.value + (b.value - a.value) * (time - a.time) / (b.time - a.time);
                }
            }
            return keys[keys.Length - 1].value;
        }
    }

    public class MonoBehaviour : Component
    {
        public void Invoke(string methodName, float time)
        {
            StartCoroutine(Invoked(GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic), time));
        }

        private IEnumerator Invoked(MethodInfo method, float time)
        {
            yield return new WaitForSeconds(time);
            method.Invoke(this, null);
        }

        // Runs to the first yield at once; WaitForSeconds waits on scaled time, anything else a frame.
        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                WaitForSeconds wait = routine.Current as WaitForSeconds;
                Player.s_waiting.Add((this, Time.time + (wait == null ? 0 : wait.seconds), routine));
            }
        }
    }

    /// <summary>
    /// The player loop. A frame lasts 1 / targetFrameRate real seconds, deltaTime is that times timeScale.
    /// Each frame runs the fixed steps due (FixedUpdate of every active behaviour, then every Rigidbody moves
    /// by velocity · 0.02), then Update, then the Invokes and coroutines due, all on scaled time.
    /// </summary>
    public static class Player
    {
        internal static readonly List<GameObject> s_objects = new List<GameObject>();
        internal static readonly List<(MonoBehaviour owner, float due, IEnumerator routine)> s_waiting = new List<(MonoBehaviour, float, IEnumerator)>();
        private static float s_fixedTime;

        public static float FrameTime => 1f / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 60);

        // A new player: no objects, nothing waiting, time and input from the start.
        public static void Reset()
        {
            foreach (GameObject o in s_objects.ToArray())
            {
                Object.Destroy(o);
            }
            s_waiting.Clear();
            Time.time = s_fixedTime = 0;
            Time.timeScale = 1f;
            Application.targetFrameRate = -1;
            Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            Input.mouseHeld = false;
            Input.mousePosition = Vector3.zero;
        }

        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds / FrameTime); i > 0; i--)
            {
                Frame();
            }
        }

        public static void Frame()
        {
            Time.deltaTime = FrameTime * Time.timeScale;
            Time.time += Time.deltaTime;
            while (s_fixedTime + Time.fixedDeltaTime <= Time.time)
            {
                s_fixedTime += Time.fixedDeltaTime;
                Call("FixedUpdate");
                foreach (GameObject o in s_objects.ToArray())
                {
                    Rigidbody body = o.GetComponent<Rigidbody>();
                    if (o.activeSelf && body != null)
                    {
                        o.transform.position = o.transform.position + body.velocity * Time.fixedDeltaTime;
                    }
                }
            }
            Call("Update");
            foreach (var entry in s_waiting.ToArray())
            {
                if (entry.due <= Time.time)
                {
                    s_waiting.Remove(entry);
                    // Only a destroyed owner drops its routine; unlike Unity, deactivating the
                    // owner's GameObject does not stop it.
                    if (entry.owner != null)
                    {
                        entry.owner.StartCoroutine(entry.routine);
                    }
                }
            }
        }

        private static void Call(string method)
        {
            foreach (GameObject o in s_objects.ToArray())
            {
                foreach (Component c in o._components.ToArray())
                {
                    // Only the object's own active flag counts: unlike Unity, children of an
                    // inactive parent still get FixedUpdate and Update.
                    if (o.activeSelf && c is MonoBehaviour && c._destroyed == false)
                    {
                        c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(c, null);
                    }
                }
            }
        }
    }
}
