// Stand-in for the Unity engine (namespace UnityEngine): the objects, components and services the
// game's scripts call, and Runtime, the engine player's part kept small: the scenes in build order
// and one frame step. Nothing is rendered, played or simulated by a physics engine.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
    public class Object {
        public string name;
        internal bool destroyed;

        public static implicit operator bool(Object obj) => obj != null && !obj.destroyed;

        /// <summary>
        /// Destroy takes effect at once here, removing the components and sending OnDestroy on the
        /// spot, whereas Unity holds the destruction back until after the current frame's update
        /// loop.
        /// </summary>
        public static void Destroy(Object obj) {
            obj.destroyed = true;
            if (obj is GameObject gameObject) {
                foreach (var component in gameObject.components.ToArray()) {
                    Destroy(component);
                }
                Runtime.objects.Remove(gameObject);
            }
            if (obj is Component part) {
                part.gameObject.components.Remove(part);
                Runtime.Send(part, "OnDestroy");
            }
        }

        /// <summary>
        /// The components of that type on active objects, in an array of that element type.
        /// </summary>
        public static Object[] FindObjectsOfType(Type type) {
            var found = Runtime.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).Where(type.IsInstanceOfType).ToArray();
            var result = Array.CreateInstance(type, found.Length);
            Array.Copy(found, result, found.Length);
            return (Object[])result;
        }
    }

    public class GameObject : Object {
        internal readonly List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }

        public GameObject(string name) {
            this.name = name;
            transform = AddComponent<Transform>();
            Runtime.objects.Add(this);
        }

        public GameObject gameObject => this;

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// SetActive only sets the flag in this stub; unlike Unity, it sends no OnEnable or
        /// OnDisable to the object's scripts.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new() {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        /// <summary>
        /// Calls the method on every component of this object that has it, with the value when the
        /// method takes one.
        /// </summary>
        public void SendMessage(string methodName, object value = null) {
            bool received = false;
            foreach (var component in components.ToArray()) {
                received |= Runtime.Send(component, methodName, value);
            }
            if (!received) {
                Debug.Log("SendMessage " + methodName + " has no receiver!");
            }
        }

        public static GameObject Find(string name) => Runtime.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);

        public static GameObject[] FindGameObjectsWithTag(string tag) => Runtime.objects.Where(o => o.tag == tag && o.activeInHierarchy).ToArray();

        public static GameObject FindWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();

        public static GameObject FindGameObjectWithTag(string tag) => FindWithTag(tag);
    }

    public class Component : Object {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour {
        internal bool started;

        /// <summary>
        /// Calls the method by name after that many seconds of scaled time.
        /// </summary>
        public void Invoke(string methodName, float time) => Runtime.invokes.Add(Tuple.Create(this, methodName, Runtime.time + time));

        public static void print(object message) => Debug.Log(message);
    }

    public class Transform : Component {
        Transform parentTransform;
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;

        /// <summary>
        /// A new parent keeps the world position and rotation.
        /// </summary>
        public Transform parent {
            get => parentTransform;
            set {
                Vector3 worldPosition = position;
                Quaternion worldRotation = rotation;
                parentTransform = value;
                position = worldPosition;
                rotation = worldRotation;
            }
        }

        public Vector3 position {
            get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
            set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
        }

        public Quaternion rotation {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }
    }

    /// <summary>
    /// The engine player: scenes are registered by name in build order, each with the function that
    /// builds its objects; Step runs one frame.
    /// </summary>
    public static class Runtime {
        public static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
        public static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Tuple<MonoBehaviour, string, float>> invokes = new List<Tuple<MonoBehaviour, string, float>>();
        internal static float time;
        internal static string pendingLevel;

        /// <summary>
        /// One frame of that many real seconds: the frame's events (touches, contacts), Start once
        /// before the first Update, Update, the Invokes due in scaled time, then a pending load.
        /// </summary>
        public static void Step(float seconds, Action events = null) {
            Time.deltaTime = seconds * Time.timeScale;
            time += Time.deltaTime;
            events?.Invoke();
            var behaviours = objects.ToArray().SelectMany(o => o.components.OfType<MonoBehaviour>()).ToArray();
            foreach (var behaviour in behaviours.Where(b => !b.started && Live(b))) {
                behaviour.started = true;
                Send(behaviour, "Start");
            }
            foreach (var behaviour in behaviours.Where(b => b.started && Live(b))) {
                Send(behaviour, "Update");
            }
            Tuple<MonoBehaviour, string, float> due;
            while ((due = invokes.Where(i => i.Item3 <= time).OrderBy(i => i.Item3).FirstOrDefault()) != null) {
                invokes.Remove(due);
                Send(due.Item1, due.Item2);
            }
            if (pendingLevel != null) {
                Load();
            }
        }

        static bool Live(MonoBehaviour behaviour) => behaviour && behaviour.enabled && behaviour.gameObject.activeInHierarchy;

        /// <summary>
        /// Destroys the old scene's objects, cancels their Invokes and builds the new scene; statics
        /// and the time scale stay.
        /// </summary>
        static void Load() {
            int index = scenes.FindIndex(s => s.Key == pendingLevel);
            if (index < 0) {
                Debug.Log("Level '" + pendingLevel + "' couldn't be loaded");
                pendingLevel = null;
                return;
            }
            pendingLevel = null;
            foreach (var gameObject in objects.ToArray()) {
                Object.Destroy(gameObject);
            }
            invokes.Clear();
            Application.loadedLevel = index;
            Application.loadedLevelName = scenes[index].Key;
            scenes[index].Value();
        }

        internal static bool Send(Component target, string methodName, object value = null) {
            var method = target.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method == null || !target) {
                return false;
            }
            try {
                method.Invoke(target, method.GetParameters().Select(p => p.ParameterType.IsInstanceOfType(value) ? value : Convert.ChangeType(value, p.ParameterType)).ToArray());
            } catch (Exception e) {
                Debug.Log(e.InnerException ?? e);
            }
            return true;
        }
    }

    public static class Time {
        public static float deltaTime;
        public static float timeScale = 1;
    }

    /// <summary>
    /// Saved values, held in memory for the run.
    /// </summary>
    public static class PlayerPrefs {
        public static readonly SortedDictionary<string, object> saved = new SortedDictionary<string, object>();
        public static int GetInt(string key) => saved.GetValueOrDefault(key) as int? ?? 0;
        public static string GetString(string key) => saved.GetValueOrDefault(key) as string ?? "";
        public static void SetInt(string key, int value) => saved[key] = value;
        public static void SetString(string key, string value) => saved[key] = value;
    }

    public static class Application {
        public static int loadedLevel;
        public static string loadedLevelName;
        public static void LoadLevel(string name) => Runtime.pendingLevel = name;
        /// <summary>
        /// An index outside the registered scenes throws here, where Unity logs an error and loads
        /// nothing.
        /// </summary>
        public static void LoadLevel(int index) => LoadLevel(Runtime.scenes[index].Key);
        /// <summary>
        /// The link is only logged; Unity hands it to the system to open.
        /// </summary>
        public static void OpenURL(string url) => Debug.Log("open URL " + url);
    }

    public class AudioClip : Object { }

    public static class Resources {
        /// <summary>
        /// No sound or art is here: every path gives a blank placeholder clip named after it.
        /// </summary>
        public static Object Load(string path) => new AudioClip { name = path };
    }

    public class AudioSource : Behaviour {
        /// <summary>
        /// Only the clip's name is logged and the position is ignored; Unity instead creates a
        /// temporary audio object at that point that plays the clip and is destroyed afterwards.
        /// </summary>
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) => Debug.Log("play sound " + clip.name);
    }

    public class Camera : Behaviour {
        public static Camera main => GameObject.FindGameObjectsWithTag("MainCamera").Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
    }

    public class Animator : Behaviour {
        public readonly HashSet<string> triggers = new HashSet<string>();
        /// <summary>
        /// A trigger stays set until ResetTrigger, since no state machine consumes it here; in
        /// Unity a transition that uses the trigger also clears it.
        /// </summary>
        public void SetTrigger(string name) => triggers.Add(name);
        public void ResetTrigger(string name) => triggers.Remove(name);
    }

    [Flags]
    public enum RigidbodyConstraints { None = 0, FreezeRotationX = 16, FreezeRotationZ = 64, FreezeAll = 126 }

    public enum RigidbodyInterpolation { None, Interpolate }

    public class Rigidbody : Component {
        public float mass = 1;
        public bool useGravity = true, isKinematic;
        public RigidbodyConstraints constraints;
        public RigidbodyInterpolation interpolation;

        /// <summary>
        /// No physics engine is here: the force is not simulated.
        /// </summary>
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier) { }
    }

    public class Collider : Behaviour { }

    public class BoxCollider : Collider { }

    public class Collision {
        public GameObject gameObject;
    }

    public class ConfigurableJoint : Component {
        /// <summary>
        /// No joint force is simulated in this stub, so a joint never breaks whatever these limits
        /// are set to, unlike Unity, which breaks it once they are exceeded.
        /// </summary>
        public float breakForce = float.PositiveInfinity, breakTorque = float.PositiveInfinity;
    }

    public static class Screen {
        public static int sleepTimeout;
    }

    public static class SleepTimeout {
        public const int NeverSleep = -1;
    }

    public static class Random {
        static readonly System.Random random = new System.Random();
        public static int Range(int min, int max) => random.Next(min, max);
    }

    public static class Debug {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public class HideInInspector : Attribute { }
}
