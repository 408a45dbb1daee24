// Stand-in for the Unity engine (UnityEngine), not the engine itself: objects and components, Instantiate and
// Destroy, the messages the engine sends by name (Awake, Start, Update, OnCollisionEnter, OnDestroy),
// coroutines, rigidbody impulses and a frame step (Engine.Step) that the example calls in the engine's place.
// Nothing is rendered and no physics is simulated: the caller reports ray hits and collisions.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Unlike Unity, whose == reports a destroyed object as null, this stub keeps plain reference
    /// equality, so a destroyed object still compares non-null.
    /// </summary>
    public class Object
    {
        private string _name = "";

        public virtual string name { get => _name; set => _name = value; }

        /// <summary>
        /// Destruction and OnDestroy happen at once here, whereas Unity defers them to the end of
        /// the frame.
        /// </summary>
        public static void Destroy(Object p_object)
        {
            (p_object as GameObject ?? (p_object as Component)?.gameObject)?.DestroyNow();
        }

        /// <summary>
        /// Unlike Unity, the clone's behaviours get Awake only on the next Engine.Step rather than
        /// during Instantiate, and every field is copied by reference, where Unity copies only
        /// serialized fields, deeply.
        /// </summary>
        public static GameObject Instantiate(GameObject p_original)
        {
            return p_original.Clone(null);
        }

        /// <summary>
        /// Live and active objects only, as the engine finds them.
        /// </summary>
        public static T[] FindObjectsOfType<T>() where T : Component
        {
            return Engine.Objects.Where(go => go.activeInHierarchy).SelectMany(go => go.GetComponents<T>()).ToArray();
        }

        internal Object CloneObject() => (Object)MemberwiseClone();

        public override string ToString() => name;
    }

    public class GameObject : Object
    {
        private readonly List<Component> _components = new List<Component>();
        private bool _activeSelf = true;

        public Transform transform { get; }
        public string tag { get; set; } = "Untagged";
        public bool activeSelf => _activeSelf;
        public bool activeInHierarchy => _activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        internal IEnumerable<Component> Components => _components;

        public GameObject(string p_name = "GameObject")
        {
            name = p_name;
            transform = new Transform { gameObject = this };
            _components.Add(transform);
            Engine.Objects.Add(this);
        }

        /// <summary>
        /// Awake waits for the next Engine.Step here; Unity calls it inside AddComponent on an
        /// active object.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            _components.Add(component);
            return component;
        }

        public T GetComponent<T>() => _components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => _components.OfType<T>().ToArray();

        /// <summary>
        /// The object and its children are searched even when inactive; Unity's overload without
        /// includeInactive skips inactive objects.
        /// </summary>
        public T GetComponentInChildren<T>()
        {
            T own = GetComponent<T>();
            if (own != null)
                return own;
            for (int i = 0; i < transform.childCount; i++)
            {
                T found = transform.GetChild(i).gameObject.GetComponentInChildren<T>();
                if (found != null)
                    return found;
            }
            return default;
        }

        /// <summary>
        /// Only the flag changes: no OnEnable or OnDisable is sent, unlike Unity.
        /// </summary>
        public void SetActive(bool p_value) => _activeSelf = p_value;

        /// <summary>
        /// Calls the method of that name, public or not, on every behaviour of the object.
        /// </summary>
        public void SendMessage(string p_methodName, object p_value = null)
        {
            // A missing method is skipped silently, while Unity's SendMessage by default logs an
            // error when no receiver exists.
            foreach (MonoBehaviour behaviour in GetComponents<MonoBehaviour>())
            {
                MethodInfo method = behaviour.GetType().GetMethod(p_methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                method?.Invoke(behaviour, method.GetParameters().Length == 0 ? null : new[] { p_value });
            }
        }

        internal GameObject Clone(Transform p_parent)
        {
            GameObject clone = new GameObject(p_parent == null ? name + "(Clone)" : name) { tag = tag, _activeSelf = _activeSelf };
            clone.transform.localPosition = transform.localPosition;
            clone.transform.localRotation = transform.localRotation;
            foreach (Component component in _components.Where(c => !(c is Transform)))
            {
                Component copy = (Component)component.CloneObject();
                copy.gameObject = clone;
                if (copy is MonoBehaviour behaviour)
                    behaviour.Awoken = behaviour.Started = false;
                clone._components.Add(copy);
            }
            for (int i = 0; i < transform.childCount; i++)
                transform.GetChild(i).gameObject.Clone(clone.transform);
            clone.transform.parent = p_parent;
            return clone;
        }

        internal void DestroyNow()
        {
            if (!Engine.Objects.Remove(this))
                return;
            SendMessage("OnDestroy");
            while (transform.childCount > 0)
                transform.GetChild(0).gameObject.DestroyNow();
            transform.parent = null;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponents<T>() => gameObject.GetComponents<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
    }

    public class Transform : Component
    {
        private readonly List<Transform> _children = new List<Transform>();
        private Transform _parent;

        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Quaternion rotation => _parent == null ? localRotation : _parent.rotation * localRotation;
        public Vector3 forward => rotation * Vector3.forward;
        public Vector3 right => rotation * Vector3.right;
        public int childCount => _children.Count;

        public Transform parent
        {
            get => _parent;
            set
            {
                _parent?._children.Remove(this);
                _parent = value;
                _parent?._children.Add(this);
            }
        }

        public Transform GetChild(int p_index) => _children[p_index];
    }

    public class MonoBehaviour : Component
    {
        internal bool Awoken;
        internal bool Started;

        public Coroutine StartCoroutine(IEnumerator p_routine) => Engine.StartCoroutine(this, p_routine);
        public void StopCoroutine(Coroutine p_routine) => Engine.Coroutines.Remove(p_routine);
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject, new() => new T();
    }

    public class Sprite : Object
    {
    }

    public class Coroutine
    {
        internal MonoBehaviour Owner;
        internal IEnumerator Routine;
        internal float ResumeTime;
    }

    public class WaitForSeconds
    {
        internal readonly float Seconds;

        public WaitForSeconds(float p_seconds) => Seconds = p_seconds;
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
    }

    /// <summary>
    /// The engine's loop, which the example drives: Step is one frame.
    /// </summary>
    public static class Engine
    {
        internal static readonly List<GameObject> Objects = new List<GameObject>();
        internal static readonly List<Coroutine> Coroutines = new List<Coroutine>();

        /// <summary>
        /// Unloads everything, as loading a new scene does.
        /// </summary>
        public static void Reset()
        {
            foreach (GameObject gameObject in Objects.Where(go => go.transform.parent == null).ToList())
                gameObject.DestroyNow();
            Coroutines.Clear();
            InputSystem.InputSystem.Reset();
            Time.time = 0f;
        }

        /// <summary>
        /// One frame: time advances, input is read, then Awake and Start reach new behaviours, Update reaches
        /// every active one, and coroutines whose wait is over resume.
        /// </summary>
        public static void Step(float p_deltaTime)
        {
            Time.deltaTime = p_deltaTime;
            Time.time += p_deltaTime;
            InputSystem.InputSystem.Update();

            MonoBehaviour[] behaviours = Objects.Where(go => go.activeInHierarchy).SelectMany(go => go.GetComponents<MonoBehaviour>()).ToArray();
            foreach (MonoBehaviour behaviour in behaviours.Where(b => !b.Awoken))
            {
                behaviour.Awoken = true;
                Send(behaviour, "Awake");
            }
            foreach (MonoBehaviour behaviour in behaviours.Where(b => !b.Started))
            {
                behaviour.Started = true;
                Send(behaviour, "Start");
            }
            foreach (MonoBehaviour behaviour in behaviours)
                Send(behaviour, "Update");

            foreach (Coroutine coroutine in Coroutines.ToList())
            {
                if (!Objects.Contains(coroutine.Owner.gameObject))
                    Coroutines.Remove(coroutine);
                else if (Time.time >= coroutine.ResumeTime)
                    Resume(coroutine);
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour p_owner, IEnumerator p_routine)
        {
            Coroutine coroutine = new Coroutine { Owner = p_owner, Routine = p_routine };
            Coroutines.Add(coroutine);
            Resume(coroutine);
            return coroutine;
        }

        private static void Resume(Coroutine p_coroutine)
        {
            if (!p_coroutine.Routine.MoveNext())
            {
                Coroutines.Remove(p_coroutine);
                return;
            }
            p_coroutine.ResumeTime = Time.time + ((p_coroutine.Routine.Current as WaitForSeconds)?.Seconds ?? 0f);
        }

        private static void Send(MonoBehaviour p_behaviour, string p_message)
        {
            p_behaviour.GetType().GetMethod(p_message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)?.Invoke(p_behaviour, null);
        }
    }

    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float p_x, float p_y)
        {
            x = p_x;
            y = p_y;
        }

        public override string ToString() => $"({x:F2}, {y:F2})";
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public static Vector3 zero => new Vector3(0f, 0f, 0f);
        public static Vector3 forward => new Vector3(0f, 0f, 1f);
        public static Vector3 right => new Vector3(1f, 0f, 0f);
        public float sqrMagnitude => x * x + y * y + z * z;

        public Vector3(float p_x, float p_y, float p_z)
        {
            x = p_x;
            y = p_y;
            z = p_z;
        }

        public static Vector3 operator +(Vector3 p_a, Vector3 p_b) => new Vector3(p_a.x + p_b.x, p_a.y + p_b.y, p_a.z + p_b.z);
        public static Vector3 operator *(Vector3 p_a, float p_b) => new Vector3(p_a.x * p_b, p_a.y * p_b, p_a.z * p_b);
        public static Vector3 operator *(float p_a, Vector3 p_b) => p_b * p_a;

        public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
    }

    public struct Quaternion
    {
        public float x;
        public float y;
        public float z;
        public float w;

        public static Quaternion identity => new Quaternion { w = 1f };

        /// <summary>
        /// Degrees, applied in the engine's order: z, then x, then y.
        /// </summary>
        public static Quaternion Euler(Vector3 p_euler)
        {
            return Axis(0f, 1f, 0f, p_euler.y) * Axis(1f, 0f, 0f, p_euler.x) * Axis(0f, 0f, 1f, p_euler.z);
        }

        private static Quaternion Axis(float p_x, float p_y, float p_z, float p_degrees)
        {
            float half = p_degrees * MathF.PI / 360f;
            float sin = MathF.Sin(half);
            return new Quaternion { x = p_x * sin, y = p_y * sin, z = p_z * sin, w = MathF.Cos(half) };
        }

        public static Quaternion operator *(Quaternion p_a, Quaternion p_b) => new Quaternion
        {
            x = p_a.w * p_b.x + p_a.x * p_b.w + p_a.y * p_b.z - p_a.z * p_b.y,
            y = p_a.w * p_b.y - p_a.x * p_b.z + p_a.y * p_b.w + p_a.z * p_b.x,
            z = p_a.w * p_b.z + p_a.x * p_b.y - p_a.y * p_b.x + p_a.z * p_b.w,
            w = p_a.w * p_b.w - p_a.x * p_b.x - p_a.y * p_b.y - p_a.z * p_b.z,
        };

        public static Vector3 operator *(Quaternion p_rotation, Vector3 p_point)
        {
            Quaternion result = p_rotation * new Quaternion { x = p_point.x, y = p_point.y, z = p_point.z }
                              * new Quaternion { x = -p_rotation.x, y = -p_rotation.y, z = -p_rotation.z, w = p_rotation.w };
            return new Vector3(result.x, result.y, result.z);
        }
    }

    public enum ForceMode
    {
        Force,
        Impulse,
    }

    public enum RigidbodyConstraints
    {
        None,
        FreezeAll,
    }

    public class Rigidbody : Component
    {
        public float mass { get; set; } = 1f;
        public Vector3 velocity { get; set; }
        public bool detectCollisions { get; set; } = true;
        public RigidbodyConstraints constraints { get; set; }

        /// <summary>
        /// An impulse changes the velocity by force / mass at once; a force does so over the frame.
        /// </summary>
        public void AddForce(Vector3 p_force, ForceMode p_mode = ForceMode.Force)
        {
            // Velocity changes immediately here and a force scales by Time.deltaTime, where Unity
            // applies added forces at the next physics step using the fixed time step.
            velocity += p_force * ((p_mode == ForceMode.Impulse ? 1f : Time.deltaTime) / mass);
        }
    }

    public class Collision
    {
        public Vector3 impulse { get; set; }
    }

    public struct RaycastHit
    {
        public Transform transform { get; set; }
    }

    public class Renderer : Component
    {
        public Rendering.ShadowCastingMode shadowCastingMode { get; set; } = Rendering.ShadowCastingMode.On;
    }

    /// <summary>
    /// Camera.main here also returns cameras on inactive objects, while Unity takes only the first
    /// enabled camera tagged MainCamera.
    /// </summary>
    public class Camera : Component
    {
        /// <summary>
        /// The first live camera on an object tagged MainCamera.
        /// </summary>
        public static Camera main => Engine.Objects.Where(go => go.tag == "MainCamera").Select(go => go.GetComponent<Camera>()).FirstOrDefault(camera => camera != null);
    }

    public class CanvasGroup : Component
    {
        public float alpha { get; set; } = 1f;
    }

    public enum LogType
    {
        Error,
        Log,
    }

    public static class Application
    {
        public static event Action<string, string, LogType> logMessageReceived;

        internal static void Log(object p_message, LogType p_type)
        {
            Console.WriteLine(p_type == LogType.Error ? $"ERROR: {p_message}" : p_message);
            // Unity passes the stack trace as the second argument; this stub passes an empty
            // string.
            logMessageReceived?.Invoke(p_message?.ToString(), "", p_type);
        }
    }

    public static class Debug
    {
        public static void Log(object p_message) => Application.Log(p_message, LogType.Log);
        public static void LogError(object p_message) => Application.Log(p_message, LogType.Error);
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class MinAttribute : Attribute
    {
        public MinAttribute(float p_min)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class CreateAssetMenuAttribute : Attribute
    {
        public string menuName { get; set; }
        public string fileName { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public RequireComponent(params Type[] p_types)
        {
        }
    }
}

namespace UnityEngine.Rendering
{
    public enum ShadowCastingMode
    {
        Off,
        On,
    }
}
