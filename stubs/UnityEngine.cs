// Stands in for the Unity engine, which is not on these machines: only the members that the game's
// scripts and its host call. No rendering, no physics engine, no animation clips, no sound device.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            t = Math.Clamp(t, 0f, 1f);
            return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
        }
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
    }

    /// <summary>A UI object is made with typeof(RectTransform), as in Unity; other types are not added.</summary>
    public class GameObject
    {
        public string name;
        public int layer;
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transform = components.Contains(typeof(RectTransform)) ? AddComponent<RectTransform>() : AddComponent<Transform>();
            PlayerLoop.scene.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            (component as MonoBehaviour)?.Call("Awake");
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public static GameObject Find(string name) => PlayerLoop.scene.Find(g => g.name == name);
    }

    public class Component
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public void SendMessage(string methodName)
        {
            // A name no behaviour has is silently skipped here, while Unity's SendMessage by
            // default logs an error when nothing receives it.
            foreach (MonoBehaviour behaviour in gameObject.components.OfType<MonoBehaviour>().ToList()) behaviour.Call(methodName);
        }
    }

    /// <summary>Holds its world position; setting the parent keeps it, as in Unity.</summary>
    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 localScale = Vector3.one;
        Transform parentTransform;
        readonly List<Transform> children = new List<Transform>();

        public Transform parent
        {
            get => parentTransform;
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public Transform GetChild(int index) => children[index];
        public Transform FindChild(string name) => children.Find(c => c.gameObject.name == name);
    }

    /// <summary>Anchored at its parent's position.</summary>
    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition
        {
            get => position - parent.position;
            set => position = new Vector3(parent.position.x + value.x, parent.position.y + value.y, position.z);
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        internal object Call(string methodName, object value = null) =>
            GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(this, value == null ? null : new[] { value });

        /// <summary>Runs the named IEnumerator method up to its first yield at once, then frame by frame.</summary>
        public Coroutine StartCoroutine(string methodName, object value = null)
        {
            Coroutine coroutine = new Coroutine { routine = (IEnumerator)Call(methodName, value) };
            PlayerLoop.coroutines.Add(coroutine);
            coroutine.Step();
            return coroutine;
        }
    }

    public sealed class Coroutine
    {
        internal IEnumerator routine;
        internal int frame;
        internal float until;

        internal void Step()
        {
            if (!routine.MoveNext())
            {
                PlayerLoop.coroutines.Remove(this);
                return;
            }
            frame = PlayerLoop.frameCount;
            // Any yield other than WaitForSeconds just resumes in a later frame, unlike Unity,
            // where WaitForEndOfFrame resumes at the end of the same frame and a yielded Coroutine
            // waits for it to finish.
            until = PlayerLoop.time + (routine.Current is WaitForSeconds wait ? wait.seconds : 0f);
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WaitForEndOfFrame { }

    /// <summary>
    /// The host's player loop. A frame is 1/64 s, so that whole seconds add up exactly. Every yield
    /// resumes in a later frame; a WaitForSeconds only once its time has passed.
    /// </summary>
    public static class PlayerLoop
    {
        public const float deltaTime = 1f / 64f;
        public static float time;
        internal static int frameCount;
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();

        static List<MonoBehaviour> Behaviours() =>
            scene.SelectMany(g => g.components).OfType<MonoBehaviour>().Where(b => b.enabled).ToList();

        public static void RunFrame()
        {
            foreach (MonoBehaviour behaviour in Behaviours().Where(b => !b.started))
            {
                behaviour.started = true;
                behaviour.Call("Start");
            }
            foreach (MonoBehaviour behaviour in Behaviours()) behaviour.Call("Update");
            foreach (Coroutine coroutine in coroutines.ToList())
                if (frameCount > coroutine.frame && time >= coroutine.until) coroutine.Step();
            foreach (MonoBehaviour behaviour in Behaviours()) behaviour.Call("LateUpdate");
            frameCount++;
            time += deltaTime;
        }

        /// <summary>Empties the scene for a new one.</summary>
        public static void Clear()
        {
            scene.Clear();
            coroutines.Clear();
        }
    }

    /// <summary>Orthographic: one world unit is one screen pixel, and screen (0, 0) lies at the camera.</summary>
    public class Camera : Behaviour
    {
        /// <summary>
        /// Any camera counts, with no MainCamera tag, and a scene with no camera throws here, while
        /// Unity gives null.
        /// </summary>
        public static Camera main => PlayerLoop.scene.Select(g => g.GetComponent<Camera>()).First(c => c != null);
        public Vector3 ScreenToWorldPoint(Vector3 position) => transform.position + position;
    }

    public static class Input
    {
        /// <summary>
        /// A field the host sets, where Unity's is read-only and follows the real mouse.
        /// </summary>
        public static Vector3 mousePosition;
    }

    /// <summary>A circle.</summary>
    public class Collider2D : Behaviour
    {
        public float radius;
    }

    public static class Physics2D
    {
        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask) =>
            PlayerLoop.scene.SelectMany(g => g.components).OfType<Collider2D>().Where(c =>
            {
                float dx = c.transform.position.x - point.x, dy = c.transform.position.y - point.y;
                return c.enabled && (layerMask & 1 << c.gameObject.layer) != 0
                    && dx * dx + dy * dy <= (radius + c.radius) * (radius + c.radius);
            }).ToArray();
    }

    public static class LayerMask
    {
        static readonly List<string> layers = new List<string> { "Default" };

        /// <summary>
        /// An unknown name is added and given the next index, where Unity returns -1 for a layer
        /// not defined in the project.
        /// </summary>
        public static int NameToLayer(string layerName)
        {
            if (!layers.Contains(layerName)) layers.Add(layerName);
            return layers.IndexOf(layerName);
        }
    }

    /// <summary>No clips: it keeps the last trigger, and the state's length is 0 unless set.</summary>
    public class Animator : Behaviour
    {
        public string trigger;
        public float stateLength;
        public void SetTrigger(string name) { trigger = name; }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo { length = stateLength };
    }

    public struct AnimatorStateInfo
    {
        public float length;
    }

    /// <summary>In memory only.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> values = new Dictionary<string, int>();
        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out int value) ? value : defaultValue;
        public static void SetInt(string key, int value) { values[key] = value; }
        public static void DeleteAll() { values.Clear(); }
    }

    /// <summary>No sound device: it writes on the console which source played.</summary>
    public class AudioSource : Behaviour
    {
        public void Play() { Console.WriteLine("sound: " + gameObject.name); }
    }
}
